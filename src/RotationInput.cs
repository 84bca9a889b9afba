/*
 * Every physics step, finds the object tagged "Player" and copies its `pos`. It then sets its own
 * yaw: 1 gives 0°, 2 gives 90°, 3 gives 180° and 4 gives 270°. Any other value leaves the rotation
 * unchanged.
 */
using UnityEngine;

public class RotationInput : MonoBehaviour
{
    public int pos;

    void FixedUpdate()
    {
        // The player is looked up by tag on every step rather than cached.
        GameObject player = GameObject.FindWithTag("Player");
        pos = player.GetComponent<PlayerController>().pos;

        if (pos == 1)
        {
            transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        }
        if (pos == 3)
        {
            transform.rotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
        }
        if (pos == 2)
        {
            transform.rotation = Quaternion.Euler(0.0f, 90.0f, 0.0f);
        }
        if (pos == 4)
        {
            transform.rotation = Quaternion.Euler(0.0f, 270.0f, 0.0f);
        }
    }
}
