/*
 * Binds GameplayUIStateManager as a single instance under its interfaces and itself, and binds the
 * IAP window object under the id "IAP Window".
 */
using UnityEngine;
using Zenject;
using Fentaza.Dreamscapes;

public class GameplayUIInstaller : MonoInstaller<GameplayUIInstaller>
{
	public GameObject iapWindow;

	public override void InstallBindings()
	{
		Container.BindInterfacesAndSelfTo<GameplayUIStateManager>().AsSingle();
		Container.BindInstance(iapWindow).WithId("IAP Window").AsSingle();
	}
}
