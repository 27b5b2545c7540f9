/*
 * The normal environment state: Activate turns on the quest, decoration-edit and interactable
 * controllers in that order, and both Deactivate and Dispose turn the same three off in the same
 * order. Three controllers arrive through the constructor, while the interactable controller is
 * field-injected by Zenject.
 */
using Zenject;

namespace Fentaza.Dreamscapes.Environment
{
    public class EnvironmentStateDefault : EnvironmentState
    {
        private readonly EnvironmentQuestController questController;
        private readonly DecorateEditController decorateEditController;
        private readonly PlayerMovementController playerMovementController;

        /// <summary>
        /// Zenject fills this field after the constructor runs, so it is null inside the
        /// constructor and is usable only from Activate onward.
        /// </summary>
        [Inject]
        private InteractableController interactableController;

        public EnvironmentStateDefault(EnvironmentStateHandler stateHandler,
            EnvironmentQuestController questController, DecorateEditController decorateEditController,
            PlayerMovementController playerMovementController) : base(stateHandler)
        {
            this.questController = questController;
            this.decorateEditController = decorateEditController;
            this.playerMovementController = playerMovementController;
        }

        public override void Activate()
        {
            questController.Activate();
            decorateEditController.Activate();
            interactableController.Activate();
        }

        public override void Deactivate()
        {
            questController.Deactivate();
            decorateEditController.Deactivate();
            interactableController.Deactivate();
        }

        /// <summary>
        /// Does the same as Deactivate: the three controllers are deactivated, not released.
        /// </summary>
        public override void Dispose()
        {
            questController.Deactivate();
            decorateEditController.Deactivate();
            interactableController.Deactivate();
        }
    }
}
