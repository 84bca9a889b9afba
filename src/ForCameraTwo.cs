/*
 * Follows the Player every frame. It scales this object between minimum and maximum by the
 * player's x scale and yaws it to the player's yRotation, plus a full spin started by the B key.
 */
using UnityEngine;

public class ForCameraTwo : MonoBehaviour
{   
    public float minimum = 1f;
    public float maximum = 5f;

    private float yRotation;

    private bool neoEffectOn;
    public float speedCameraNeo = 1f;
    private float neoRotation;

    // Use this for initialization
    void Start()
    {
        yRotation = GameObject.FindWithTag("Player").GetComponent<PlayerController>().yRotation;
    }

    // Update is called once per frame
    void Update()
    {   
        GameObject player = GameObject.FindWithTag("Player");
        float playerScale = player.GetComponent<Transform>().localScale.x;

        // Lerp clamps its factor to 0..1, so with the defaults a player scale of 0.5 gives 3, and
        // any scale of 1 or more gives 5.
        float scaleCamera = Mathf.Lerp(minimum, maximum, playerScale);
        transform.localScale = new Vector3(scaleCamera, scaleCamera, scaleCamera);
        
        yRotation = player.GetComponent<PlayerController>().yRotation;
        transform.rotation = Quaternion.Euler(0, yRotation + neoRotation, 0);

        if (Input.GetKeyDown("b"))
        {
            neoEffectOn = true;
        }
        if (neoEffectOn)
        {   
            // The spin advances per frame, not per second. It ends and resets once it reaches 360
            // degrees.
            neoRotation += speedCameraNeo;

            if (neoRotation >= 360f)
            {   
                neoRotation = 0f;
                neoEffectOn = false;
            }
        }
    }
}
