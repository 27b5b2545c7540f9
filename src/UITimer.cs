/*
 * Counts down to an end time in a Text label, refreshing every frame on UniRx's
 * MainThreadDispatcher micro-coroutine loop. StartTimer replaces any running countdown, and when
 * the time is up the coroutine clears itself and fires onTimerExpired once.
 */
using System;
using System.Collections;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class UITimer : MonoBehaviour
{
    public Text textTimer;
    
    public Action onTimerExpired;

    private IEnumerator coroutineTimer;
    private Action<UITimer> onTimerUpdate;
    private DateTime endDateTime;

    private void OnDestroy()
    {
        StopTimer();
    }
    
    public void StartTimer(DateTime endDateTime)
    {
        StopTimer();
        SetEndDateTime(endDateTime);
        coroutineTimer = Coroutine_RefreshTimer();
        MainThreadDispatcher.StartUpdateMicroCoroutine(coroutineTimer);
    }

    public void StopTimer()
    {
        if (coroutineTimer != null)
        {
            // The routine runs on MainThreadDispatcher, where this component cannot stop it; a
            // disposed routine ends at its next step.
            ((IDisposable)coroutineTimer).Dispose();
            coroutineTimer = null;
        }
    }

    public void SetEndDateTime(DateTime endDateTime)
    {
        this.endDateTime = endDateTime;
    }

    public void SetTextTimer(TimeSpan remainingTime)
    {
        SetTextTimer(DateTimeUtility.ToTimeString(remainingTime));
    }

    public void SetTextTimer(string str)
    {
        if (textTimer != null)
        {
            textTimer.text = str;
        }
    }

    IEnumerator Coroutine_RefreshTimer()
    {
        // Remaining time is measured against DateTime.Now, so endDateTime is read on the local
        // clock; an end time already in the past skips the loop and fires expiry on the first
        // step.
        var remainingTime = endDateTime.Subtract(DateTime.Now);

        while (remainingTime.TotalSeconds > 0)
        {
            remainingTime = endDateTime.Subtract(DateTime.Now);
            SetTextTimer(remainingTime);

            if (onTimerUpdate != null)
            {
                onTimerUpdate(this);
            }

            yield return null;
        }

        coroutineTimer = null;
        onTimerExpired.SafeInvokeCallback();
        // Cleared after firing, so the callback must be assigned again before the next countdown
        // if it should run again.
        onTimerExpired = null;
    }
}
