/*
 * Types dialogue text out through a TextTyper on the same GameObject and lets one tap area either
 * skip the typing or advance. Text arrives through direct ChangeText calls or through the optional
 * change signal, which is listened to from Awake until OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using BaseC;
using Dreamscapes.UI;
using UnityEngine.SceneManagement;
using RedBlueGames.Tools.TextTyper;
using UnityEngine.Events;
using Dreamscapes;
using Zenject;
using Fentaza.Dreamscapes;

public class TextDialogueAnimatorIntro : MonoBehaviour {
	//HIDDEN PROPERTIES
	private string reservedText;
	private int currIndex = 0;

	//PUBLIC PROPERTIES
	[HideInInspector]
	public bool animating = false;
	public Text textDialogue;
	public Button buttonHitArea;
	public UnityEvent eventOnFinishedDialogue;

	private TextTyper textTyper;
	//PRIVATE PROPERTIES
	[InjectOptional]
	private ChangeDialogueTextSignal _changeDialogueTextSignal = null;

	[InjectOptional]
	private DialogueUIController _dialogueController;

	[SerializeField]
	private float printDelay = 0.1f;

	//FUNCTIONS1
	void OnEnable() {
		
	}

	void OnDisable() {
		
	}

	private void Awake() {
		this.textTyper = GetComponent<TextTyper> ();
		if (this._changeDialogueTextSignal != null) {
			this._changeDialogueTextSignal.Listen (this.ChangeText);
		}
		if (this.buttonHitArea != null) {
			this.buttonHitArea.onClick.AddListener (this.FinishDialogue);
		}
	}

	private void OnDestroy() {
		if (this._changeDialogueTextSignal != null) {
			this._changeDialogueTextSignal.Unlisten (this.ChangeText);
		}
		if (this.buttonHitArea != null) {
			this.buttonHitArea.onClick.RemoveListener (this.FinishDialogue);
		}
	}
	//FUNCTIONS
	public void StopAnimate(){
		this.animating = false;
	}

	public void ClearText(){
		this.textDialogue.text = "";
	}

	/// <summary>
	/// Clears the label and sets animating before typing starts, so a tap during typing skips
	/// instead of advancing.
	/// </summary>
	public void ChangeText(string text){
		this.reservedText = text;
		this.textDialogue.text = "";
		this.animating = true;
		this.textTyper.TypeText (text, this.printDelay);
	}

	/// <summary>
	/// A tap while typing skips to the full text; the next tap fires the finished event, and it
	/// continues the dialogue controller only when the active scene is named 04-Environment.
	/// </summary>
	public void FinishDialogue(){
		if (this.animating) {
			this.textTyper.Skip ();
			this.animating = false;
		} else {
			this.eventOnFinishedDialogue.Invoke();
			if (this._dialogueController != null) {
				if (SceneManager.GetActiveScene().name == "04-Environment") {
					this._dialogueController.ContinueDialogueLine ();
				}
			}
		}
	}
}
