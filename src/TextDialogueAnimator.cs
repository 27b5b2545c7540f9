/*
 * Shows dialogue lines on one or more typewriter texts and turns a tap on a hit area into either a
 * skip or a close. A cutscene event delivers each new line, which is kept in reservedText and
 * typed into every text, while the typers' character and completion callbacks keep the animating
 * flag current. FinishDialogue branches on that flag: during typing it prints the whole line at
 * once, and after typing it raises the finished event and closes the dialogue.
 */
using System.Runtime.CompilerServices;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.Cinematics.Manager;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Zenject;

public class TextDialogueAnimator : MonoBehaviour
{
    [SerializeField]
    private float textDialogueDelay = 0.01f;

    private string reservedText;
    private float currIndex;
    private bool animating;
    
    public AnimatedText[] textDialogue;
    public Button buttonHitArea;
    public UnityEvent eventOnFinishedDialogue;

    [Inject]
    private ChangeDialogueTextSignal _changeDialogueTextSignal;

    void OnEnable()
    {
        // A null entry stops the loop, so entries after it get no listeners; OnDisable stops at
        // the same entry, which keeps both sides matched.
        foreach (AnimatedText text in textDialogue)
        {
            if (text == null)
            {
                return;
            }
            
            text.Typer.CharacterPrinted.AddListener(OnCharacterPrinted);
            text.Typer.PrintCompleted.AddListener(OnPrintCompleted);
        }
    }
    
    void OnDisable()
    {
        foreach (AnimatedText text in textDialogue)
        {
            if (text == null)
            {
                return;
            }
            
            text.Typer.CharacterPrinted.RemoveListener(OnCharacterPrinted);
            text.Typer.PrintCompleted.RemoveListener(OnPrintCompleted);
        }
    }

    void OnCharacterPrinted(string arg0)
    {
        animating = true;
    }

    void OnPrintCompleted()
    {
        animating = false;
    }
    
    void Awake()
    {
        // The event is static, so OnDestroy must unsubscribe or the event would keep calling this
        // component after it is destroyed.
        SlateCutsceneEvent.OnChangeDialogueEvent += ChangeText;
        
        if (buttonHitArea != null)
        {
            buttonHitArea.onClick.AddListener(FinishDialogue);
        }
    }

    private void OnDestroy()
    {
        SlateCutsceneEvent.OnChangeDialogueEvent -= ChangeText;
        
        if (buttonHitArea != null)
        {
            buttonHitArea.onClick.RemoveListener(FinishDialogue);
        }
    }

    /// <summary>
    /// Types an empty string but leaves reservedText and animating as they are.
    /// </summary>
    public void ClearText()
    {
        ChangeTextValue(string.Empty);
    }

    public void ChangeText(string text)
    {
        reservedText = text;
        // Set here rather than on the first printed character, so a tap right after a new line
        // arrives still counts as a skip.
        animating = true;

        ChangeTextValue(text);
    }

    private bool isDelayingFinishDialogue;
    public void FinishDialogue()
    {
        if (animating)
        {
            ChangeTextValue(reservedText, true);
            SlateCutsceneEvent.Fire_FinishDialogue(string.Empty);
            animating = false;
        }
        else
        {
            eventOnFinishedDialogue.Invoke();

            SlateCutsceneEvent.Fire_CloseDialogue(string.Empty);
        }
    }

    private void ChangeTextValue(string targetText, bool isSkip = false)
    {
        foreach (AnimatedText text in textDialogue)
        {
            if (text != null)
            {
                text.TypeText(targetText, textDialogueDelay);
                if (isSkip)
                    text.FinishText();
            }
        }
    }
}
