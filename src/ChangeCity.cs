using UnityEngine;

public class ChangeCity : MonoBehaviour
{   
    private bool upMap;
    private bool downMap;
    private float timeDown;
    private float time;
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
            Vector3 start = new Vector3(0f, 61.5f, 0f);
            transform.position = Vector3.Slerp(transform.position, start, Time.deltaTime * smooth);
            if (time <= Time.time)
            {
                upMap = false;
            }
        }

        if (downMap)
        { 
            Vector3 start = new Vector3(0f, 50f, 0f);
            transform.position = Vector3.Slerp(transform.position, start, Time.deltaTime * smooth);
            if (timeDown <= Time.time)
            {
                downMap = false;
                thisMap.SetActive(false);
            }
        }
    }

    public void CloseMap()
    {
        upMap = false;
        timeDown = Time.time + (smooth * 2.7f);
        downMap = true;
    }

    public void OpenMap()
    {
        upMap = true;
        downMap = false;
        time = Time.time + (smooth * 2.7f);
    }
}
