/*
 * Wraps the edit-mode window's back button so other code can show or hide it.
 */
using UnityEngine.UI;

public class EnvironmentEditModeWindowController : PrefabBasedMono
{
	public Button backButton;
            
	public override void Reset()
	{
	}

	public void SetBackButtonEnabled(bool enabled)
	{
		backButton.gameObject.SetActive(enabled);
	}
}
