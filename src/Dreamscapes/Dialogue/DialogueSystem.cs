/*
 * Loads every dialogue from JSON text assets under Resources into one dictionary keyed by dialogue
 * id, and hands out Dialogue objects by id. Zenject calls Initialize, which creates the
 * dictionary, subscribes to the I2 localization event and runs Init with the player's saved
 * language. Init loads metadata before localized lines, because the metadata pass creates the
 * Dialogue entries that the line pass then fills. Language changes, whether from SetLanguage or
 * the localization event, are pushed to each stored Dialogue.
 */
using System;
using Zenject;
using UnityEngine;

using System.Linq;
using System.Collections.Generic;

using UniRx;
using Newtonsoft.Json.Linq;
using Dreamscapes.Dialogue.Settings;

namespace Dreamscapes.Dialogue {
	public class DialogueSystem : IInitializable, IDisposable {

		#region Fields
		[Inject]
		private DialogueSettings _dialoguesettings;

		[Inject]
		Fentaza.Dreamscapes.PlayerStateDataMutator playerStateDataMutator;
		#endregion

		#region Properties
		/// <summary>
		/// Language passed to each Dialogue the metadata pass builds; it is set before loading so
		/// new entries start in it.
		/// </summary>
		public Fentaza.Dreamscapes.LocalizationLang currentLang { get; private set; }
		#endregion

		#region Constructor

		public DialogueSystem(DialogueSettings dialogueSettings)
		{
			_dialoguesettings = dialogueSettings;
		}
		#endregion

		#region  Public methods

		/// <summary>
		/// When the callback is not null, it receives true and null once both loading passes
		/// finish, or false and the error message if the sequence fails.
		/// </summary>
		public void Init(Fentaza.Dreamscapes.LocalizationLang lang, Fentaza.Dreamscapes.GenericCallback callback)
		{
			currentLang = lang;
			LoadDialogue(callback);

		}

		public Dialogue GetDialogue(string dialogueId)
		{
			Debug.Log ("DialogueSystem get dialogue with id " + dialogueId);
			Dialogue dialogue;
			// An unknown id gives null rather than throwing, so callers must check the result.
			if (!dialogueDict.TryGetValue(dialogueId, out dialogue))
			{
				dialogue = null;
			}
			return dialogue;
		}

		public string GetNextDialogueId(string prefixId, int sectionId)
		{
			Debug.Log ("DialogueSystem get next dialogueID with prefixId " + prefixId + " and sectionID " + sectionId);
			Debug.Log (string.Format ("{0}-{1}", prefixId, sectionId.ToString ()));
			// The key joins prefix and section with a dash, so prefix "A00-D00-00" and section 0
			// look up "A00-D00-00-0"; the chained call expects that entry to exist.
			string key = string.Format ("{0}-{1}", prefixId, sectionId.ToString ());
			Dialogue dialogue = this.GetDialogue (key);
			return dialogue.GetNextDialogueId();
		}

		public bool IsDialogueExist(string dialogueId)
		{
			return dialogueDict.ContainsKey(dialogueId);
		}
		
		public void SetLanguage(Fentaza.Dreamscapes.LocalizationLang lang)
		{
			currentLang = lang;
			foreach (var dialogue in dialogueDict.Values)
			{
				dialogue.SetLocalization(lang);
			}
		}
		#endregion

		#region  Built In methods

		public void Initialize()
		{
			// The dictionary exists only from this point on, so every lookup method needs
			// Initialize to have run first.
			dialogueDict = new Dictionary<string, Dialogue>();
			I2.Loc.LocalizationManager.OnLocalizeEvent+= OnLocalizeHandler;
			Init(SavedLanguage(), null);
		}

		public void Dispose()
		{
			// Removes the handler added in Initialize so the static event no longer calls into a
			// disposed instance.
			I2.Loc.LocalizationManager.OnLocalizeEvent-= OnLocalizeHandler;
		}

		#endregion

		#region  Event Handler methods

		void OnLocalizeHandler()
		{
			SetLanguage (SavedLanguage ());
		}

		Fentaza.Dreamscapes.LocalizationLang SavedLanguage()
		{
			// The saved language is held as a string and is mapped back to the enum through
			// StringEnum.
			return (Fentaza.Dreamscapes.LocalizationLang)CodeBureau.StringEnum.Parse (typeof (Fentaza.Dreamscapes.LocalizationLang), playerStateDataMutator.GetSafeCurrentLanguage ());
		}

		#endregion

		#region  Private methods

		void LoadDialogue(Fentaza.Dreamscapes.GenericCallback callback)
		{

			// SelectMany subscribes to the dialogue stream only after the metadata stream emits,
			// so metadata always loads first; the emitted result is just the Unit from the second
			// stream.
			var fetchSequence = loadMetadataStream().SelectMany(
				metadata => loadDialogueStream(),
				(metadata, dialogues) => dialogues
			);

			fetchSequence.Subscribe(
				result => {
					if (callback != null) callback(true, null);
				},
				ex => {
					Debug.LogError(ex.Message);
					if (callback != null) callback(false, ex.Message);
				}
			);

		}


		void LoadLocalMetadata()
		{
			UnityEngine.TextAsset[] localizationLines = Resources.LoadAll<TextAsset>(PATH_METADATA_LOCAL);
			foreach (UnityEngine.TextAsset localLine in localizationLines)
			{
				string prefix = localLine.name;
				// The asset's name becomes the prefix of each Dialogue this file creates.
				ParseMetadataCurrentDay(prefix, localLine.text);
			}
		}

		void LoadLocalDialogue()
		{
			UnityEngine.TextAsset[] localizationLines = Resources.LoadAll<TextAsset>(PATH_DIALOGUE_LOCAL);
			foreach (UnityEngine.TextAsset localLine in localizationLines)
			{
				string prefix = localLine.name;
				// The asset name also sets how many characters of each lineID form the dialogue
				// id.
				ParseDialogueCurrentDay(prefix, localLine.text);
			}
		}

		void ParseDialogue(string dialogueId, string dialogueData)
		{
			Dialogue dialogue;
			if (dialogueDict.TryGetValue(dialogueId, out dialogue))
			{
				// A line group whose id has no metadata entry is logged and dropped, which is why
				// metadata must load first.
				dialogue.AddLocalizedLine(dialogueData);
			}
			else
			{
				Debug.LogErrorFormat("Dialogue instance not found for dialogueId {0}", dialogueId);
			}
		}

		void ParseMetadataCurrentDay(string prefix, string raw)
		{
			JArray jsonArray = JArray.Parse(raw);
			// Grouping keeps the order in which ids first appear, so lineIDs "X-1_a", "X-1_b" and
			// "X-2_a" give the groups "X-1" then "X-2".
			var metadataGroups =
				from metadata in jsonArray
				group metadata by metadata["lineID"].ToString().Split('_')[0] into g
				select new
				{
					DialogueId = g.Key,
					Metadata = g.ToList()
				};

			var numElements = metadataGroups.Count();

			var _dialogueList = metadataGroups.ToList ();
			string nextDialogueId = string.Empty;
			for (int i = 0; i < numElements; i++) {
				var metadataGroup = _dialogueList [i];
				// Each dialogue points to the next group in the same file: in that example "X-1"
				// gets "X-2" as its next id, and the last group, "X-2", gets an empty string.
				if (i < (numElements - 1)) {
					nextDialogueId = _dialogueList [i + 1].DialogueId;
				} else {
					nextDialogueId = string.Empty;
				}
				// An id that is already present keeps its first Dialogue and that Dialogue's next
				// id; later duplicates are ignored.
				if (dialogueDict.ContainsKey (metadataGroup.DialogueId)) {
					continue;
				}

				dialogueDict[metadataGroup.DialogueId] = new Dialogue(prefix, metadataGroup.DialogueId, JArray.FromObject(metadataGroup.Metadata).ToString(), nextDialogueId, _dialoguesettings, currentLang);	
			}

		}
			

		void ParseDialogueCurrentDay(string prefix, string raw)
		{
			JArray jsonArray = JArray.Parse(raw);
			var dialogueGroups =
				from dialogue in jsonArray
				group dialogue by dialogue["lineID"].ToString().Substring(0, prefix.Length + 5) into g
				select new
				{
					DialogueId = g.Key,
					DialogueLine = g.ToList()
				};


			foreach (var dialogueGroup in dialogueGroups)
			{
				ParseDialogue(dialogueGroup.DialogueId, JArray.FromObject(dialogueGroup.DialogueLine).ToString());
			}
		}

		IObservable<Unit> loadMetadataStream()
		{
			// Loading runs synchronously on subscribe, then the stream emits one Unit and
			// completes, so there is nothing to dispose.
			return Observable.Create<Unit>(
				obs => { 
					LoadLocalMetadata();
					obs.OnNext(Unit.Default);
					obs.OnCompleted();
					return Disposable.Empty;
				}
			);
		}

		IObservable<Unit> loadDialogueStream()
		{
			return Observable.Create<Unit>(
				obs => { 
					LoadLocalDialogue();
					obs.OnNext(Unit.Default);
					obs.OnCompleted();
					return Disposable.Empty;
				}
			);
		}

	


		public string GetRandomDialogueId()
		{
			// With int arguments Random.Range excludes the upper bound, so the index stays within
			// 0 to Count - 1.
			int randomIdx = UnityEngine.Random.Range(0, dialogueDict.Count);
			List<string> keyList = dialogueDict.Keys.ToList();
			return keyList[randomIdx];
		}
		#endregion

		#region  Private members

		Dictionary<string, List<string>> localizationKeyDict = new Dictionary<string, List<string>>();

		Dictionary<string, Dialogue> dialogueDict;

		const string PATH_METADATA_LOCAL = "Dialogue/Dialogues/Metadata";
		const string PATH_DIALOGUE_LOCAL = "Dialogue/Dialogues/Localization";

		public const string ID_INITIAL = "A00-D00-00";
		#endregion
	}
}
