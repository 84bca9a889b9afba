/*
 * Slides this object toward a raised or a lowered position for a fixed time window. OpenMap and
 * CloseMap set the direction and the deadline, and Update moves the object each frame until that
 * deadline passes.
 */
using UnityEngine;

public class ChangeCity : MonoBehaviour
{   
    private bool upMap;
    private bool downMap;
    private float timeDown;
    private float timeUp;
    public float smooth = 0.75f;

    public GameObject thisMap;
    // Start is called before the first frame update
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
        if (upMap)
        {   
            Vector3 upPosition = new Vector3(0f, 61.5f, 0f);
            // With deltaTime * smooth as the factor, each frame covers part of the remaining
            // distance, so the object eases toward the target; the deadline ends the move, not
            // arrival at the target.
            transform.position = Vector3.Slerp(transform.position, upPosition, Time.deltaTime * smooth);
            if (timeUp <= Time.time)
            {
                upMap = false;
            }
        }

        if (downMap)
        { 
            Vector3 downPosition = new Vector3(0f, 50f, 0f);
            transform.position = Vector3.Slerp(transform.position, downPosition, Time.deltaTime * smooth);
            if (timeDown <= Time.time)
            {
                downMap = false;
                // Only the closing move deactivates thisMap, and only after its deadline.
                thisMap.SetActive(false);
            }
        }
    }

    public void CloseMap()
    {
        upMap = false;
        // The window scales with smooth: with the default 0.75 the move lasts 0.75 * 2.7 = 2.025
        // seconds.
        timeDown = Time.time + (smooth * 2.7f);
        downMap = true;
    }

    public void OpenMap()
    {
        upMap = true;
        downMap = false;
        timeUp = Time.time + (smooth * 2.7f);
    }
}
