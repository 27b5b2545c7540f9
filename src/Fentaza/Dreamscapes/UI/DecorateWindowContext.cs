using System;
using Fentaza.Dreamscapes.UI.DataBinding;
using Slash.Unity.DataBind.Core.Data;
using UnityEngine.UI;

namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// The decorate window's data: its preview items (one toggle each, in ToggleGroup), and the window's commands: an
    /// item's toggle turning on selects it, Confirm and Cancel finish the selection.
    /// </summary>
    public class DecorateWindowContext : Context
    {
        public event Action<DecoratePreviewItemContext> OnItemSelected;
        public event Action<bool> OnFinishSelection;

        public Collection<DecoratePreviewItemContext> PreviewItems { get; } = new Collection<DecoratePreviewItemContext>();

        public ToggleGroup ToggleGroup { get; set; }

        public void SelectItem(DecoratePreviewItemContext item)
        {
            if (OnItemSelected != null)
                OnItemSelected(item);
        }

        public void Confirm()
        {
            FinishSelection(true);
        }

        public void Cancel()
        {
            FinishSelection(false);
        }

        private void FinishSelection(bool isConfirmed)
        {
            if (OnFinishSelection != null)
                OnFinishSelection(isConfirmed);
        }
    }
}
