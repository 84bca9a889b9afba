/*
 * Spins the object about its Y axis at 24 degrees per second.
 */
using UnityEngine;

public class GhostRotate : MonoBehaviour {
	
	  void Update () {
        transform.Rotate(new Vector3(0, 40, 0) * Time.deltaTime* 0.6f);
    }
}
