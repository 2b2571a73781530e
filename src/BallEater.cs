/*
 * Destroys any object whose collider enters this object's trigger volume.
 */
using UnityEngine;

public class BallEater : MonoBehaviour {
	void OnTriggerEnter(Collider c)  {
		Destroy (c.gameObject);
	}
}
