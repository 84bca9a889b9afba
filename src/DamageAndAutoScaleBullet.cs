/*
 * Handles a projectile that belongs to either the player or an enemy. A player shot copies the
 * player's scale and stays hidden briefly. When it hits an Enemy, the enemy's scale is subtracted
 * from the bullet, food is spawned in proportion to the smaller of the two, and the sign of what
 * is left decides which object is destroyed. An enemy shot is sized from its damage, lowers
 * PlayerController.health when it hits the Player, and is removed when it hits an Obstacle. Both
 * kinds widen their light's range by their scale.
 */
using UnityEngine;

public class DamageAndAutoScaleBullet : MonoBehaviour
{   
    public float timeUnvisibleBullet = 0.3f;
    public bool enemyBullet;
    public float enemyBulletDamage;

    private Transform bulletTransform;
    private Transform playerTransform;
    private Transform enemyTransform;
    private Transform oldBulletTransform;

    private int newFood;
    private int enemyScaleX;
    private int bulletScaleX;
    public GameObject newFoodPrefab;
    private Transform newFoodPrefabRotation;
    private int factorAmountFoodEnemy;

    private Renderer rend;

    private Light lt;
    public float lightFactor;

    public GameObject AudioDamageMeGameObject;

    void Start()
    {     
        bulletTransform = GetComponent<Transform>(); 

        if (!enemyBullet)
        {
            GameObject player = GameObject.FindWithTag("Player");
            playerTransform = player.GetComponent<Transform>(); 
            bulletTransform.localScale = playerTransform.localScale;

            rend = GetComponent<Renderer> ();
            rend.enabled = false;

            // Turns timeUnvisibleBullet into an absolute time, which Update compares with
            // Time.time. For example, a shot fired at 10.0 with the default 0.3 becomes visible at
            // 10.3.
            timeUnvisibleBullet = timeUnvisibleBullet + Time.time;
        }

        if (enemyBullet)
        {
            // The scale is four times the damage on each axis; for example, enemyBulletDamage 0.1
            // gives 0.4.
            bulletTransform.localScale = new Vector3(enemyBulletDamage* 4, enemyBulletDamage* 4, enemyBulletDamage* 4);
        }

        
        newFoodPrefabRotation = newFoodPrefab.GetComponent<Transform>();
        
        // Requires a Light on this object or one of its children. Its range grows by scale.x *
        // lightFactor.
        lt = GetComponentInChildren<Light>();
        lt.range += bulletTransform.localScale.x * lightFactor;
    }

    void Update()
    {   
        if (!enemyBullet)
        {
            if (timeUnvisibleBullet <= Time.time)
            {
                rend.enabled = true;
            }
        }
    }
    void OnTriggerEnter(Collider other)
    {        
        
        if (other.tag == "Enemy")
        {   
            if (!enemyBullet)
            {
                GameObject enemy = other.gameObject;
                factorAmountFoodEnemy = enemy.GetComponent<DamageAndDestroy>().factorAmountFood;

                enemyTransform = enemy.GetComponent<Transform>();
 
                // Both scales are taken as truncated hundredths before the subtraction below, so
                // the food count uses the sizes from before the hit.
                enemyScaleX = (int)(enemyTransform.localScale.x * 100);
                bulletScaleX = (int)(bulletTransform.localScale.x * 100);
                bulletTransform = GetComponent<Transform>(); 
                bulletTransform.localScale -= enemyTransform.localScale;
               
                if (bulletScaleX >= enemyScaleX)
                {
                    newFood = enemyScaleX;
                }

                if (bulletScaleX < enemyScaleX)
                {
                    newFood = bulletScaleX;
                }

                // Example: a bullet of 0.5 against an enemy of 0.3 gives 50 and 30, so newFood is
                // 30 and then 120. With factorAmountFood 9, i runs 1, 10, ..., 118, which spawns
                // 14 food objects. A value of 1 or 0 spawns nothing.
                if (newFood != 1)
                {
                    newFood = newFood * 4;
                    for(int i = 1; i <= newFood ; i += factorAmountFoodEnemy)
                    {   

                        Instantiate(newFoodPrefab, transform.position, newFoodPrefabRotation.rotation);    
                    }
                }

                // What remains of the bullet's x scale decides the outcome: positive destroys only
                // the enemy, zero destroys both, and negative destroys the bullet and shrinks the
                // enemy.
                if (bulletTransform.localScale.x > 0)
                {   
                    enemy.GetComponent<DamageAndDestroy>().AudioDestroy();
                    Destroy(other.gameObject);
                }

                if (bulletTransform.localScale.x == 0)
                {   
                    enemy.GetComponent<DamageAndDestroy>().AudioDestroy();
                    Destroy(gameObject);
                    Destroy(other.gameObject);
                }

                if (bulletTransform.localScale.x < 0)
                {   
                    enemy.GetComponent<DamageAndDestroy>().AudioDamage();
                    Destroy(gameObject);
                    // The net effect is that the enemy loses the bullet's original scale. For
                    // example, an enemy of 0.5 hit by a bullet of 0.3 leaves the bullet at -0.2,
                    // and the enemy becomes 0.5 - (-0.2 + 0.5) = 0.2.
                    enemyTransform.localScale -= bulletTransform.localScale + enemyTransform.localScale; 
                }
            }
        }
        
        if (other.tag == "Player")
        {
            if (enemyBullet)
            {   
                // Spawns the hit sound as a separate object, so the sound outlives this bullet,
                // which is destroyed below.
                Instantiate(AudioDamageMeGameObject, transform.position, newFoodPrefabRotation.rotation);

                
                GameObject player = other.gameObject;
                var playerController = player.GetComponent<PlayerController>();
                playerController.health -= enemyBulletDamage;

                Destroy(gameObject);
            }
        }

        if (other.tag == "Obstacle")
        {
            if (enemyBullet)
            {   
                Destroy(gameObject);
            }
        }
    }
}
