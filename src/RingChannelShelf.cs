/*
 * Scores rings entering this trigger onto a shelf one at a time. Each ring slides along local z to
 * the slot the shelf returns, at this trigger's height and turned 90 degrees about z. Rings
 * arriving during a move wait in a first-in, first-out queue.
 */
using UnityEngine;
using System.Collections;

public class RingChannelShelf : MonoBehaviour 
{
	public Post shelf;

	private bool isScoring;
	public float lerpSpeed = 1.0f;

	private Queue ringQueue = new Queue();

	void OnTriggerEnter(Collider c)
	{
		Transform ring = c.transform.parent;
		
		if(!ring.CompareTag("Grabbable"))
		{
			return;
		}
		
		if(ring.GetComponent<HeldObject>() == null)
		{
			return;
		}
		
		if(ring.GetComponent<Ring>().isScored)
		{
			return;
		}
		
		ring.GetComponent<Ring>().isScored = true;
		ring.GetComponent<HeldObject>().owner = null; 
		Score(ring);
	}

	void Score(Transform ring)
	{
		if(!isScoring)
		{
			isScoring = true;
			float xPos = shelf.GetDestination(ring.GetComponent<Ring>().color);
			if(xPos < 0)
            {
                return;
            }
            
			ring.parent = transform.parent;
			ring.rigidbody.isKinematic = true;
			ring.tag = null;
			// The shelf's slot value is used as the z offset, and y comes from this trigger's own
			// local height.
			StartCoroutine(MoveToGoal(new Vector3(0, transform.localPosition.y, xPos), ring));
		}
		else
		{
			ringQueue.Enqueue(ring);
		}
	}

	void QueueNextScore()
	{
		Transform ring = (Transform)ringQueue.Dequeue();
		// isScoring is cleared first so the dequeued ring takes the move branch instead of being
		// queued again.
		isScoring = false;
		Score(ring);
	}

	bool V3Equal(Vector3 a, Vector3 b)
	{
		return Vector3.SqrMagnitude(a - b) < .00001f;
	}
			 
	IEnumerator MoveToGoal(Vector3 destination, Transform ring)
	{
		while(!V3Equal(destination, ring.localPosition))
		{
			ring.rotation = Quaternion.Euler(0, 0, 90);
			// Each frame closes a fixed fraction of the gap, so the loop ends only within the
			// squared tolerance of 0.00001.
			ring.localPosition = Vector3.Lerp(ring.localPosition, destination, Time.deltaTime * lerpSpeed);
			yield return null;
		}

		if(ringQueue.Count > 0)
		{
			QueueNextScore();
		}
		else
		{
			isScoring = false;
		}
	}
}
