using UnityEngine;

public class DestroyByTime : MonoBehaviour
{
    public float lifeTime;

    // Start is called before the first frame update
    void Start()
    {   
        Destroy(gameObject, lifeTime);
    }
}
