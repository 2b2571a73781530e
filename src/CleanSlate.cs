/*
 * Reports clean after the latest Grabbable trigger event was an exit and not clean after an entry;
 * it starts not clean.
 */
using UnityEngine;

public class CleanSlate : MonoBehaviour
{
	private bool clean;
	// Use this for initialization
	private void Awake ()
	{
		clean = false;
	}
	
	private void OnTriggerEnter (Collider c)
	{
		if (clean && c.CompareTag("Grabbable"))
		{
			clean = false;
		}
	}
	
	private void OnTriggerExit (Collider c)
	{
		if (!clean && c.CompareTag("Grabbable"))
		{
			clean = true;
		}
	}

	public bool isClean ()
	{
		return clean;
	}
}
