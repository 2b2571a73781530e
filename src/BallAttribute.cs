/*
 * Holds a ball's color and refreshes robotColliding every frame from the robot-contact tracking
 * that its collision callbacks feed into the base class.
 */
using UnityEngine;

public class BallAttribute : RobotCollisionBehaviour
{
	public enum Ball
	{
		orange,
		blue
	};

	public Ball color;

	[HideInInspector]
	public bool robotColliding;
	[HideInInspector]
	public bool scoredInGoal;

	void Update()
	{
		robotColliding = HasRobotCollision();
	}

	void OnCollisionEnter(Collision collisionInfo)
	{
		CollisionEnterIsRobot(collisionInfo.collider);
	}

	void OnCollisionExit(Collision collisionInfo)
	{
		CollisionExitIsRobot(collisionInfo.collider);
	}
}
