using UnityEngine.Events;

namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// A modal request: the modal id (which names its texts) and the close, yes and no callbacks.
    /// A request without an id asks for no modal.
    /// </summary>
    public struct ModalStruct
    {
        public string id;
        public UnityAction onCloseButtonClicked;
        public UnityAction onYesButtonClicked;
        public UnityAction onNoButtonClicked;

        public ModalStruct(string id, UnityAction onCloseButtonClicked = null, UnityAction onYesButtonClicked = null, UnityAction onNoButtonClicked = null)
        {
            this.id = id;
            this.onCloseButtonClicked = onCloseButtonClicked;
            this.onYesButtonClicked = onYesButtonClicked;
            this.onNoButtonClicked = onNoButtonClicked;
        }
    }
}
