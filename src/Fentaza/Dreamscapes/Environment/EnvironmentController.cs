/*
 * Starts the environment scene. On Zenject initialization it initializes the areas manager and
 * hands its decoration objects to the decorations manager. It then enters the scene transition and
 * assigns the UI camera in the transition's callback.
 */
using Fentaza.Dreamscapes.Environment.UI;
using Zenject;

namespace Fentaza.Dreamscapes.Environment
{
    public class EnvironmentController : IInitializable
    {
        public const string StopwatchKey = "EnvironmentScene";

        [Inject]
        private NewTransitionsController transitionsController;

        [InjectOptional]
        private LoadingViewController loadingViewController;

        [Inject]
        private DiContainer diContainer;

        public CanvasCameraAssignHelper UiCameraAssigner
        {
            // Resolved from the container on every access by the id EnvironmentCameraHelper; it is
            // not cached.
            get { return diContainer.ResolveId<CanvasCameraAssignHelper>("EnvironmentCameraHelper"); }
        }

        private readonly AreasManager areasManager;
        private readonly DecorationsManager decorationsManager;

        public EnvironmentController(AreasManager areasManager, DecorationsManager decorationsManager)
        {
            this.areasManager = areasManager;
            this.decorationsManager = decorationsManager;
        }

        public void Initialize()
        {
            areasManager.Initialize();
            // Decorations are fetched only after the areas manager has been initialized.
            decorationsManager.SetDecorationObjects(areasManager.GetDecorationObjects());

            transitionsController.Enter(() => { UiCameraAssigner.AssignCamera("UICamera-Environment"); });
        }
    }
}
