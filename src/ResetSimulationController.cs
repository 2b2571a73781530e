using UnityEngine;

/// <summary>
/// Controller shortcuts: Start toggles the robot program, Back restarts the challenge.
/// </summary>
public class ResetSimulationController : MonoBehaviour
{
	private ChallengeManager cm;
	// Use this for initialization
	void Awake ()
	{
		cm = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));
	}
	
	// Update is called once per frame, as a button press lasts one frame
	void Update ()
	{
		if (Input.GetButtonDown("Start"))
		{
			// Any emulator state other than Stopped counts as running, so Start stops it.
			if (BinderData.EmulatorState == TEmulatorState.Stopped)
			{
				RobotCControl.StartProgram();
			}
			else
			{
				RobotCControl.StopProgram();
			}
		}

		if (Input.GetButtonDown("Back"))
		{
			Debug.Log ("Back");
			cm.RestartChallenge();
		}

	}
}
