/*
 * Editor-made asset that binds its two inspector-assigned settings objects, so other classes can
 * inject them.
 */
using UnityEngine;
using Zenject;
using Fentaza.Dreamscapes;

/// <summary>
/// Adds the menu entry used to create this asset.
/// </summary>
[CreateAssetMenu(fileName = "RewardInstaller", menuName = "Installers/RewardInstaller")]
public class RewardInstaller : ScriptableObjectInstaller<RewardInstaller>
{
	public RewardSpriteData rewardSpriteData;
    public WinStreakAssetSetting winStreakAssetSetting;
	
	public override void InstallBindings()
	{
		Container.BindInstance(rewardSpriteData).AsSingle();
        Container.BindInstance(winStreakAssetSetting).AsSingle();
	}
}
