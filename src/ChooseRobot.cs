/*
 * Shows one toggle per robot that sets the current robot, then that robot's length, width and
 * wheel diameter from a RobotStats, which is rebuilt whenever the current robot's name changes.
 */
using System.Linq;
using UnityEngine;

public class ChooseRobot : MonoBehaviour {
	public GUIStyle robotButtonStyle;
	public Rect robotButtonRect;	
	
	public GUIStyle whiteTextStyle;
	
	RobotStats robotStats;
	
	void Awake() {
		robotStats = new RobotStats(RobotInfo.current);
	}

	void OnGUI() {

		GUILayout.BeginArea(robotButtonRect);
		foreach (RobotInfo info in RobotInfo.List) {
			if (GUILayout.Toggle(RobotInfo.current == info, info.name.ToUpper(), robotButtonStyle)) {
				RobotInfo.current = info;
			}
		}
		GUILayout.EndArea();

		if (robotStats.info.name != RobotInfo.current.name)
			robotStats = new RobotStats(RobotInfo.current);
		
		GUILayout.BeginArea(new Rect(285, 513, 500, 100));
			// Extents are multiplied by 100 for centimetres, so a 0.45 z size reads 45 cm; the
			// diameter is 200 times the mean wheel radius.
			GUILayout.Label("LENGTH: " + (100 * robotStats.bounds.size.z).ToString("F0")
		                + " cm | WIDTH: " + (100 * robotStats.bounds.size.x).ToString("F0")
		                + " cm | WHEELS: " + (200 * robotStats.wheels.Average (w => w.radius)).ToString("F1") + " cm diameter",
		                whiteTextStyle);
		GUILayout.EndArea();
	}


}
