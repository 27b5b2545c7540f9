/*
 * Switches background music when the UI enters or leaves the day-complete, area-restored and
 * new-day screens. Initialize subscribes three handlers to injected signals, and Dispose removes
 * the same handlers, so the two calls must pair up. State-change events read the injected
 * UIModel's active and previous states. Show and hide events act on the target state alone.
 * Entering one of the three screens plays that screen's own track, and leaving one fades the
 * regular music back in.
 */
using System;

using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.UI;
using Fentaza.Dreamscapes.Audio;

using Zenject;
using UnityEngine;

public class EnvironmentAudioListener : IInitializable, IDisposable
{
    [Inject] UIModelStateChangedSignal uiModelStateChangedSignal;
    [Inject] ShowUISignal _showUISignal;
    [Inject] HideUISignal _hideUISignal;
    [Inject] UIModel _uiModel;

    public void Initialize()
    {
        uiModelStateChangedSignal.Listen(HandleUIModelStateChanged);
        _showUISignal.Listen(HandleShowUI);
        _hideUISignal.Listen(HandleHideUI);
    }

    #region DISPOSE
    public void Dispose()
    {
        uiModelStateChangedSignal.Unlisten(HandleUIModelStateChanged);
        _showUISignal.Unlisten(HandleShowUI);
        _hideUISignal.Unlisten(HandleHideUI);
    }
    #endregion

    /// <summary>
    /// Reads activeState and prevState as they are when the signal fires, so the model must already
    /// hold the new state. Example: a GoToState from DayComplete to any other screen leaves
    /// prevState as DayComplete, and the normal music fades back in. On a pop, only DayComplete and
    /// AreaRestored trigger the fade, so popping off NewDay leaves the music as it is.
    /// </summary>
    private void HandleUIModelStateChanged(EnumButtonBehavior buttonBehavior, EnumState newState)
    {
        //Let the AudioManager do the switch in BGM when not in main screen (env)
        if (buttonBehavior == EnumButtonBehavior.GoToState)
        {
            if (_uiModel.activeState.Name == EnumState.MainMenu_DayComplete)
            {
                AudioControlManager.Instance.bgmManager.PlayDayCompletedAudio();
            }
            else if (_uiModel.activeState.Name == EnumState.MainMenu_AreaRestored)
            {
                AudioControlManager.Instance.bgmManager.PlayAreaRestoredAudio();
            }
            else if (_uiModel.activeState.Name == EnumState.MainMenu_NewDay)
            {
                AudioControlManager.Instance.bgmManager.PlayNewDayAudio();
            }
            else //If active state is anything else
            {
                // Only the three special screens have their own tracks, so leaving one of them is
                // the only case where the regular music needs restoring.
                switch (_uiModel.prevState.Name)
                {
                    case EnumState.MainMenu_DayComplete:
                    case EnumState.MainMenu_AreaRestored:
                    case EnumState.MainMenu_NewDay:
                        AudioControlManager.Instance.bgmManager.FadeInBGM();
                        break;
                }
            }
        }
        else if (buttonBehavior == EnumButtonBehavior.PopState )
        {
            switch (_uiModel.prevState.Name)
            {
                case EnumState.MainMenu_DayComplete:
                case EnumState.MainMenu_AreaRestored:
                    AudioControlManager.Instance.bgmManager.FadeInBGM();
                    break;
            }
        }
    }

    private void HandleShowUI(EnumState targetState)
    {
        if (targetState == EnumState.MainMenu_DayComplete)
        {
            AudioControlManager.Instance.bgmManager.PlayDayCompletedAudio();
        }
        else if (targetState == EnumState.MainMenu_AreaRestored)
        {
            AudioControlManager.Instance.bgmManager.PlayAreaRestoredAudio();
        }
        else if (targetState == EnumState.MainMenu_NewDay)
        {
            AudioControlManager.Instance.bgmManager.PlayNewDayAudio();
        }
    }

    /// <summary>
    /// Like the pop branch, hiding NewDay does not fade the music back in. Only the other two
    /// screens do.
    /// </summary>
    private void HandleHideUI(EnumState targetState)
    {
        switch (targetState)
        {
            case EnumState.MainMenu_DayComplete:
            case EnumState.MainMenu_AreaRestored:
                AudioControlManager.Instance.bgmManager.FadeInBGM();
                break;
        }
    }
}
