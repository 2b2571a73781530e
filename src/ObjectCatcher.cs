/*
 * Freezes the parent rigidbody of any collider entering this trigger.
 */
using UnityEngine;

public class ObjectCatcher : MonoBehaviour 
{
	void OnTriggerEnter(Collider other)
	{
		if(other.transform.parent.rigidbody != null)
		{
			other.transform.parent.rigidbody.isKinematic = true;
		}
	}
}
