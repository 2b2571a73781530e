/*
 * Scores 3 points while each Grabbable is inside its trigger, and marks the ball's BallValue home
 * as high so LowGoal skips it.
 */
using UnityEngine;

public class HighGoal : MonoBehaviour
{
	private int score;
	// Use this for initialization
	private void Awake ()
	{
		score = 0;
	}
	
	private void OnTriggerEnter (Collider c)
	{
		if (c.CompareTag("Grabbable"))	//any time a ball goes through
		{
			c.GetComponent<BallValue>().home = BallValue.GoalHome.high;
			score += 3;
		}
	}
	
	private void OnTriggerExit (Collider c)
	{
		if (c.CompareTag("Grabbable"))
		{
			c.GetComponent<BallValue>().home = BallValue.GoalHome.none;
			score -= 3;
		}
	}
	
	public int getScore ()
	{
		return score;
	}
}
