/*
 * Drives an enemy that chases the Player through a NavMeshAgent, slows down as it grows, fires
 * bullets in bursts, and destroys itself once its x scale drops to dieScale. The UpdatePath
 * coroutine refreshes the destination every 0.25 seconds while the target exists. Update handles
 * scale, speed and shooting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(NavMeshAgent))] 
public class Enemy : MonoBehaviour
{   
    private NavMeshAgent pathfinder;
    private Transform target;
    private Transform enemy;
    
    public float dieScale = 0.15f;
    public float moveSpeed = 5f;

    private float oldScaleX;
    public float factorSpeed = 4f;

    private float originalSpeed;

    public bool bulletEnemyCheck;

    public float scaleBulletEnemy;

    public float timeShot;
    private float timeShotEnemy;
    public int shotAmount;
    private int shotNumber;

    public GameObject bulletEnemy;
    public float randomScaleFactor = 0.5f;

    private float timeFrequency;
    private bool checkBulletScale = true;

    public bool scaleOn = true;
    public float timeEveryShot = 0.15f;

    public float heightBullet = 6.2f;

    void Start()
    {
        timeShotEnemy = Time.time;
        shotNumber = 0;

        pathfinder = GetComponent<NavMeshAgent>();
        target = GameObject.FindGameObjectWithTag("Player").transform;
        originalSpeed = pathfinder.speed;

        enemy = GetComponent<Transform>();
        StartCoroutine(UpdatePath());
 
        if (scaleOn)
        {   
            float randomScale = Random.value * randomScaleFactor;
            // Adds the same random amount, from 0 up to randomScaleFactor, to each axis.
            enemy.localScale += new Vector3(randomScale, randomScale, randomScale);
        }
    }

    void Update()
    {   
        // On the first Update, a bullet-type enemy replaces the scale set in Start with
        // scaleBulletEnemy. It adds random growth only if scaleOn is still set, and then clears
        // scaleOn.
        if (checkBulletScale && bulletEnemyCheck)
        {   
            enemy.localScale = new Vector3(scaleBulletEnemy, scaleBulletEnemy, scaleBulletEnemy);
            if (scaleOn)
            {
                float randomScale = Random.value * randomScaleFactor;
                enemy.localScale += new Vector3(randomScale, randomScale, randomScale);
                scaleOn = false;
            }

            checkBulletScale = false;
            print("checkBulletScaleOK");
        }

        if (transform.localScale.x != oldScaleX)
        {   
            // Speed is recomputed only when the x scale changes. With moveSpeed 5 and factorSpeed
            // 4, a scale of 1 gives 5 / 5 = 1 times the original speed, and a scale of 0.5 gives 5
            // / 3 ≈ 1.67 times.
            float factorMoveSpeed = moveSpeed/(transform.localScale.x * factorSpeed + 1);
            pathfinder.speed = originalSpeed * factorMoveSpeed;
            oldScaleX = transform.localScale.x;
        }

        // Once timeShotEnemy is reached, one shot fires every timeEveryShot seconds until
        // shotAmount shots are done. The next burst then starts timeShot after the previous
        // burst's start. A timeShot of 0 turns shooting off.
        if (timeShotEnemy <= Time.time)
        {
            if (timeShot != 0)
            {
                if (timeFrequency <= Time.time)
                {   
                    timeFrequency = Time.time + timeEveryShot;
                    ShotEnemy();
                    shotNumber += 1;
                }
                if (shotNumber == shotAmount)
                {
                    timeShotEnemy = timeShotEnemy + timeShot;
                    shotNumber = 0;
                }
            }
        }  
        if (enemy.localScale.x <= dieScale)
        {   
            GetComponent<DamageAndDestroy>().AudioDestroy();
            Destroy(gameObject);
        }
    } 

    public void ShotEnemy()
    {   
        // The bullet spawns at the enemy's x and z but at the fixed height heightBullet.
        var positionShot = new Vector3(transform.position.x, heightBullet, transform.position.z);
        Instantiate(bulletEnemy, positionShot, transform.rotation);  
    }

    IEnumerator UpdatePath()
    {   
        float refreshRate = 0.25f;
        
        // Stops refreshing once the player's object is destroyed, because Unity's null check
        // treats destroyed objects as null.
        while (target != null)
        {   
            pathfinder.SetDestination(target.position);
            yield return new WaitForSeconds(refreshRate);
        }
    }

}
