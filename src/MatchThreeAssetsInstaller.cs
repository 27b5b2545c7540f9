/*
 * Installer asset created from the editor menu that binds its match-three assets, bomb combo
 * collection and audio data as single instances, so code that injects those types receives the
 * objects set on this asset.
 */
using UnityEngine;
using Zenject;

[CreateAssetMenu(fileName = "MatchThreeAssetsInstaller", menuName = "Installers/MatchThreeAssetsInstaller")]
public class MatchThreeAssetsInstaller : ScriptableObjectInstaller<MatchThreeAssetsInstaller>
{
	public MatchThreeAssets matchThreeAssets;
	public MatchThreeBombComboDataCollection bombComboDataCollection;
    public MatchThreeAudioData matchThreeAudioData;
	
	public override void InstallBindings()
	{
		Container.BindInstance(matchThreeAssets).AsSingle();
		Container.BindInstance(bombComboDataCollection).AsSingle();
        Container.BindInstance(matchThreeAudioData).AsSingle();
	}
}
