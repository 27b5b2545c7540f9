/*
 * Packs a two-button choice popup's title, text, labels and handlers for the base class, with the
 * left button at index 0 and the right at index 1.
 */
using UnityEngine.Events;

public class ChoicePopupData : PopupData
{
	public ChoicePopupData(
		string title,
		string desc,
		string buttonLeftText,
		string buttonRightText,
		ButtonDelegate buttonLeftHandler,
		ButtonDelegate buttonRightHandler) : base(
		PopupType.POPUP_CHOICE,
		title,
		desc,
		new string[2] { buttonLeftText, buttonRightText },
		new ButtonDelegate[2] { buttonLeftHandler, buttonRightHandler }
	) { }
}
