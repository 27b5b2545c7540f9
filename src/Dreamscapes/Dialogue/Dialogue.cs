using System.Collections.Generic;

using Newtonsoft.Json.Linq;
using Dreamscapes.Dialogue.Settings;
using Dreamscapes.UI;

namespace Dreamscapes.Dialogue {
	/// <summary>
	/// One dialogue: its lines in metadata order, each line's texts per language, and the id of
	/// the dialogue that follows it. A metadata entry is {"lineID", "actorId"}; a localized entry is
	/// {"lineID", and one text per language code such as "en-US"}. A line with no text in the
	/// current language shows an empty string.
	/// </summary>
	public class Dialogue {

		readonly string nextDialogueId;
		readonly List<string> lineIds = new List<string>();
		readonly List<DialogueItem> dialogueItems = new List<DialogueItem>();
		readonly Dictionary<string, JObject> localizedLines = new Dictionary<string, JObject>();
		Fentaza.Dreamscapes.LocalizationLang currentLang;

		public Dialogue(string prefix, string dialogueId, string metadata, string nextDialogueId, DialogueSettings dialogueSettings, Fentaza.Dreamscapes.LocalizationLang lang)
		{
			this.nextDialogueId = nextDialogueId;
			foreach (JToken line in JArray.Parse(metadata))
			{
				lineIds.Add(line["lineID"].ToString());
				dialogueItems.Add(new DialogueItem { actorId = (string)line["actorId"] });
			}
			SetLocalization(lang);
		}

		/// <summary>
		/// Adds the texts of the lines in the given JSON array; a later entry for a line replaces
		/// the earlier one.
		/// </summary>
		public void AddLocalizedLine(string json)
		{
			foreach (JObject line in JArray.Parse(json))
			{
				localizedLines[line["lineID"].ToString()] = line;
			}
			SetLocalization(currentLang);
		}

		/// <summary>
		/// The same list each time; its items follow SetLocalization in place.
		/// </summary>
		public List<DialogueItem> GetDialogueItem()
		{
			return dialogueItems;
		}

		public string GetNextDialogueId()
		{
			return nextDialogueId;
		}

		public void SetLocalization(Fentaza.Dreamscapes.LocalizationLang lang)
		{
			currentLang = lang;
			string languageCode = CodeBureau.StringEnum.GetStringValue(lang);
			for (int i = 0; i < lineIds.Count; i++)
			{
				JObject line;
				JToken text = null;
				if (localizedLines.TryGetValue(lineIds[i], out line))
					text = line[languageCode];
				dialogueItems[i].localizedLine = text == null ? string.Empty : text.ToString();
			}
		}
	}
}
