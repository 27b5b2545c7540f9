/*
 * Spins this object about its z axis at a speed, in degrees per second, picked once in Start
 * between minRotationSpeed and maxRotationSpeed.
 */
using UnityEngine;

public class RotateObjectOverTime : MonoBehaviour
{
    
    private Vector3 rotation;
    
    public float minRotationSpeed;
    public float maxRotationSpeed;

    void Start()
    {
        rotation = Vector3.zero;
        rotation.z = Random.Range(minRotationSpeed, maxRotationSpeed);
    }

    void Update()
    {
        transform.Rotate(rotation * Time.deltaTime);
    }
}
