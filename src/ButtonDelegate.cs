/// <summary>
/// The action of one popup button (PopupData.buttonHandler).
/// </summary>
public delegate void ButtonDelegate();
