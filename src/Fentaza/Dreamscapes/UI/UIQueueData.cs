using System;

namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// One entry of the home popup queue: the UI state or home state it opens, the action run when it becomes current and
    /// the one run before the next entry replaces it.
    /// </summary>
    public class UIQueueData
    {
        public readonly UIQueueType uiQueueType;
        public readonly EnumButtonBehavior enumButtonBehaviour;
        public readonly EnumState enumState;
        public readonly EnvironmentStates environmentState;

        private Action onBeforeDequeue;
        private Action onDequeue;

        public UIQueueData()
        {
            uiQueueType = UIQueueType.NONE;
        }

        public UIQueueData(EnumButtonBehavior enumButtonBehaviour, EnumState enumState)
        {
            uiQueueType = UIQueueType.UI;
            this.enumButtonBehaviour = enumButtonBehaviour;
            this.enumState = enumState;
        }

        public UIQueueData(EnvironmentStates environmentState)
        {
            uiQueueType = UIQueueType.ENVIRONMENT;
            this.environmentState = environmentState;
        }

        public void SetDequeueAction(Action onBeforeDequeue, Action onDequeue)
        {
            this.onBeforeDequeue = onBeforeDequeue;
            this.onDequeue = onDequeue;
        }

        public void ExecuteBeforeDequeueAction()
        {
            if (onBeforeDequeue != null)
                onBeforeDequeue();
        }

        public void ExecuteDequeueAction()
        {
            if (onDequeue != null)
                onDequeue();
        }
    }
}
