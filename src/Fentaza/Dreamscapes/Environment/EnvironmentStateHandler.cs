/*
 * Keeps one environment state active at a time. ChangeState deactivates the current state, records
 * the previous and new enum values, builds the new state through the factory with the given
 * arguments, and activates it. Dispose passes on to whichever state is current at the time.
 */
using System;
using UnityEngine;

namespace Fentaza.Dreamscapes.Environment
{
	public class EnvironmentStateHandler : IDisposable
    {
	    public EnvironmentStateHandler(EnvironmentStateFactory stateFactory) {
	        this.stateFactory = stateFactory;
	    }

	    public EnvironmentStates CurrentStateEnum { get; private set; }
	    public EnvironmentStates PrevStateEnum { get; private set; }
	    
	    public void Dispose() {
	        // Nothing to dispose before the first ChangeState call.
	        if (currentState != null) {
	            currentState.Dispose();
	        }
	    }

	    public void ChangeState(EnvironmentStates stateEnum, params object[] constructorArgs) {
	        if (currentState != null) {
	            currentState.Deactivate();
	        }

	        if (Debug.isDebugBuild)
		        Debug.Log("Change Environment State: " + stateEnum);
	        
	        // PrevStateEnum must take the old value before CurrentStateEnum is overwritten. Before
	        // the first change, both hold the enum's default value.
	        PrevStateEnum = CurrentStateEnum;
	        CurrentStateEnum = stateEnum;

            currentState = stateFactory.Create(stateEnum, constructorArgs);
	        currentState.Activate();
	    }

	    private readonly EnvironmentStateFactory stateFactory;
	    private EnvironmentState currentState;
    }
}
