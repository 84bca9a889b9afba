using UnityEngine;

public class CreateEnemy : MonoBehaviour
{
    public float timeCreate;
    private bool createYes = true;
    public GameObject enemy;

    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, timeCreate + 3.0f);
        timeCreate = timeCreate + Time.time;
    }

    // Update is called once per frame
    void Update()
    {   
        if (timeCreate <= Time.time)
        {
            if (createYes)
            {   
                Instantiate(enemy, transform.position, transform.rotation);
                createYes = false;
            }
        }   
    }
}
