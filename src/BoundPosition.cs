/*
 * Keeps an unheld object near the field each physics step: past the x or z limit it is moved back
 * inside at height 0.5 and stopped, and below -maxY it is lifted to 0.5.
 */
using UnityEngine;

public class BoundPosition : MonoBehaviour
{
	public float maxX = 0.65f;
	public float maxY = 1.0f;
	public float maxZ = 1.25f;

	// Update is called once per frame
	void FixedUpdate ()
	{
		//Objects that are held shouldn't be bound
		HeldObject obj = GetComponent<HeldObject>();
		if (obj && obj.owner)
		{
			return;
		}

		Vector3 pos = transform.position;

		if (pos.x > maxX)
		{
			pos.x = 0.5f;
			pos.y = .5f;
			pos.z -= 0.2f;
			transform.position = pos;
			rigidbody.velocity = Vector3.zero;
		}
		else if (pos.x < -maxX)
		{
			pos.x = -0.5f;
			pos.y = .5f;
			pos.z -= 0.1f;
			transform.position = pos;
			rigidbody.velocity = Vector3.zero;
		}

		// The z check reads the pos already changed by the x check; e.g. x 0.7, z 1.5 becomes x
		// 0.5, z 1.3, then x 0.2, z 0.8.
		if (pos.z > maxZ)
		{
			pos.z = 0.8f;
			pos.y = .5f;
			pos.x -= 0.3f;
			transform.position = pos;
			rigidbody.velocity = Vector3.zero;
		}
		else if (pos.z < -maxZ)
		{
			pos.z = -0.8f;
			pos.y = .5f;
			pos.x -= 0.3f;
			transform.position = pos;
			rigidbody.velocity = Vector3.zero;
		}

		if (pos.y < -maxY)
		{
			pos.y = .5f;
			transform.position = pos;
			rigidbody.velocity = Vector3.zero;
		}
	}
}
