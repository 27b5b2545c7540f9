/*
 * Plays sound effects for a goal pop object. While enabled it subscribes to the GoalObjectPop's
 * show and arrive events and plays the matching clip through the shared SFX manager. Any clip left
 * unassigned is skipped.
 */
using Fentaza.Dreamscapes.Audio;
using UnityEngine;

[RequireComponent(typeof(GoalObjectPop))]
public class GoalObjectAudio : MonoBehaviour
{
    private GoalObjectPop goalObjectPop;
    
    #region audio properties

    public AudioClip audioClipOnSpawn;
    public AudioClip audioClipOnArrive;
    
    #endregion

    #region MonoBehavior

    private void Awake()
    {
        goalObjectPop = GetComponent<GoalObjectPop>();
    }

    private void OnEnable()
    {
        goalObjectPop.eventOnShow += GoalObjectPop_eventOnShow;
        goalObjectPop.eventOnArrive += GoalObjectPop_eventOnArrive;
    }

    private void OnDisable()
    {
        // Removing the handlers on disable stops a deactivated object from playing clips. Without
        // it, handlers would stack up and play twice after the next enable.
        goalObjectPop.eventOnShow -= GoalObjectPop_eventOnShow;
        goalObjectPop.eventOnArrive -= GoalObjectPop_eventOnArrive;

    }
    #endregion

    #region event handler
    
    private void GoalObjectPop_eventOnShow()
    {
        if (audioClipOnSpawn == null) return;
        
        AudioControlManager.Instance.sfxManager.PlayTileDecorationEffect(audioClipOnSpawn, true, false);
    }

    private void GoalObjectPop_eventOnArrive()
    {
        if (audioClipOnArrive == null) return;

        AudioControlManager.Instance.sfxManager.PlayTileDecorationEffect(audioClipOnArrive, true, false);
    }
    
    #endregion
}
