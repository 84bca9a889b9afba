/*
 * Sets the Rigidbody's velocity once at start, along the object's forward axis at `speed`, and
 * applies nothing after that.
 */
using UnityEngine;

public class Mover : MonoBehaviour
{
    private Rigidbody rb;
    public float speed;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        rb.velocity = transform.forward * speed;
    }

}
