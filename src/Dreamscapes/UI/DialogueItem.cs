namespace Dreamscapes.UI {
    /// <summary>
    /// One line of a dialogue: who says it and its text in the dialogue's current language.
    /// </summary>
    public class DialogueItem {

        public string actorId;

        public string localizedLine;

    }
}
