/*
 * Keeps one persistent object across scene loads. Whenever a Player-tagged object appears, it
 * hides one of the player's model children based on numberPlayer: 2 hides Shark and 3 hides
 * Walrus. playerOn makes this run once for each appearance and re-arms it while no player is
 * found.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class DontDestroy : MonoBehaviour
{   
    public Canvas canvas;
    public int numberPlayer;
    public GameObject wolf;
    public GameObject walrus;
    public GameObject shark;
    public bool original;
    public bool playerOn = true;
    public bool moscowOpen;
    public bool adsShow;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // A new copy destroys itself if another instance already has original set. Destroy takes
        // effect at the end of the frame, so the rest of Awake still runs on that copy.
        foreach (var other in FindObjectsOfType<DontDestroy>())
        {
            if (other != this && other.original)
            {
                Destroy(gameObject);
            }
        }
        original = true;
    }
    void Update()
    {
        GameObject playerBody = GameObject.FindWithTag("Player");

        if (playerBody)
        {
            if (playerOn)
            {   
                original = true;
                // Requires these exact hierarchy paths under the Player object; the objects are
                // looked up again each time a player appears.
                walrus = GameObject.Find("/Player/Shot Spawn/Walrus");
                shark = GameObject.Find("/Player/Shot Spawn/Shark");
                playerOn = false;
                
                if (numberPlayer == 2)
                {
                    shark.SetActive(false);
                }

                if (numberPlayer == 3)
                {
                    walrus.SetActive(false);
                }
            }
        }
        else
        {
            playerOn = true;
        }
 
    }
}
