/*
 * Takes its own starting height as the table edge and fails the challenge whenever the current
 * robot drops below it.
 */
using UnityEngine;

public class CheckEdge : MonoBehaviour {
	ChallengeManager challengemanager;
	float edge;
	
	void Awake () {
		edge = transform.position.y;
		challengemanager = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));
	}
	
	void FixedUpdate () {
		if (challengemanager.currentRobot.transform.position.y < edge)
		{
			challengemanager.FailedChallenge("You have fallen off the table");
		}
	}
}
