/*
 * Installer asset that binds its UISettings instance without AsSingle, so injected UISettings
 * fields receive this asset.
 */
using UnityEngine;
using Zenject;
using Fentaza.Dreamscapes.UI;

[CreateAssetMenu(fileName = "UISettingsInstaller", menuName = "Installers/UISettingsInstaller")]
public class UISettingsInstaller : ScriptableObjectInstaller<UISettingsInstaller>
{
    public UISettings uiSettings;

	public override void InstallBindings()
	{
        Container.BindInstance(uiSettings);
	}
}
