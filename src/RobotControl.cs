using UnityEngine;

/// <summary>
/// On the root of a robot model.
/// </summary>
public class RobotControl : MonoBehaviour
{
	/// <summary>
	/// The bounds of all the robot's colliders together.
	/// </summary>
	public Bounds CalculateBounds()
	{
		Collider[] colliders = transform.FindComponentsInDescendents<Collider>();
		Bounds bounds = colliders[0].bounds;
		foreach (Collider c in colliders)
			bounds.Encapsulate(c.bounds);
		return bounds;
	}
}
