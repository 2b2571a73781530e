using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the robot's colliders touching this object; a collider is the robot's when its root holds
/// RobotControl. A destroyed robot sends no exit, so its colliders are left out when asked.
/// </summary>
public class RobotCollisionBehaviour : MonoBehaviour
{
	private readonly List<Collider> robotContacts = new List<Collider>();

	protected bool CollisionEnterIsRobot(Collider c)
	{
		bool isRobot = c.transform.root.GetComponent<RobotControl>() != null;
		if (isRobot)
			robotContacts.Add(c);
		return isRobot;
	}

	protected bool CollisionExitIsRobot(Collider c)
	{
		bool isRobot = c.transform.root.GetComponent<RobotControl>() != null;
		if (isRobot)
			robotContacts.Remove(c);
		return isRobot;
	}

	protected bool HasRobotCollision()
	{
		robotContacts.RemoveAll(c => c == null);
		return robotContacts.Count > 0;
	}
}
