/*
 * A static hub through which code raises tutorial requests to whatever handlers subscribed to the
 * two events: either a whole sequence by id, or one step with success and failure callbacks. With
 * no subscriber, a trigger does nothing and neither callback runs.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Fentaza.Dreamscapes.Tutorial;

namespace Fentaza.Dreamscapes
{
    public static class EnvironmentTutorialEvents
    {
        public delegate void OnTriggerSequence(string sequenceId);

        public delegate void OnTriggerStep(string stepId, string sequenceId, Action onSuccess, Action onFail);

        public static event OnTriggerSequence OnTriggerSequenceEvent;

        public static event OnTriggerStep OnTriggerStepEvent;

        public static void TriggerSequence(string sequenceId)
        {
            if (OnTriggerSequenceEvent != null)
            {
                OnTriggerSequenceEvent(sequenceId);
            }
        }

        public static void TriggerStep(string stepId, string sequenceId, Action onSuccess, Action onFail)
        {
            if (OnTriggerStepEvent != null)
            {
                OnTriggerStepEvent(stepId, sequenceId, onSuccess, onFail);
            }
        }
    }
}
