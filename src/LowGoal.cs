using UnityEngine;

/// <summary>
/// Each Grabbable inside scores 1 point unless it is already counted by the high goal.
/// </summary>
public class LowGoal : MonoBehaviour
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
			if (c.GetComponent<BallValue>().home != BallValue.GoalHome.high)		//Return if it's a high goal
			{
				c.GetComponent<BallValue>().home = BallValue.GoalHome.low;
				score++;
			}
			else
			{
				return;
			}
		}
	}
	
	private void OnTriggerExit (Collider c)
	{
		if (c.CompareTag("Grabbable"))
		{
			// Only balls this goal counted subtract on exit, so high-goal balls passing through
			// leave the score unchanged.
			if (c.GetComponent<BallValue>().home == BallValue.GoalHome.low)		//Return if it's not a low goal
			{
				c.GetComponent<BallValue>().home = BallValue.GoalHome.none;
				score--;
			}
			else
			{
				return;
			}
		}
	}
	
	public int getScore ()
	{
		return score;
	}
}
