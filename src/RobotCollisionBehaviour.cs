using UnityEngine;

/// <summary>
/// Counts the robot's colliders touching this object; a collider is the robot's when its root holds
/// RobotControl.
/// </summary>
public class RobotCollisionBehaviour : MonoBehaviour
{
	private int robotContacts;

	protected bool CollisionEnterIsRobot(Collider c)
	{
		bool isRobot = c.transform.root.GetComponent<RobotControl>() != null;
		if (isRobot)
			robotContacts++;
		return isRobot;
	}

	protected bool CollisionExitIsRobot(Collider c)
	{
		bool isRobot = c.transform.root.GetComponent<RobotControl>() != null;
		if (isRobot)
			robotContacts--;
		return isRobot;
	}

	protected bool HasRobotCollision()
	{
		return robotContacts > 0;
	}
}
