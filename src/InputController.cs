using UnityEngine;

/// <summary>
/// While enabled, drives the current robot: "Vertical" forward and back, "Horizontal" turning.
/// </summary>
public class InputController : MonoBehaviour
{
	public float speed = 0.5f;
	public float turnSpeed = 90f;
	private ChallengeManager cm;

	void Awake()
	{
		cm = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));
	}

	void Update()
	{
		if (!cm.currentRobot)
			return;
		Transform robot = cm.currentRobot.transform;
		robot.eulerAngles += new Vector3(0, Input.GetAxis("Horizontal") * turnSpeed * Time.deltaTime, 0);
		float heading = robot.eulerAngles.y * Mathf.Deg2Rad;
		robot.rigidbody.velocity = new Vector3(Mathf.Sin(heading), 0, Mathf.Cos(heading)) * (Input.GetAxis("Vertical") * speed);
	}
}
