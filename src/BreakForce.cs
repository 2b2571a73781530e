/*
 * Destroys its own object once the linked ball gets an owner.
 */
using UnityEngine;

public class BreakForce : MonoBehaviour
{
	public Transform ball;

	void FixedUpdate()
	{
		if (ball.GetComponent<HeldObject>().owner != null)
		{
			Destroy(gameObject);
		}

	}
}
