/*
 * Base for environment states: it keeps the EnvironmentStateHandler given at construction and
 * offers empty virtual Initialize, Dispose, Activate and Deactivate hooks for subclasses to
 * override.
 */
using UnityEngine;

namespace Fentaza.Dreamscapes.Environment
{
    public abstract class EnvironmentState : IActivatable, IDeactivatable
    {
        protected EnvironmentStateHandler stateHandler;
        
        protected EnvironmentState(EnvironmentStateHandler stateHandler)
        {
            this.stateHandler = stateHandler;
        }

        public virtual void Initialize()
        {
        }

        public virtual void Dispose()
        {
        }

        public virtual void Activate()
        {
        }

        public virtual void Deactivate()
        {
        }
    }
}
