using System.Linq;
using UnityEngine;

/// <summary>
/// How the robot hangs: none while no hook of the robot is on a bar, else floor, med or high by the
/// height of the robot's lowest point against the two heights the scene sets.
/// </summary>
public class NextLevelHangingScore : MonoBehaviour
{
	public enum HangLevel { none, floor, med, high }

	public HangLevel level;
	public float medHeight;
	public float highHeight;
	private ChallengeManager cm;

	void Awake()
	{
		cm = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));
	}

	void Update()
	{
		GameObject robot = cm.currentRobot;
		if (!robot || !robot.transform.FindComponentsInDescendents<PhysicsHook>().Any(h => h.isHooked))
		{
			level = HangLevel.none;
			return;
		}
		float lowest = robot.GetComponent<RobotControl>().CalculateBounds().min.y;
		level = lowest < medHeight ? HangLevel.floor : lowest < highHeight ? HangLevel.med : HangLevel.high;
	}
}
