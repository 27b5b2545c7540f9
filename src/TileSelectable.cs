/*
 * Tracks whether a tile is selected and shows that state through its frame animator and its
 * selection particle.
 */
using Fentaza.Dreamscapes;
using UnityEngine;
using Zenject;

public class TileSelectable : MonoBehaviour
{
    [Inject] private BookKeepingMatchThreeData bookKeepingMatchThreeData;
	private bool _selected;
	public GameObject particleSelection;
    public TileFrameAnimator tileFrameAnimator;

    private bool _isSelectable = true;

    private void OnEnable()
    {
        // Re-applies the stored state on enable, which clears it if the tile is no longer allowed
        // to be selected.
        SetSelected(_selected);
    }

    public bool SetSelected(bool selected, bool force = false)
    {
        // A selection is accepted when the tile is selectable, when an in-game booster is on after
        // the tutorial has ended, or when it is forced. Otherwise the tile is deselected and false
        // is returned.
        var _enableSelected = bookKeepingMatchThreeData.onInGameBooster && bookKeepingMatchThreeData.tutorialEnd;
        if (_isSelectable || _enableSelected || force)
        {
            _selected = selected;
            RefreshAnimationSelected();
            return true;
        }
        else
        {
            _selected = false;
            RefreshAnimationSelected();
            return false;
        }
    }

    public bool IsSelectable
    {
        get { return _isSelectable; }
    }

    public bool IsSelected
    {
        get { return _selected; }
    }

    public void SetIsSelectable(bool isSelectable)
    {
        _isSelectable = isSelectable;
        // Re-checks the current selection, so making a tile unselectable also deselects it unless
        // the booster case applies.
        SetSelected(_selected);
    }

    public void AnimateSelected(bool selected)
	{
		if (tileFrameAnimator != null)
			tileFrameAnimator.SetSelected(selected);
	}

    private void RefreshAnimationSelected()
    {
        AnimateSelected(_selected);

		if (particleSelection != null)
			particleSelection.SetActive(_selected);
    }
}
