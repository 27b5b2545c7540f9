/*
 * Dialogue bookkeeping whose id starts empty and whose actor id list starts as a new empty list,
 * both set by Init.
 */
using System.Collections.Generic;

namespace Fentaza.Dreamscapes {
	public class BookKeepingDialogueData {

		public string dialogueId;
		public List<string> actorIdList;

        public BookKeepingDialogueData () {
        	Init();
        }

        private void Init() {
        	dialogueId = string.Empty;
        	actorIdList = new List<string>();
        }
    }
}
