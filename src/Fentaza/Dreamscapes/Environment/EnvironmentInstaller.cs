/*
 * Sets up the environment scene's Zenject container. It installs the patch-system and initial-load
 * bindings and declares the scene's signals. It then binds the environment services, mostly as
 * singletons, and binds each class's inspector-edited settings object. The serialized Settings
 * class gathers those per-class settings in one place. InstallSettings binds each one by its own
 * type, so a class such as EnvironmentBoosterTutorialListener receives its settings through a
 * constructor parameter.
 */
using System;
using UnityEngine;
using Zenject;
using Fentaza.Dreamscapes.Cinematics.Manager;
using Fentaza.Dreamscapes.UI;
using UniRx;
using AdvancedInspector;
using Dreamscapes.Quest;
using Fentaza.Dreamscapes.Environment.Cinematic;
using Fentaza.Dreamscapes.Tutorial;
using Fentaza.Dreamscape.Environment.Particle;
using Fentaza.Dreamscapes;

namespace Fentaza.Dreamscapes.Environment
{
	public class EnvironmentInstaller : MonoInstaller
	{
		[SerializeField] Settings settings;

		public override void InstallBindings()
		{
			PatchSystemInstaller.Install(Container);
			InitialLoadInstaller.InstallInitialLoadSignal(Container);

			DeclareSignals();

			InstallEnvironment();
			InstallSettings();
			InstallSupportBindings();
		}

		void InstallEnvironment()
		{
			// This GameObject only hosts the DecorationGateway component that is added to it
			// below.
			GameObject injectionBootstrapGameObjectRoot = new GameObject("RootMonobehaviourInjection");

			// AsyncProcessor is a component on its own GameObject grouped under a "SceneContext"
			// transform. EnvironmentStateDecorate uses it to run coroutines, because that state is
			// not a MonoBehaviour.
			Container.Bind<AsyncProcessor>().FromNewComponentOnNewGameObject().UnderTransformGroup("SceneContext").AsSingle();
			Container.BindInterfacesAndSelfTo<DecorationGateway>().FromNewComponentOn(injectionBootstrapGameObjectRoot).AsSingle();
			Container.BindInterfacesAndSelfTo<EnvironmentSFXPlayer>().AsSingle();
			Container.BindInterfacesAndSelfTo<QuestGateway>().AsSingle();

			// The factory instantiates states from this container, so each new state gets these
			// bindings injected.
			Container.Bind<EnvironmentStateFactory>().AsSingle();
			Container.BindInterfacesAndSelfTo<EnvironmentStateHandler>().AsSingle();

			Container.BindInterfacesAndSelfTo<AreaDeserializer>().AsSingle();
			Container.Bind<AreasManager>().AsSingle();
			Container.Bind<AreaLockController>().AsSingle();

			Container.BindInterfacesAndSelfTo<DecorationsManager>().AsSingle();
			Container.BindInterfacesAndSelfTo<DecorateEditController>().AsSingle();
			Container.BindInterfacesAndSelfTo<InteractableController>().AsSingle();
			Container.Bind<DecorationUtils>().AsSingle();

			Container.BindInterfacesAndSelfTo<EnvironmentController>().AsSingle();
			Container.BindInterfacesAndSelfTo<NewCinematicsController>().AsSingle();
			Container.Bind<NewTransitionsController>().AsSingle();
			Container.BindInterfacesAndSelfTo<EnvironmentQuestController>().AsSingle();
			Container.BindInterfacesAndSelfTo<NpcsQuestManager>().AsSingle();
			// NonLazy creates ParticleManager when the container starts, even if nothing injects
			// it, and places it on a GameObject of its own.
			Container.BindInterfacesAndSelfTo<ParticleManager>().FromNewComponentOnNewGameObject().AsSingle().NonLazy();

			Container.BindInterfacesAndSelfTo<EnvironmentCinematicController>().AsSingle();
			// Two separate NpcsController singletons are told apart only by id, so consumers must
			// inject with the matching id, "Game" or "Cinematics".
			Container.Bind<NpcsController>().WithId("Game").AsSingle();
			Container.Bind<NpcsController>().WithId("Cinematics").AsSingle();
			Container.BindInterfacesAndSelfTo<ParticlesController>().AsSingle();
			Container.BindInterfacesAndSelfTo<EnvironmentTutorialController>().AsSingle();
			// Binding its interfaces exposes IInitializable and IDisposable, which is how the
			// listener's Initialize and Dispose get called.
			Container.BindInterfacesAndSelfTo<EnvironmentBoosterTutorialListener>().AsSingle();
		}

		void InstallSettings()
		{
			// Each settings object is bound as an instance of its own type. Because every field
			// has a distinct type, each constructor parameter resolves to exactly one of them.
			Container.BindInstance(settings.AreaManagerSceneSettings);
			Container.BindInstance(settings.DecorationsManagerSceneSettings);
			Container.BindInstance(settings.StateDecorateSceneSettings);
			Container.BindInstance(settings.InteractableControllerSettings);
			Container.BindInstance(settings.CinematicsControllerSceneSettings);
			Container.BindInstance(settings.SceneParticlesControllerSettings);
			Container.BindInstance(settings.EnvironmentTutorialControllerSceneSettings);
			Container.BindInstance(settings.EnvironmentBoosterTutorialListenerSceneSettings);
		}

        private void DeclareSignals() {
            // These signals must be declared here before any class can inject them or fire them,
            // for example the tutorial signals used by the decorate state and the booster
            // listener.
            Container.DeclareSignal<SignalPlayerMovement>();
            Container.DeclareSignal<EnvironmentTutorialSignals.SignalOnTriggerSequence>();
            Container.DeclareSignal<EnvironmentTutorialSignals.SignalOnTriggerStep>();
            Container.DeclareSignal<EnvironmentTutorialSignals.SignalTriggerTutorialStep>();

            Container.DeclareSignal<EnvironmentSignal.DecorateEditSignal>();
            Container.DeclareSignal<EnvironmentSignal.DecorateStateBeginSignal>();
            Container.DeclareSignal<EnvironmentSignal.DecorateStateFinishSignal>();
            Container.DeclareSignal<EnvironmentSignal.DecorateBeginSignal>();
            Container.DeclareSignal<EnvironmentSignal.DecorateFinishSignal>();
            Container.DeclareSignal<EnvironmentSignal.RewardDaySignal>();
        }

		void InstallSupportBindings()
		{
			Container.BindInterfacesAndSelfTo<EnvironmentSceneAchievementSystems>().AsSingle();
		}

		/// <summary>
		/// One inspector-edited container for each environment class's scene settings, unpacked by
		/// InstallSettings.
		/// </summary>
		[Serializable]
		public class Settings
		{
			public AreasManager.SceneSettings AreaManagerSceneSettings;
			public DecorationsManager.SceneSettings DecorationsManagerSceneSettings;
			public EnvironmentStateDecorate.SceneSettings StateDecorateSceneSettings;
			public InteractableController.DataSettings InteractableControllerSettings;
			public NewCinematicsController.SceneSettings CinematicsControllerSceneSettings;
			public ParticlesController.SceneSettings SceneParticlesControllerSettings;
			public EnvironmentTutorialController.SceneSettings EnvironmentTutorialControllerSceneSettings;
			public EnvironmentBoosterTutorialListener.SceneSettings EnvironmentBoosterTutorialListenerSceneSettings;
		}
	}
}
