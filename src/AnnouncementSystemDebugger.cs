/*
 * Subscribes a log handler to four of the announcement-loading signals in Initialize and removes
 * those same handlers in Dispose, so the two lists must stay matched; the success signal gets no
 * handler.
 */
using System;
using UnityEngine;
using Zenject;
using static InitialLoadSignal.AnnouncementSystemSignal;

/// <summary>
/// Logs the announcement loading as its signals report it.
/// </summary>
public class AnnouncementSystemDebugger : IInitializable, IDisposable
{
    [Inject] private ConfigStream_Start_Signal startSignal;
    [Inject] private ConfigStream_Progress_Signal progressSignal;
    [Inject] private ConfigStream_Error_Signal errorSignal;
    [Inject] private ConfigStream_End_Signal endSignal;

    public void Initialize()
    {
        startSignal.Listen(HandleStart);
        progressSignal.Listen(HandleProgress);
        errorSignal.Listen(HandleError);
        endSignal.Listen(HandleEnd);
    }

    public void Dispose()
    {
        startSignal.Unlisten(HandleStart);
        progressSignal.Unlisten(HandleProgress);
        errorSignal.Unlisten(HandleError);
        endSignal.Unlisten(HandleEnd);
    }

    private void HandleStart()
    {
        Debug.Log("Announcement: loading");
    }

    private void HandleProgress(ProgressNotifier progress)
    {
        // CurrentPercent is a fraction, which P0 shows as a whole percent: the third of four
        // announcements, 0.75, logs as 75%.
        Debug.Log(string.Format("Announcement: {0} loaded ({1:P0})", progress.CurrentMessage, progress.CurrentPercent));
    }

    private void HandleError(InitialLoadError error)
    {
        // An error for one announcement carries its id before the message; a manifest error
        // carries only the message.
        Debug.LogError("Announcement: " + error.Message);
    }

    private void HandleEnd()
    {
        Debug.Log("Announcement: done");
    }
}
