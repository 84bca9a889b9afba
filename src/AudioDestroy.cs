using UnityEngine;

public class AudioDestroy : MonoBehaviour
{   
    private AudioSource audioDestroy;
    public float timeDestroy;

    // Start is called before the first frame update
    void Start()
    {   
        Destroy(gameObject, timeDestroy);
        
        audioDestroy = GetComponent<AudioSource>();
        audioDestroy.Play();
    }

}
