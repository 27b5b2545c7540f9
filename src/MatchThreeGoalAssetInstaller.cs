/*
 * Installer asset that binds its GoalObjectMapData instance as a single, so injected fields of
 * that type receive it.
 */
using UnityEngine;
using Zenject;

[CreateAssetMenu(fileName = "MatchThreeGoalAssetInstaller", menuName = "Installers/MatchThreeGoalAssetInstaller")]
public class MatchThreeGoalAssetInstaller : ScriptableObjectInstaller<MatchThreeGoalAssetInstaller>
{
	public GoalObjectMapData goalObjectMapData;
	
	public override void InstallBindings()
	{
		Container.BindInstance(goalObjectMapData).AsSingle();
	}
}
