/*
 * Sets hasExit once the assigned collider leaves this trigger, and nothing here clears it again.
 */
using UnityEngine;

public class ExitTrigger : MonoBehaviour {

    public bool hasExit = false;
    public Collider exitC;


    void OnTriggerExit (Collider other){
		if (exitC == other) {
            hasExit = true;
		}
	}
}
