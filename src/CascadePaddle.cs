using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A paddle that flips to 90 degrees once, on its first impact faster than 0.3.
/// </summary>
public class CascadePaddle : MonoBehaviour {
    public bool hasFlipped = false;

	Vector3 targetFlip = new Vector3(90f,0,0);

	public float speed = 1;
	
	void OnCollisionEnter(Collision collision) //when something collides with the paddle, the paddle will flip and stay there
    {
		if (collision.relativeVelocity.magnitude > 0.3f && !hasFlipped) {
			hasFlipped = true;
			StartCoroutine(FlipPaddle());
		}
    }

	IEnumerator FlipPaddle() {
		// Steps toward the target each frame. It stops once the squared distance is under 0.00001,
		// which is about 0.003 degrees.
		while (!V3Equal(transform.rotation.eulerAngles , targetFlip)) { //move the paddle to the target rotation overtime
				transform.localEulerAngles = Vector3.RotateTowards (transform.localRotation.eulerAngles,targetFlip,speed,speed);
				yield return null;
			}
	}

	bool V3Equal(Vector3 a, Vector3 b){
             return Vector3.SqrMagnitude(a - b) < 0.00001f;
     }
}
