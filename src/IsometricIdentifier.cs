/*
 * Empty marker component that SetIsometricActive finds under an actor and toggles.
 */
using UnityEngine;

public class IsometricIdentifier : MonoBehaviour
{
    
}
