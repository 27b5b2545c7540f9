/*
 * Runs the first scene as a small state machine that ends by loading the "02-Splash" scene
 * asynchronously behind a spinner. Start picks the entry state: with no saved language it either
 * adopts the system language or opens the language window, and otherwise it goes straight to INIT.
 * Assigning the state property remembers the previous state, logs in debug builds and dispatches
 * the new state at once, so states chain synchronously, as when INIT switches to GOTO_TARGET_SCENE
 * inside its own handler. Both the OK and close events of the language window lead back to INIT.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

public class DisclaimerSceneController : MonoBehaviour
{
    [Header("Dependencies")]
    public UIDisclaimerWindow disclaimerWindow;
    public UIWarningWindow warningWindow;
    public UISuggestionWindow suggestionWindow;
    public SplashQuitConfirmationViewController quitConfirmationViewController;
    public UIChangeLanguageWindow changeLanguageWindow;
    public GameObject widgetSpinner;

    [Inject] Fentaza.Dreamscapes.PlayerStateDataMutator playerStateDataMutator;
    [Inject] LocalizationSystem localizationSystem;

    private const string _saveKey = "android.isFirstPermissionRequest";

    /// <summary>
    /// Reads true when the key has never been saved; otherwise the stored int must be exactly 1 to
    /// read true, and the setter writes 1 or 0.
    /// </summary>
    private bool IsFirstPermissionRequest
    {
        get
        {
            if (!PlayerPrefs.HasKey(_saveKey))
                return true;
            int val = PlayerPrefs.GetInt(_saveKey);
            return (val == 1) ? true : false;
        }
        set
        {
            int val = (value) ? 1 : 0;
            PlayerPrefs.SetInt(_saveKey, val);
        }
    }

    public enum State
    {
        INIT,
        SHOW_QUIT_PROMPT,
        GOTO_TARGET_SCENE,
        CHANGE_LANGUAGE
    }

    private State _state;
    private State prevState;
    /// <summary>
    /// prevState is what the back button restores from SHOW_QUIT_PROMPT, and it is overwritten on
    /// every assignment, even when the same state is set again.
    /// </summary>
    private State state
    {
        get
        {
            return _state;
        }
        set
        {
            prevState = _state;
            _state = value;
            if (Debug.isDebugBuild) Debug.Log(_state);
            StateMachineHandler();
        }
    }

    private System.Action backButtonAction;

    void Start()
    {
        if (playerStateDataMutator.IsLanguageSaved() == false)
        {
            if (localizationSystem.SystemLanguageExists())
            {
                localizationSystem.SetAutoSystemLanguage();
                state = State.INIT;
            }
            else
            {
                // No usable system language: the language from GetSafeCurrentLanguage is applied
                // first, then the picker is shown.
                localizationSystem.SetLanguage(playerStateDataMutator.GetSafeCurrentLanguage());
                state = State.CHANGE_LANGUAGE;
            }
        }
        else
        {
            state = State.INIT;
        }
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            HandleBackButton();
        }
    }

    void OnApplicationPause(bool isPause)
    {
        // A resume leaves the language picker and a splash load already under way as they are.
        if (isPause || state == State.CHANGE_LANGUAGE || state == State.GOTO_TARGET_SCENE) return;
        // go to next scene ?
        state = State.GOTO_TARGET_SCENE;
    }

    private void StateMachineHandler()
    {
        switch (state)
        {
            case State.INIT:
                InitState();
                break;

            case State.GOTO_TARGET_SCENE:
                GotoTargetSceneState();
                break;

            case State.CHANGE_LANGUAGE:
                ShowChooseLanguageState();
                break;

            // SHOW_QUIT_PROMPT has no entry handler here, so reaching it only records and logs the
            // state.
            default:
                break;
        }
    }

    void InitState()
    {
        DisableAllUIs();
        widgetSpinner.SetActive(true);

        state = State.GOTO_TARGET_SCENE;
    }

    private void ShowChooseLanguageState()
    {
        DisableAllUIs();
        // Declared before it is assigned so the lambda can refer to itself and detach from both
        // events; without that, each visit to this state would add another subscription and the
        // next click would set INIT several times.
        System.Action exitStateAction = null;
        exitStateAction = () =>
        {
            changeLanguageWindow.onOKClickedEvent -= exitStateAction;
            changeLanguageWindow.onCloseClickedEvent -= exitStateAction;
            state = State.INIT;
        };

        changeLanguageWindow.gameObject.SetActive(true);

        changeLanguageWindow.onOKClickedEvent += exitStateAction;
        changeLanguageWindow.onCloseClickedEvent += exitStateAction;
    }

    void GotoTargetSceneState()
    {
        StartCoroutine(GotoTargetSceneSeq());
    }

    System.Collections.IEnumerator GotoTargetSceneSeq()
    {
        DisableAllUIs();
        widgetSpinner.SetActive(true);

        //wait a little to see the animation
        yield return new WaitForEndOfFrame();

        // The scene is loaded by name, so it must be in the build settings under exactly this
        // name.
        AsyncOperation loadAsync = SceneManager.LoadSceneAsync("02-Splash");
        // Polls once per frame until the load reports done.
        while (!loadAsync.isDone)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Hides the disclaimer, warning and suggestion windows and the quit prompt; the language
    /// window and the spinner are left as they are.
    /// </summary>
    private void DisableAllUIs()
    {
        disclaimerWindow.gameObject.SetActive(false);
        warningWindow.gameObject.SetActive(false);
        suggestionWindow.gameObject.SetActive(false);
        quitConfirmationViewController.HideWindow();
    }

    private void HandleBackButton()
    {
        // Only SHOW_QUIT_PROMPT sets a back action, which restores prevState (re-running that
        // state's handler) and hides the prompt; INIT and GOTO_TARGET_SCENE clear it, and
        // CHANGE_LANGUAGE keeps whatever action was set last.
        switch (state)
        {
            case State.INIT:
                backButtonAction = null;
                break;

            case State.GOTO_TARGET_SCENE:
                backButtonAction = null;
                break;

            case State.SHOW_QUIT_PROMPT:
                backButtonAction = ()=>
                {
                    state = prevState;
                    quitConfirmationViewController.HideWindow();
                };
                break;

            default:
                break;
        }

        backButtonAction.SafeInvokeCallback();
    }
}
