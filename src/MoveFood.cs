/*
 * Launches a food piece with a random horizontal velocity and pushes it back against that velocity
 * every frame so it slows down. After `time` seconds it replaces itself with a copy of foodPrefab
 * at the same position, using the prefab's own rotation.
 */
using UnityEngine;

public class MoveFood : MonoBehaviour
{

    private float speedX;
    private float speedZ;
    private Rigidbody rb;
    public GameObject foodPrefab;
    private Transform foodRotation;
    private float timeDie;
    public float randomRange = 5;
    public float time = 0.91f;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        // Each horizontal component is drawn from the range -randomRange..randomRange. The
        // vertical component is always 0.
        speedX = Random.Range(-randomRange, randomRange);
        speedZ = Random.Range(-randomRange, randomRange);
        rb.velocity = new Vector3(speedX, 0, speedZ);
        foodRotation = foodPrefab.GetComponent<Transform>();

        // The absolute time at which the piece is swapped for a new food object and destroyed.
        timeDie = Time.time + time;
    }

    void Update()
    {
        // The force is the opposite of the starting velocity. It is scaled by the frame's share of
        // a physics step, so the braking is the same at any frame rate.
        rb.AddForce(new Vector3(-speedX, 0, -speedZ) * Time.deltaTime / Time.fixedDeltaTime);

        if(Time.time > timeDie)
        {
            Instantiate(foodPrefab, this.transform.position, foodRotation.rotation);
            Destroy(this.gameObject);
        }
    }
}
