/*
 * Drives the on-screen conversation: it turns dialogue ids into a list of chunks, each holding one
 * dialogue's items, and steps through them one line at a time. dialogueChunkIdx and
 * dialogueLineIdx form a shared cursor. ContinueDialogueLine advances the cursor and fires
 * ChangeDialogueTextSignal. InternalShowDialogue either starts a fresh list or, when the window is
 * already open, appends a chunk. ShowDialogueUI and HideDialogueUI switch the UI state and keep
 * IsDialogueOpen in step. Reaching the end of a conversation, or skipping it, adds the first quest
 * while no quest has been finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.UI;
using UnityEngine;
using Zenject;
using Dreamscapes.Dialogue;
using System.Linq;


using Dreamscapes.Quest;

namespace Dreamscapes.UI
{
	public class DialogueUIController: MonoBehaviour
	{
		# region Properties
		/// <summary>
		/// Id of the chunk under the cursor; this needs at least one chunk in currentDialogue.
		/// </summary>
		public string CurrentDialogueId
		{
			get
			{
				return currentDialogue [dialogueChunkIdx].dialogueId;
			}
		}
		public bool IsDialogueOpen
		{
			get;
			private set;
		}
		# endregion

		#region Fields
		[Inject]
		PlayerStateData playerStateData;

		[Inject]
		UIEvent _uiEvent;

		[Inject]
		DialogueSystem dialogueSystem;

		[Inject]
		QuestSystem questSystem;

		[Inject]
		BookKeepingQuestData bookKeepingQuestData;

		[Inject]
		GlobalSignal.FirstDialogueStartSignal firstDialogueStartSignal;

		[Inject]
		ChangeDialogueTextSignal changeDialogueTextSignal;
		
		int dialogueChunkIdx;
		int dialogueLineIdx;

		/// <summary>
		/// Quest that is added when a conversation finishes or is skipped while the finished-quest
		/// list is empty.
		/// </summary>
		string ID_INITIAL_QUEST = "A01-D01-01";
		/// <summary>
		/// Final id character that marks a chunk shown before a quest, as checked in
		/// OnDialogueUpdated.
		/// </summary>
		char ID_CHUNK_PREQUEST = '0';

		List<CurrentDialogueStruct> currentDialogue;

		#endregion

		#region CallBacks
		public event Action<string> onNewTaskShown;
		#endregion

		#region Build-In Methods
		void Awake()
		{
			IsDialogueOpen = false;
			currentDialogue = new List<CurrentDialogueStruct> ();
			// Opens the initial conversation when FirstDialogueStartSignal fires; OnDestroy
			// removes this listener.
			firstDialogueStartSignal.Listen (ShowInitialDialogue);
		}

		void OnDestroy()
		{
			firstDialogueStartSignal.Unlisten (ShowInitialDialogue);
		}
		#endregion

		#region CallBack Functions
		public void ContinueDialogueLine()
		{
			// On the last line of the current chunk, the cursor moves to the next chunk, or the
			// conversation ends if this was the last chunk.
			if (dialogueLineIdx >= currentDialogue [dialogueChunkIdx].dialogueItemList.Count - 1) {

				if (dialogueChunkIdx >= currentDialogue.Count - 1) {
					HideDialogueUI (false);

					if (questSystem.GetFinishedQuestIds().Count == 0)
					{
						questSystem.AddQuest(ID_INITIAL_QUEST); //Just HARDCODED TRIGGERS THE FIRST TIME.
					}
				} else {
					dialogueChunkIdx++;
					dialogueLineIdx = 0; // reset so beginning lines are shown right

					Debug.Log ("Change Dialogue Chunk");
					Debug.LogWarning ("dialogueChunkIdx : " + dialogueChunkIdx + " dialogueLineIdx : " + dialogueLineIdx);
					Debug.LogWarning ("Send new dialogue Text " + currentDialogue [dialogueChunkIdx].dialogueItemList [dialogueLineIdx].localizedLine);
					// The text is actorId, a colon and a space, then the localized line, so actor
					// "A" with line "Hi" gives "A: Hi".
					changeDialogueTextSignal.Fire (currentDialogue [dialogueChunkIdx].dialogueItemList [dialogueLineIdx].actorId + ": " + currentDialogue [dialogueChunkIdx].dialogueItemList [dialogueLineIdx].localizedLine);
				}

			} else {
				dialogueLineIdx++;

				Debug.Log ("Change Dialogue ID");
				Debug.LogWarning ("dialogueChunkIdx : " + dialogueChunkIdx + " dialogueLineIdx : " + dialogueLineIdx);
				Debug.LogWarning ("Send new dialogue Text " + currentDialogue [dialogueChunkIdx].dialogueItemList [dialogueLineIdx].localizedLine);
				changeDialogueTextSignal.Fire (currentDialogue [dialogueChunkIdx].dialogueItemList [dialogueLineIdx].actorId + ": " + currentDialogue [dialogueChunkIdx].dialogueItemList [dialogueLineIdx].localizedLine);
			}

		}

		public void SkipDialogue()
		{
			// Sets dialogueChunkIdx to the last dialogueStruct
			dialogueChunkIdx = currentDialogue.Count-1;

			// Sets dialougueItem to the last item in the list.
			dialogueLineIdx = currentDialogue[dialogueChunkIdx].dialogueItemList.Count-1;
			// Putting the cursor on the final line first leaves it where a completed conversation
			// would leave it before closing.
			HideDialogueUI (true);

		
			if (questSystem.GetFinishedQuestIds().Count == 0)
			{
				questSystem.AddQuest(ID_INITIAL_QUEST); //Just HARDCODED TRIGGERS THE FIRST TIME.
			}
		
		}

		public void ShowDialogue(string prefixId, int sectionId)
		{
			Debug.LogWarning ("------ Show Dialogue UI Controller : " + prefixId+" ,"+sectionId);
			Debug.LogWarning (string.Format ("{0}-{1}", prefixId, sectionId.ToString ()));
			string id = string.Format ("{0}-{1}", prefixId, sectionId.ToString ());
			// The chunk is built before ShowDialogueUI sets IsDialogueOpen, so when the window is
			// closed a new list is started instead of appended to.
			InternalShowDialogue (id);
			ShowDialogueUI ();
		}

		// The home's first start (GlobalSignal.FirstDialogueStartSignal) shows the initial conversation.
		void ShowInitialDialogue()
		{
			// Looks up the key ID_INITIAL followed by "-0", the same format that
			// DialogueSystem.GetNextDialogueId uses.
			ShowDialogue (DialogueSystem.ID_INITIAL, 0);
		}

		public void ShowDialogue(string dialogueId)
		{
			Debug.LogWarning ("------ Show Dialogue UI Controller : " + dialogueId);
			InternalShowDialogue(dialogueId);
			ShowDialogueUI ();
		}
		#endregion

		#region Internal Codes
		void InternalShowDialogue(string dialogueId)
		{
			// An unknown id leaves currentDialogue and the cursor unchanged.
			Dialogue.Dialogue dialogue = dialogueSystem.GetDialogue(dialogueId);
			if (dialogue != null)
				{
				BookKeepingDialogueData bookKeepingDialogueData = new BookKeepingDialogueData
				{
					dialogueId = dialogueId
				};

				// Appends CurrentDialogueStruct if dialougeUI is open.
				if (IsDialogueOpen) {
						Debug.LogWarning ("Create dialogue struct with id" + dialogueId + " and items : "+dialogue.GetDialogueItem());

						// With the window open, the chunk is queued at the end without moving the
						// cursor, so it plays after the chunks already listed.
						currentDialogue.Add (new CurrentDialogueStruct (dialogueId, dialogue.GetDialogueItem()));
						bookKeepingDialogueData.actorIdList = GetCurrentActorList();
					// already shown, save data and don't change UIState
				}
					else {
						// Starts a new CurrentDialogueStruct list.
						currentDialogue = new List<CurrentDialogueStruct> ();
						currentDialogue.Add (new CurrentDialogueStruct (dialogueId, dialogue.GetDialogueItem()));
						dialogueChunkIdx = 0;
						dialogueLineIdx = -1; //set to -1 to make sure ContinueDialogueLine gets the first item
					
						bookKeepingDialogueData.actorIdList = GetCurrentActorList();
					// ContinueDialogueLine raises the line index from -1 to 0 and fires the first
					// line of the new chunk.
					ContinueDialogueLine();

				}
				}
		}

		void ShowDialogueUI()
		{
			if (!IsDialogueOpen)
			{
				// This runs only while the window is closed, so repeated calls during a
				// conversation do not restart the state change or the coroutine.
				_uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.MainMenu_Dialog);

				// HACK TO HIDE UI BEFORE SHOWING THE DIALOGUE WINDOW
				StartCoroutine(HackHideUITransition());

				IsDialogueOpen = true;
			}
		}

		IEnumerator HackHideUITransition()
		{
			// WAITS TILL THE DIALOGUE UI COMES UP THEN SHOW THE UI
			yield return new WaitForSeconds(1);
			// Makes the main canvas visible one second after the switch to the dialogue state.
			_uiEvent.TriggerSetMainCanvasVsibility(true);
		}

		void HideDialogueUI(bool skipped)
		{
			_uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.MainMenu);
			IsDialogueOpen = false;
		}

		#endregion

		List<string> GetCurrentActorList()
		{
			// Collects each distinct non-empty actorId across all chunks in first-seen order, so
			// items by "A", "B", "A" and "" give A and B.
			return currentDialogue
				.SelectMany(dialogueStruct => dialogueStruct.dialogueItemList).Select(dialogueItem => dialogueItem.actorId)
					.GroupBy(item => item)
					.Select(item => item.Key)
					.Where(actorId => !string.IsNullOrEmpty(actorId))
					.ToList();
		}

		void OnDialogueUpdated(string dialogueId, DialogueItem dialogueItem)
		{

			// Acts only once the cursor is on the last line of the current chunk.
			if (dialogueLineIdx >= currentDialogue [dialogueChunkIdx].dialogueItemList.Count - 1) {
				if (!dialogueId.StartsWith ("A00-D00-00")) //Check if initial dialogue
				{
                    // For an id such as "A01-D01-01-0", the last character is '0' and the first
                    // ten characters, "A01-D01-01", form the quest key.
                    char chunkId = dialogueId[dialogueId.Length - 1];
                    string questLookUpKey = dialogueId.Substring(0, 10); //Prefix
					if (chunkId == ID_CHUNK_PREQUEST) {
						Quest.Quest quest = questSystem.GetQuest (questLookUpKey);
						bookKeepingQuestData.questNewTask.Value = quest;
						// A quest counts as having a location only when its groupId is non-empty
						// and does not start with '1'; otherwise onNewTaskShown listeners are told
						// about it.
						bool hasLocation = !string.IsNullOrEmpty (quest.groupId) ? !(quest.groupId[0] == '1') : false;
						if (!hasLocation) {
							OnNewTaskShown (questLookUpKey);
						}
					}

				}
			}

		}

		public void OnNewTaskShown(string questId)
		{
			// The event is raised only when it has a subscriber.
			if (onNewTaskShown != null)
				onNewTaskShown.Invoke (questId);
		}

		public void ShowRandomDialogue()
		{
			// The id is drawn from all loaded dialogues and shown through the same path as
			// ShowDialogue.
			InternalShowDialogue(dialogueSystem.GetRandomDialogueId());
			ShowDialogueUI();
		}
	}
}
