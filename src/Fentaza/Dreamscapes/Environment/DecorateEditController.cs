/*
 * Switches the environment into decorate-edit mode when the UI signals the DecorateEdit state.
 * Activate subscribes the handler to the injected change-state signal and Deactivate removes the
 * same handler, so the two calls are meant to be paired. The button behaviour argument is ignored,
 * and every other state does nothing here.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.Purchasing;
using System;
using Dreamscapes;
using Dreamscapes.Quest;
using CodeBureau;
using Fentaza.Dreamscapes.Environment;
using Zenject;

namespace Fentaza.Dreamscapes.Environment
{
    public class DecorateEditController : IActivatable, IDeactivatable
    {
        [Inject] EnvironmentStateHandler stateHandler;
        [Inject] ChangeStateSignal uiChangeStateSignal;

        public void Activate()
        {
            uiChangeStateSignal.Listen(OnChangeStateSignal);
        }

        public void Deactivate()
        {
            uiChangeStateSignal.Unlisten(OnChangeStateSignal);
        }

        void OnChangeStateSignal(Fentaza.Dreamscapes.UI.EnumButtonBehavior enumButtonBehaviour, Fentaza.Dreamscapes.UI.EnumState enumState)
        {
            switch(enumState)
            {
                case Fentaza.Dreamscapes.UI.EnumState.DecorateEdit:
                    stateHandler.ChangeState(EnvironmentStates.DecorateEditMode);
                    break;
            }
        }
    }
}
