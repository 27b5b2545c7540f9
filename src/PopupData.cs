/*
 * Holds a popup's type, texts and parallel arrays of button labels and handlers, where index i of
 * one array belongs with index i of the other.
 */
using UnityEngine.Events;
using System.Linq;

public class PopupData
{
    public PopupType type;

    public string title;
    public string desc;

    /* buttons should be created after this component received the data */
    public string[] buttonText;
    public ButtonDelegate[] buttonHandler;

    protected PopupData(
        PopupType type,
        string title,
        string desc,
        string[] buttonText,
        ButtonDelegate[] buttonHandler)
    {
        this.type = type;
        this.title = title;
        this.desc = desc;
        // ToArray copies the arrays, so later edits to the caller's arrays do not change this
        // data; a null array throws.
        this.buttonText = buttonText.ToArray();
        this.buttonHandler = buttonHandler.ToArray();
    }


    public PopupData(PopupData data)
    {
        this.type = data.type;
        this.title = data.title;
        this.desc = data.desc;
        this.buttonText = data.buttonText.ToArray();
        this.buttonHandler = data.buttonHandler.ToArray();
    }
}
