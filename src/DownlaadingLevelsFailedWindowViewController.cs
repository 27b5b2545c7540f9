/*
 * Handles the level-download failure window. Its only button sends the UI to the MainMenu state
 * with GoToState, whatever state came before. Reset binds okButton by the object id
 * LevelDownloadingFailedEvent/Button/OK through the ObjectIdentifier lookup.
 */
using static InitialLoadSignal.PatchSystemSignal;
using Sirenix.OdinInspector;
using Fentaza.ObjectIdentifier;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Fentaza.Dreamscapes.UI;

public class DownlaadingLevelsFailedWindowViewController : PrefabBasedMono
{
    [Inject]
    private UIEvent uiEvent;

    [SerializeField] Button okButton;

    public override void Reset ()
    {
        okButton = transform.GetComponentByObjectID<Button>("LevelDownloadingFailedEvent/Button/OK");
    }

    void OnEnable ()
    {
        // Paired with the removal in OnDisable, so repeated enables leave only one listener
        // attached.
        okButton.onClick.AddListener (HandleOkClicked);
    }

    void OnDisable ()
    {
        okButton.onClick.RemoveListener (HandleOkClicked);
    }

    private void HandleOkClicked ()
    {
        ChangeUIStateToMainMenu ();
    }
    
    private void ChangeUIStateToMainMenu()
    {
        uiEvent.TriggerChangeActiveState(Fentaza.Dreamscapes.UI.EnumButtonBehavior.GoToState, Fentaza.Dreamscapes.UI.EnumState.MainMenu, new ModalStruct());
    }
}
