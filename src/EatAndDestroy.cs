/*
 * Food pickup that spins every frame. When the Player enters its trigger, it spawns an eat sound
 * object, adds gainHealth to PlayerController.health, and destroys itself.
 */
using UnityEngine;


public class EatAndDestroy : MonoBehaviour
{
    public GameObject audioGameObjectEatFood;
    public float gainHealth = 0.02f;

    void OnTriggerEnter(Collider other) 
    {
        if (other.tag == "Player")
        {   
            Instantiate(audioGameObjectEatFood, transform.position, transform.rotation);

            GameObject player = GameObject.FindWithTag("Player");
            var playerController = player.GetComponent<PlayerController>();
            playerController.health += gainHealth;

            Destroy(gameObject);
        }
    }

    void Update()
    {
        // Rotation is scaled by deltaTime, so these are degrees per second on each axis.
        transform.Rotate(new Vector3(14, 44, 14) * Time.deltaTime);
    }

}
