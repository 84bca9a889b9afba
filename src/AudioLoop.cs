/*
 * Plays this object's AudioSource at start and stops it if the boundary object becomes inactive
 * or, outside the menu, the player object is gone.
 */
using UnityEngine;

public class AudioLoop : MonoBehaviour
{
    private AudioSource audio;
    
    public GameObject player;
    public GameObject boundary;

    public bool menu;

    void Start()
    {      
        audio = GetComponent<AudioSource>();
        
        if (!menu)
        {
            // Outside the menu, playback starts through the Play overload that takes a delay
            // argument.
            audio.Play(516058);
        }
        else
        {
            audio.Play();
        }
    }

    void Update()
    {   
        if (!menu)
        {
            if (!player)
            {
                audio.Stop();
            }
        }
       if (!boundary.activeSelf)
        { 
            audio.Stop();
        }
    }
}
