/*
 * Holds a dialogue's id together with its list of items; the constructor chains to this() so both
 * auto-properties are assigned before being set.
 */
using System.Collections.Generic;

using Dreamscapes.Dialogue;

namespace Dreamscapes.UI {
    public struct CurrentDialogueStruct {

        public CurrentDialogueStruct ( string dialogueId, List<DialogueItem> dialogueItemList ) : this() {
            this.dialogueId = dialogueId;
            this.dialogueItemList = dialogueItemList;
        }

        public string dialogueId { get; set; }

        public List<DialogueItem> dialogueItemList { get; set; }

    }
}
