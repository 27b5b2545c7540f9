/*
 * A player component that moves the player instantly by writing its IsoTransform position.
 * DataSettings holds a layer mask and an input rate, which defaults to 0.25.
 */
using Assets.UltimateIsometricToolkit.Scripts.Core;
using System;
using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes.Environment
{
    public class PlayerMovementController : MonoBehaviour
    {
        PathfindingAgent _pathAgent;

        void Awake()
        {
            _pathAgent = GetComponent<PathfindingAgent>();
        }

        /// <summary>
        /// The position is in isometric coordinates. The IsoTransform is looked up on every call,
        /// so it must be on the same GameObject.
        /// </summary>
        public void TeleportTo(Vector3 isoPos)
        {
            GetComponent<IsoTransform>().Position = isoPos;
        }

        [Serializable]
        public class DataSettings
        {
            [SerializeField] LayerMask layerMask;
            [SerializeField] float inputRate = 0.25f;

            public float InputRate => inputRate;
            public LayerMask LayerMask => layerMask;
        }
    }
}
