/*
 * A ScriptableObject installer, created from the asset menu, that exposes the environment's
 * serialized settings to Zenject. InstallBindings binds the three databases from DatabaseSettings
 * and the other settings objects as instances. The decorate-edit settings are not bound; they only
 * supply prefabs. InstallPrefabs then binds the decorate-edit view model and the pool manager as
 * single instances built from prefabs, plus a factory for edit buttons.
 */
using AdvancedInspector;
using Fentaza.Dreamscapes.Environment.Cinematic;
using Fentaza.Dreamscapes.Environment.UI;
using UnityEngine;
using UnityEngine.Serialization;
using Zenject;

namespace Fentaza.Dreamscapes.Environment
{
    [CreateAssetMenu(fileName = "Environment Settings", menuName = "Dreamscapes/Environment/Installers/EnvironmentSettingsInstaller")]
    public class EnvironmentSettingsInstaller : ScriptableObjectInstaller<EnvironmentSettingsInstaller>
    {
        [SerializeField]
        private DatabaseSettings databaseSettings;

        [SerializeField]
        private AreasManager.DataSettings mapDataSettings;

        [SerializeField]
        private EnvironmentTutorialController.DataSettings tutorialDataSettings;

        [SerializeField]
        private DecorationsManager.DataSettings decorationManagerSettings;

        [SerializeField]
        private NpcsController.DataSettings npcsControllerSettings;

        [SerializeField]
        private NewCinematicsController.DataSettings cinematicsControllerSettings;

        [SerializeField]
        private EndDayRewardDataContainer endDayRewardContainer;

        [SerializeField]
        private EnvironmentStateDecorateEdit.DataSettings environmentStateDecorateEditSettings;

        public override void InstallBindings()
        {
            // Each instance is bound under its own type. This is how ParticleManager receives the
            // ParticleDatabase through its injected field.
            Container.BindInstance(databaseSettings.EnvironmentCinematicDatabase);
            Container.BindInstance(databaseSettings.ParticleDatabase);
            Container.BindInstance(databaseSettings.EnvironmentAudioDatabase);
            Container.BindInstance(mapDataSettings);
            Container.BindInstance(tutorialDataSettings);
            
            Container.BindInstance(decorationManagerSettings);
            Container.BindInstance(cinematicsControllerSettings);
            Container.BindInstance(endDayRewardContainer);
            Container.BindInstance(npcsControllerSettings);
            
            InstallPrefabs();
        }
        
        private void InstallPrefabs()
        {
            // With AsSingle, the first resolve instantiates the prefab and takes the component
            // from it, and every later resolve reuses that same component.
            Container.Bind<DecorateEditViewModel>().FromComponentInNewPrefab(environmentStateDecorateEditSettings.DecorateEditViewModelPrefab).AsSingle();
            Container.Bind<DynamicPoolManager>().FromComponentInNewPrefab(environmentStateDecorateEditSettings.EnvironmentPoolManager).AsSingle();
            // There is no AsSingle here, so each Factory.Create call instantiates a fresh copy of
            // the edit button prefab.
            Container.BindFactory<DecorateEditButton, DecorateEditButton.Factory>()
                .FromComponentInNewPrefab(environmentStateDecorateEditSettings.EditButtonPrefab);
        }

        /// <summary>
        /// Serializable so Unity shows and saves it inline in the installer asset. The getters give
        /// read-only access to the database fields.
        /// </summary>
        [System.Serializable]
        public class DatabaseSettings
        {
            [SerializeField]
            private EnvironmentCinematicDatabase environmentCinematicDatabase;

            [SerializeField] 
            private ParticleDatabase particleDatabase;
            
            [SerializeField]
            private EnvironmentCinematicAudioDatabase environmentAudioDatabase;


            public ParticleDatabase ParticleDatabase
            {
                get { return particleDatabase; }
            }

            public EnvironmentCinematicDatabase EnvironmentCinematicDatabase
            {
                get { return environmentCinematicDatabase; }
            }

            public EnvironmentCinematicAudioDatabase EnvironmentAudioDatabase
            {
                get { return environmentAudioDatabase; }
            }
        }
    }
}
