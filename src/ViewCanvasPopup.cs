/*
 * Fills a popup's texts and buttons from PopupData and binds button clicks to the data's handlers.
 * UpdatePopupData shows the choice or notification container by type, blanks the other labels and
 * then rebinds the buttons. Types other than these two set only the title and text and leave the
 * choice and notification buttons unbound.
 */
using UnityEngine;
using UniRx;
using System.Linq;
using UnityEngine.UI;

public class ViewCanvasPopup
{
    [Header("General")]
    [Space(10)]
    public Button closeButton;
    public Text titleText;
    public Text descText;

    [Header("Dynamic Components")]
    [Space(10)]
    public GameObject containerButtonChoice;
    public GameObject containerButtonNotification;
    public Button buttonChoiceLeft;
    public Button buttonChoiceRight;
    public Button buttonNotification;
    public Text textChoiceLeft;
    public Text textChoiceRight;
    public Text textNotification;

    [Header("Blocker/Mask")]
    [Space(10)]
    public Button blockerArea;

    private PopupType type;
    private ButtonDelegate[] buttonHandler;
    private CompositeDisposable buttonSubscriptions = new CompositeDisposable();

    public void UpdatePopupData(PopupData data)
    {
        type = data.type;
        titleText.text = data.title;
        descText.text = data.desc;
        // This is a copy, so changes to the data's array after this call do not alter which
        // handlers the buttons run.
        buttonHandler = data.buttonHandler.ToArray();

        switch (type)
        {
            case PopupType.POPUP_CHOICE:
                containerButtonChoice.SetActive(true);
                containerButtonNotification.SetActive(false);

                textNotification.text = string.Empty;
                // A choice popup needs two labels and two handlers; with fewer labels this line
                // throws, and with fewer handlers the click that reads the missing index throws.
                textChoiceLeft.text = data.buttonText[0];
                textChoiceRight.text = data.buttonText[1];
                break;

            case PopupType.POPUP_NOTIFICATION:
                containerButtonChoice.SetActive(false);
                containerButtonNotification.SetActive(true);

                textChoiceLeft.text = string.Empty;
                textChoiceRight.text = string.Empty;
                textNotification.text = data.buttonText[0];
                break;

            default:
                break;
        }

        AssignButtonHandler(type);
    }

    private void AssignButtonHandler(PopupType type)
    {
        // TakeUntilDisable ends each subscription when its button is disabled; while the buttons
        // stay enabled, the last update's subscriptions are ended here, so a click runs its
        // handler once.
        buttonSubscriptions.Clear();
        switch (type)
        {
            case PopupType.POPUP_CHOICE:
                // The lambdas read the buttonHandler field at click time, so a click always runs
                // the handler from the latest update.
                buttonChoiceLeft.OnClickAsObservable().TakeUntilDisable(buttonChoiceLeft).Subscribe(_ => buttonHandler[0]()).AddTo(buttonSubscriptions);
                buttonChoiceRight.OnClickAsObservable().TakeUntilDisable(buttonChoiceRight).Subscribe(_ => buttonHandler[1]()).AddTo(buttonSubscriptions);
                break;

            case PopupType.POPUP_NOTIFICATION:
                buttonNotification.OnClickAsObservable().TakeUntilDisable(buttonNotification).Subscribe(_ => buttonHandler[0]()).AddTo(buttonSubscriptions);
                break;

            default:
                break;
        }
    }
}
