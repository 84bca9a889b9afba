using UnityEngine;

public class CameraController : MonoBehaviour
{   
    private Rigidbody rb;
    private Transform forCameraTransform;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    void Update() 
    {   
        forCameraTransform = GetComponent<Transform>();
        forCameraTransform.localScale = new Vector3(0f, 0f, 0f);
    }
}
