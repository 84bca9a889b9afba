/*
 * Drives the player blob, with health as its single state. Update turns health into scale, turns
 * growth in scale into score, and uses the band the scale falls in to set move speed and shot
 * cost. Movement commands come from keys or from UI calls to movePlayer. The last command is
 * stored in buttonComandMove and replayed every FixedUpdate. Each shot spends health, and health
 * at or below zero ends the game. The code needs an object tagged "CloseContact", whose scale
 * follows the player.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    private Rigidbody rb;
    private Transform playerTransform;

    public float factorSpeed = 4.0f;
    public float minSpeed = 0.6f;
    public float moveSpeed;

    public GameObject shot;
    public Transform shotSpawn;
    public float fireRate;
    private float nextFire;
    private bool offShoot;

    private AudioSource audioSource;

    private Transform playerScale;
    private float reduceShootingfactor;

    public float factorViweAlter = 20f;

    private Transform cameraTransform;

    /// <summary>
    /// This starts at 0, so the first Update counts the whole current scale as growth and adds it
    /// to the score, on top of the starting value of -1245.
    /// </summary>
    private float oldlocalScalex;
    private float originallocalScalex;
    private float changeMoveSpeed;

    private Transform closeContactTransform;

    public float gainScaleStart = 0.18f;
    public float ContactDistance;
    public float change;

    public float reduceShooting = 0.015f;

    public float dieScale = 0.15f;

    public float differenceHealthToScale = 3f;

    public GameObject cameraTwo;

    public float lowSpeedButton = 0.8f;
    public float mediumSpeedButton = 1.4f;
    public float fastSpeedButton = 2f;

    public int pos;

    private Vector3 movement;

    private float nextMove;
    public float timeNextMove;

    public int score;

    public Canvas canvas;

    public float health;

    public GameObject audioGameOver;

    private string buttonComandMove = "stop";

    public float yRotation;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        audioSource = GetComponent<AudioSource>();
        playerTransform = GetComponent<Transform>();
        originallocalScalex = playerTransform.localScale.x;

        // FindWithTag returns null when nothing carries the tag, and GetComponent then throws. A
        // CloseContact object must therefore exist when Start runs.
        GameObject closeContact = GameObject.FindWithTag("CloseContact");
        closeContactTransform = closeContact.GetComponent<Transform>();

        playerTransform.localScale += new Vector3(gainScaleStart, gainScaleStart, gainScaleStart);

        // The contact zone matches the player's scale, widened by ContactDistance on x and z, with
        // y left unchanged.
        closeContactTransform.localScale = transform.localScale + new Vector3(ContactDistance, 0, ContactDistance);

        change = gainScaleStart * factorViweAlter;

        changeMoveSpeed = moveSpeed - gainScaleStart * factorSpeed;

        // Health is derived from scale. Example: for a base scale of 1, the scale is 1.18 after
        // the gain, and (1.18 - 0.15) * 3 = 3.09.
        health = (playerTransform.localScale.x - dieScale) * differenceHealthToScale;

        pos = 1;

        // "not" matches no command. This call only applies the initial rotation and velocity, plus
        // any key already held.
        movePlayer("not");

        score = -1245;
    }

    void Update()
    {
        // GameOver destroys the object at the end of the frame, so the rest of this Update still
        // runs once.
        if(health <= 0)
        {
            GameOver();
        }

        // This is the reverse of the formula in Start. Health 3.09 gives scale 3.09 / 3 + 0.15 =
        // 1.18, and health 0 shrinks the blob to dieScale.
        playerTransform.localScale = new Vector3(health / differenceHealthToScale + dieScale, health / differenceHealthToScale + dieScale, health / differenceHealthToScale + dieScale);

        // The check uses the unscaled reduceShooting, while an actual shot costs reduceShooting *
        // reduceShootingfactor.
        if (0f >= health - reduceShooting)
        {
            offShoot = true;
        }
        else
        {
            offShoot = false;
        }

        if (transform.localScale.x != oldlocalScalex)
        {
            if (oldlocalScalex < transform.localScale.x)
            {
                float scaleChange = transform.localScale.x - oldlocalScalex;

                change = scaleChange * factorViweAlter;
                closeContactTransform.localScale = transform.localScale + new Vector3(ContactDistance, 0, ContactDistance);

                // Each 0.001 of growth is worth 5 points. Example: growth of 0.02 gives 20 steps,
                // which is 100 points. The int cast truncates, so float error can drop a step.
                float growthSteps = scaleChange / 0.001f;

                score = score + ((int)growthSteps) * 5;                

                oldlocalScalex = transform.localScale.x;
            }
            // Shrinking updates the contact zone and `change` but never lowers the score.
            if (oldlocalScalex > transform.localScale.x)
            {
                float scaleChange = oldlocalScalex - transform.localScale.x;

                change = scaleChange * factorViweAlter;
                closeContactTransform.localScale = transform.localScale + new Vector3(ContactDistance, 0, ContactDistance);
                oldlocalScalex = transform.localScale.x;
            }
        }
        // Speed is moveSpeed divided by (scale * factorSpeed * k + 1), where k steps up by band:
        // 0.9, 1.5, 2.1, 2.7 and then 3.4. The shot-cost factor steps up as 0.8, 2.1, 3.4, 4.7 and
        // then 6.0. Example: at scale 1.0 with factorSpeed 4, the divisor is 11.8 and a shot costs
        // 0.015 * 4.7 = 0.0705 health.
        if(playerTransform.localScale.x < 0.5f)
        {
            changeMoveSpeed = moveSpeed / (playerTransform.localScale.x * factorSpeed * 0.9f + 1);

            reduceShootingfactor = 0.8f;
        }
        if(playerTransform.localScale.x >= 0.5f)
        {
            if(playerTransform.localScale.x < 0.95f)
            {
                if (playerTransform.localScale.x >= 0.74f)
                {
                    changeMoveSpeed = moveSpeed / (playerTransform.localScale.x * factorSpeed * 2.1f + 1);

                    reduceShootingfactor = 3.4f;
                }

                if (playerTransform.localScale.x < 0.74f)
                {
                    changeMoveSpeed = moveSpeed / (playerTransform.localScale.x * factorSpeed * 1.5f + 1);

                    reduceShootingfactor = 2.1f;
                }
            }
        }
        if(playerTransform.localScale.x >= 0.95f)
        {
            if (playerTransform.localScale.x < 1.25f)
            {
                changeMoveSpeed = moveSpeed / (playerTransform.localScale.x * factorSpeed * 2.7f + 1);

                reduceShootingfactor = 4.7f;
            }
        }
        if (playerTransform.localScale.x >= 1.25f)
        {
            changeMoveSpeed = moveSpeed / (playerTransform.localScale.x * factorSpeed * 3.4f + 1);

            reduceShootingfactor = 6.0f;
        }

        // A key released in a frame without a physics step is seen only here, so its turn stops too.
        if (Input.GetKeyUp("r") || Input.GetKeyUp("f") || Input.GetKeyUp("v") || Input.GetKeyUp("o") || Input.GetKeyUp("k") || Input.GetKeyUp("m"))
        {
            buttonComandMove = "stop";
        }
    }

    /// <summary>
    /// Replaying the stored command keeps the blob turning for as long as a UI button last set a
    /// turn command.
    /// </summary>
    void FixedUpdate()
    {
            movePlayer(buttonComandMove);

    }

    /// <summary>
    /// Each matching key or command adds its step to yRotation, so holding several keys adds their
    /// steps together. buttonComandMove ends up as the last match in this order.
    /// </summary>
    public void movePlayer(string direction)
    {
        // "stop" only clears the stored command. Keys that are held still turn the blob below.
        if(direction == "stop")
        {
            buttonComandMove = "stop";
        }

        if(Input.GetKey("r") ||  direction == "left1" )
        {
            yRotation = yRotation - lowSpeedButton;
            buttonComandMove = "left1";
        }
        if(Input.GetKey("f") || direction == "left2")
        {
            yRotation = yRotation - mediumSpeedButton;
            buttonComandMove = "left2";
        }
        if(Input.GetKey("v") || direction == "left3")
        {
            yRotation = yRotation - fastSpeedButton;
            buttonComandMove = "left3";
        }
        if (Input.GetKey("o") || direction == "right1")
        {
            yRotation = yRotation + lowSpeedButton;
            buttonComandMove = "right1";
        }

        if (Input.GetKey("k") ||  direction == "right2")
        {
            yRotation = yRotation + mediumSpeedButton;
            buttonComandMove = "right2";
        }
        if (Input.GetKey("m") || direction == "right3")
        {
            yRotation = yRotation + fastSpeedButton;
            buttonComandMove = "right3";
        }

        if (Input.GetKeyUp("r"))
        {
            buttonComandMove = "stop";
        }
        if (Input.GetKeyUp("f"))
        {
            buttonComandMove = "stop";
        }
        if (Input.GetKeyUp("v"))
        {
            buttonComandMove = "stop";
        }
        if (Input.GetKeyUp("o"))
        {
            buttonComandMove = "stop";
        }
        if (Input.GetKeyUp("k"))
        {
            buttonComandMove = "stop";
        }
        if (Input.GetKeyUp("m"))
        {
            buttonComandMove = "stop";
        }


        transform.rotation = Quaternion.Euler(0.0f, yRotation, 0.0f);

        // Speed never drops below minSpeed, however large the blob grows.
        if(changeMoveSpeed < minSpeed)
        {
            changeMoveSpeed = minSpeed;
        }

        rb.velocity = transform.forward * changeMoveSpeed;

        // "fire1" is honoured only when passed in directly. The replay from FixedUpdate passes
        // buttonComandMove, which is never set to "fire1".
        if (direction == "fire1" && Time.time > nextFire && !offShoot)
        {
            // nextFire enforces at most one shot per fireRate seconds, and the key and the command
            // share this same cooldown.
            nextFire = Time.time + fireRate;

            health = health - reduceShooting * reduceShootingfactor;

            Instantiate(shot, shotSpawn.position, shotSpawn.rotation);
            audioSource.Play();
        }

        if (Input.GetKey("space") && Time.time > nextFire && !offShoot)
        {
            nextFire = Time.time + fireRate;

            health = health - reduceShooting * reduceShootingfactor;

            Instantiate(shot, shotSpawn.position, shotSpawn.rotation);
            audioSource.Play();
        }
    }

    /// <summary>
    /// The game-over sound is spawned as a separate object so it outlives this destroyed player.
    /// The canvas must carry a GameOverUI component.
    /// </summary>
    private void GameOver()
    {
        Instantiate(audioGameOver, transform.position, transform.rotation);

        Destroy(gameObject);

        canvas.GetComponent<GameOverUI>().OnGameOver("End");
    }
}
