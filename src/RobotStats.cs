using System.Linq;
using UnityEngine;

/// <summary>
/// A robot's size and wheels, measured from its model.
/// </summary>
public class RobotStats
{
	public readonly RobotInfo info;
	public readonly Bounds bounds;
	public readonly WheelCollider[] wheels;

	public RobotStats(RobotInfo info)
	{
		this.info = info;
		GameObject model = Resources.Load<GameObject>(info.model);
		bounds = model.GetComponent<RobotControl>().CalculateBounds();
		wheels = model.transform.FindComponentsInDescendents<WheelCollider>();
	}
}
