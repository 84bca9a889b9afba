using UnityEngine;

public class CameraRotationTwo : MonoBehaviour
{   
    private Transform cameraTransform;
    public GameObject shotSpawn;
    public float smooth;
    
    private int posSpawn;
    public float xAndz;
    public float y;
    public float angle;
    private Vector3 newLocalPosition;
    // Start is called before the first frame update
    void Start()
    {
        cameraTransform = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {  
        cameraTransform.localRotation = Quaternion.Euler(angle, 0, 0);
        cameraTransform.localPosition =new Vector3(0, y, -xAndz);
    } 
}
