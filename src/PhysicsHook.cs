/*
 * While the trigger overlaps a collider tagged HangBar, each frame locks the slider's position and
 * Y/Z rotation, locks mainBot's X/Z position and Y/Z rotation, and turns off gravity on the
 * weightless bodies; leaving the bar undoes all of this.
 */
using UnityEngine;

public class PhysicsHook : MonoBehaviour {

	public Rigidbody slider;
	public Rigidbody[] weightless;
	public Rigidbody mainBot;
	public bool isHooked = false;
	Vector3 position;

	void Update(){
		if(isHooked){
			slider.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
			// mainBot can still move vertically and turn about X while hooked.
			mainBot.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
			foreach (Rigidbody rb in weightless) {
				rb.useGravity = false;
			}
		}else{
			slider.constraints = RigidbodyConstraints.None;
			mainBot.constraints = RigidbodyConstraints.None;
			foreach (Rigidbody rb in weightless) {
				rb.useGravity = true;
			}
		}
	}

	void OnTriggerEnter(Collider c){
		// The isHooked checks let only the first entry and the matching exit change state.
		if(c.CompareTag("HangBar") && !isHooked){
			position = this.transform.position;
			isHooked = true;
		}
	}
	void OnTriggerExit(Collider c){
		if(c.CompareTag("HangBar") && isHooked){
			isHooked = false;
		}
	}
}
