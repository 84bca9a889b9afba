/*
 * Gives an enemy its sound hooks and settles direct contact with the player by comparing x scales.
 * A smaller enemy is consumed and costs the player health. An equal or larger enemy shrinks by the
 * player's scale and sets the player's health to zero. AudioDestroy spawns a separate sound
 * object, so the sound can outlive the enemy.
 */
using UnityEngine;

public class DamageAndDestroy : MonoBehaviour
{    
    private Transform playerTransform;
    private Transform enemyTransform;
    public int factorAmountFood = 9;
    private AudioSource audioDamage;
    public GameObject audioGameObjectDestroy;
    public GameObject audioGameObjectDamageMe;

    void Start()
    {   
        audioDamage = GetComponent<AudioSource>();
    }
    public void AudioDestroy()
    {
        Instantiate(audioGameObjectDestroy, transform.position, transform.rotation);
    }
    public void AudioDamage()
    {    
        audioDamage.Play();
    }

    void OnTriggerEnter(Collider other)
    {        
        if (other.tag == "Player")
        {   
            enemyTransform = GetComponent<Transform>();
            
            GameObject player = GameObject.FindWithTag("Player");
            playerTransform = player.GetComponent<Transform>();

            

            if(playerTransform.localScale.x > enemyTransform.localScale.x)
            {   
                var playerController = player.GetComponent<PlayerController>();
                // The health cost grows with enemy size above 0.15; for example, a 0.45 enemy
                // costs (0.45 - 0.15) / 1.5 = 0.2.
                playerController.health -= (enemyTransform.localScale.x - 0.15f)/1.5f;

                Instantiate(audioGameObjectDamageMe, transform.position, transform.rotation);
                
                Destroy(gameObject);
            }
            if(playerTransform.localScale.x <= enemyTransform.localScale.x)
            {   
                enemyTransform.localScale -= playerTransform.localScale;
                
                var playerController = player.GetComponent<PlayerController>();
                playerController.health = 0;
            }
            // After shrinking, an enemy at or below 0.15 is also destroyed.
            if(enemyTransform.localScale.x <= 0.15f)
            {   
                Destroy(gameObject);
            }
        }
    }
}
