/*
 * Scores rings entering this trigger onto a post one at a time. Each accepted ring gets a post
 * height, is made kinematic, reparented and eased into place by a coroutine. Rings arriving during
 * a move wait in a first-in, first-out queue.
 */
using UnityEngine;
using System.Collections;

public class RingChannel : MonoBehaviour 
{

	public Post post;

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

		// The isScored flag keeps a ring from being counted twice if it enters again.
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
			float yPos = post.GetDestination(ring.GetComponent<Ring>().color);
			if(yPos < 0)
            {
                return;
            }

			ring.rigidbody.isKinematic = true;
			ring.rotation = new Quaternion();
			// After reparenting, the destination is interpreted in the parent's local space.
			ring.parent = transform.parent;
			ring.tag = null;
			StartCoroutine(MoveToGoal(new Vector3(0, yPos, 0), ring));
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
		 	ring.rotation = Quaternion.Euler(0, 0, 0);
			// Each frame closes a fixed fraction of the gap, so the loop ends only within the
			// squared tolerance of 0.00001, about 3 mm.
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
