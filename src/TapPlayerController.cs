/*
 * Turns a quick tap into a clicked-tile event. A press starts a release watch, and a release
 * within 0.25 s calls MoveHere. MoveHere drops the tap when the pointer is over UI, a cinematic is
 * playing, or it lands on an interactable while a dialogue is open or on an InteractablePicker.
 * Otherwise it raycasts in iso space and raises OnIsoTransformClicked with the hit.
 */
using Assets.UltimateIsometricToolkit.Scripts.Utils;
using System;
using Fentaza.Dreamscapes.Environment;
using Vellaro.Extension;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Zenject;
using IsoRaycastHit = Assets.UltimateIsometricToolkit.Scripts.physics.IsoRaycastHit;
using IsoPhysics = Assets.UltimateIsometricToolkit.Scripts.physics.IsoPhysics;
using IsoTransform = Assets.UltimateIsometricToolkit.Scripts.Core.IsoTransform;

public class TapPlayerController : MonoBehaviour
{
    [SerializeField]
    private LayerMask layerMask;

    public delegate void IsoTransformEvent(IsoTransform value);
    public event IsoTransformEvent OnIsoTransformClicked;

    Scene currentScene;

    [Inject] Dreamscapes.UI.DialogueUIController dialogueController;
    [Inject] Fentaza.Dreamscapes.Environment.CinematicsController cinematicsController;

    void OnEnable()
    {
        // Fires on the mouse press and passes the press position to OnUp.
        onUp = Observable.EveryUpdate().Where(_ => Input.GetMouseButtonDown(0)).Select(_ => Input.mousePosition).Subscribe(OnUp);
    }

    void OnDisable()
    {
        if (onUp != null) onUp.Dispose();
    }

    void OnDestroy()
    {
        if (onMouseUp != null) onMouseUp.Dispose();
    }

    IDisposable onMouseUp;
    IDisposable onUp;
    void OnUp(Vector3 mousePosition)
    {
        // A new press cancels any pending release watch, so only the latest press can produce a
        // tap.
        if (onMouseUp != null) onMouseUp.Dispose();
        // The release must come within 0.25 s of the press. A longer hold never reaches MoveHere, and the timeout that
        // ends the watch is not an error.
        onMouseUp = Observable.EveryUpdate().Where(_ => Input.GetMouseButtonUp(0)).Select(_ => Input.mousePosition).Timeout(System.TimeSpan.FromSeconds(.25f)).Subscribe(x => MoveHere(x), timeout => { });
    }


    void MoveHere(Vector3 mousePosition)
    {
        if (!mousePosition.Equals(Input.mousePosition)) return;

        if (IsUiHovered()) return;

        if (cinematicsController.IsPlaying)
        {
            return;
        }

        Ray mouseToIsoRay = Isometric.MouseToIsoRay();

        // A zero-direction 2D ray picks only colliders under the pointer on the Interactable
        // layer.
        RaycastHit2D hits = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, Mathf.Infinity,1 << LayerMask.NameToLayer("Interactable"));

        if (hits.collider != null)
        {
            // A dialogue blocks the tap only when an interactable is under the pointer; with
            // nothing hit, the tap goes through even with a dialogue open.
            if (dialogueController.IsDialogueOpen || hits.collider.gameObject.HasComponent<Fentaza.Dreamscapes.Environment.InteractablePicker>()) return;
        }

        IsoRaycastHit isoHit;
        // Only hits on the serialized layerMask count; a miss raises nothing.
        if (IsoPhysics.Raycast(mouseToIsoRay, out isoHit, Mathf.Infinity, layerMask))
        {
            IsoTransformClicked(isoHit.IsoTransform);
        }
    }

    void IsoTransformClicked(IsoTransform isoTransform)
    {
        if (OnIsoTransformClicked != null)
            OnIsoTransformClicked(isoTransform);
    }


    #region helper methods
    private bool IsUiHovered()
    {
        if (EventSystem.current.IsPointerOverGameObject())
        {
            return true;
        }

        return false;
    }
    #endregion
}
