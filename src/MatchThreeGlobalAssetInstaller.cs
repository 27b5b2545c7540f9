/*
 * Installer asset that binds its GoalSpriteMapData instance as a single, so it can be injected
 * wherever that type is requested.
 */
using UnityEngine;
using Zenject;

[CreateAssetMenu(fileName = "MatchThreeGlobalAssetInstaller", menuName = "Installers/MatchThreeGlobalAssetInstaller")]
public class MatchThreeGlobalAssetInstaller : ScriptableObjectInstaller<MatchThreeGlobalAssetInstaller>
{
	public GoalSpriteMapData goalObjectMapData;
	
	public override void InstallBindings()
	{
		Container.BindInstance(goalObjectMapData).AsSingle();
	}
}
