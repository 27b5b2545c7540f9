/*
 * Quit-confirmation dialog in which OK quits the application. Close and cancel hide it, either by
 * popping the UI state through the optional UIEvent or, when there is none, by disabling the
 * canvas.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Fentaza.Dreamscapes.UI;

public class SplashQuitConfirmationViewController : MonoBehaviour
{
    [InjectOptional]
    UIEvent uiEvent;

    public Canvas canvas;
    public Button buttonClose;
    public Button buttonOk;
    public Button buttonCancel;

    void OnEnable()
    {
        buttonClose.onClick.AddListener(HandleCloseClicked);
        buttonOk.onClick.AddListener(HandleOkClicked);
        buttonCancel.onClick.AddListener(HandleCancelClicked);
    }

    void OnDisable()
    {
        buttonOk.onClick.RemoveListener(HandleOkClicked);
        buttonClose.onClick.RemoveListener(HandleCloseClicked);
        buttonCancel.onClick.RemoveListener(HandleCancelClicked);
    }

    public void ShowWindow(Action onOkClicked)
    {
        canvas.enabled = true;
    }

    /// <summary>
    /// Hides the window.
    /// </summary>
    public void HideWindow()
    {
        // With a UIEvent present, hiding is a state pop like a back action; the canvas is disabled
        // directly only when there is no UIEvent.
        if (uiEvent != null)
        {
            uiEvent.TriggerChangeActiveState(EnumButtonBehavior.PopState, EnumState.None, new ModalStruct());
        }
        else
        {
            canvas.enabled = false;
        }

    }
    void HandleCloseClicked()
    {
        HideWindow();
    }
    void HandleOkClicked()
    {
        // Application.Quit has no effect in the Unity editor.
        Application.Quit();
    }
    void HandleCancelClicked()
    {
        HideWindow();
    }
}
