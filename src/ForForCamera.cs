using UnityEngine;

public class ForForCamera : MonoBehaviour
{   
    private Transform forForCameraTransform;
    private Transform playerTransformWorld;
    void Start()
    {   
        GameObject player = GameObject.FindWithTag("ForCamera");
        playerTransformWorld = player.GetComponent<Transform>();

        forForCameraTransform = GetComponent<Transform>();
    }

    void Update()
    {
        float x = playerTransformWorld.position.x;
        float y = playerTransformWorld.position.y;
        float z = playerTransformWorld.position.z;

        forForCameraTransform.position = new Vector3(x, playerTransformWorld.position.y, z);
    }
}
