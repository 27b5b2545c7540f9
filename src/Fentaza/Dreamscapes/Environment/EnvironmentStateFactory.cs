/*
 * Builds environment states on demand by mapping each EnvironmentStates value to its class and
 * creating it through the container. Constructor and [Inject] dependencies are resolved, and
 * constructorArgs supplies the rest. Each call returns a new instance.
 */
using ModestTree;
using Zenject;

namespace Fentaza.Dreamscapes.Environment
{
	public class EnvironmentStateFactory
	{
		private readonly DiContainer container;

		public EnvironmentStateFactory(DiContainer container)
		{
			this.container = container;
		}

		/// <summary>
		/// The extra arguments are matched to constructor parameters by type, for example a quest
		/// id string for EnvironmentStateDecorate.
		/// </summary>
		public EnvironmentState Create(EnvironmentStates state, params object[] constructorArgs)
		{
			switch (state)
			{
				case EnvironmentStates.Default:
					return container.Instantiate<EnvironmentStateDefault>(constructorArgs);
				case EnvironmentStates.FirstInit:
					return container.Instantiate<EnvironmentStateFirstInit>(constructorArgs);
				case EnvironmentStates.Decorate:
					return container.Instantiate<EnvironmentStateDecorate>(constructorArgs);
				case EnvironmentStates.Fix:
					return container.Instantiate<EnvironmentStateFix>(constructorArgs);
				case EnvironmentStates.EndDay:
					return container.Instantiate<EnvironmentStateEndDay>(constructorArgs);
				case EnvironmentStates.Dialogue:
					return container.Instantiate<EnvironmentStateDialogue>(constructorArgs);
				case EnvironmentStates.DecorateEditMode:
					return container.Instantiate<EnvironmentStateDecorateEdit>(constructorArgs);
				// Any enum value without a case throws instead of returning null.
				default:
					throw Assert.CreateException("Error creating EnvironmentState: " + state);
			}
		}
	}
}
