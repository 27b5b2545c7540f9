/*
 * Moves the object each frame from raw horizontal and vertical input, through its required
 * IsoTransform rather than the plain Transform.
 */
using Assets.UltimateIsometricToolkit.Scripts.Core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Fentaza.Dreamscapes.Environment.Control
{
    [RequireComponent(typeof(IsoTransform))]
    public class SimplePlayerController : MonoBehaviour
    {
        IsoTransform isoTransform;

        [SerializeField]
        float moveSpeed = 2f;

        void Awake()
        {
            isoTransform = GetComponent<IsoTransform>();
        }

        void Update()
        {
            // Scaling by deltaTime makes the speed moveSpeed units per second at any frame rate;
            // vertical input drives z, leaving y unchanged.
            var h = Input.GetAxisRaw("Horizontal") * moveSpeed * Time.deltaTime;
            var v = Input.GetAxisRaw("Vertical") * moveSpeed * Time.deltaTime;
            isoTransform.Translate(new Vector3(h, 0, v));
        }
    }
}
