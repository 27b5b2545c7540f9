/*
 * Scene installer that declares the UI signals, spawns one UI prefab and binds its main
 * components, and on the environment scene binds the player's current level goal model. Its
 * injected fields are filled from a parent container before InstallBindings runs.
 */
using UnityEngine;
using Zenject;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.UI;
using Dreamscapes.UI;

public class UIFrameworkInstaller : MonoInstaller<UIFrameworkInstaller>
{
	[Inject] LevelGoalModelLoader levelGoalModelLoader;
	[Inject] PlayerLevelProgressSystem playerLevelProgressSystem;

	public GameObject uiPrefab;
	public Transform uiParentTransform;

	public override void InstallBindings()
	{
		InstallSignals();
		if (uiParentTransform == null)
		{
			uiParentTransform = this.transform.root; // adds it to top of hierarchy
		}
		// One prefab instance is created and each listed type is resolved from a component on it;
		// NonLazy creates it when the container builds, even if nothing injects these types.
		Container.Bind(typeof(UIModel), typeof(UIHierarchyGenerator), typeof(UIEventHandler), typeof(UIEvent), typeof(DialogueUIController))
			.FromComponentInNewPrefab(uiPrefab)
			.UnderTransform(uiParentTransform)
			.AsSingle()
			.NonLazy();

		// attempt to load the level goal model for navigation only on level data.
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "04-Environment")
		{
			// Binds whatever the loader returns, which is null when the level text is missing.
			Container.BindInstance(levelGoalModelLoader.GetLevelFromLevelNumber(playerLevelProgressSystem.GetLevelValue())); // binding seen in children
		}

		InstallSupportUI();
	}

	void InstallSignals()
	{
		Container.DeclareSignal<ChangeStateSignal>();
		Container.DeclareSignal<UIModelStateChangedSignal>();
		Container.DeclareSignal<ChangeWindowSignal>();
		Container.DeclareSignal<ChangeTabSignal>();
		Container.DeclareSignal<SetMainCanvasVisibilitySignal>();

		Container.DeclareSignal<SetModalSignal>();
		Container.DeclareSignal<ShowModalSignal>();
		Container.DeclareSignal<CloseModalSignal>();
		Container.DeclareSignal<ShowUISignal>();
		Container.DeclareSignal<HideUISignal>();
		Container.DeclareSignal<PlayerBackButtonSignal>();
	}

	void InstallSupportUI()
	{
		Container.Install<WinLevelUIInstaller>();
	}
}
