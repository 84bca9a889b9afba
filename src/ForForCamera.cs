/*
 * Copies the world position of the ForCamera-tagged object onto this object every frame, with that
 * object found once in Start. Rotation and scale are not copied.
 */
using UnityEngine;

public class ForForCamera : MonoBehaviour
{   
    private Transform forForCameraTransform;
    private Transform forCameraTransform;
    void Start()
    {   
        GameObject forCamera = GameObject.FindWithTag("ForCamera");
        forCameraTransform = forCamera.GetComponent<Transform>();

        forForCameraTransform = GetComponent<Transform>();
    }

    void Update()
    {
        forForCameraTransform.position = forCameraTransform.position;
    }
}
