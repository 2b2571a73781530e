using System;
using UnityEngine;

/// <summary>
/// One in each level scene: puts the chosen robot on the chosen start point, times the challenge,
/// and leaves it for the menu, a restart or a failure.
/// </summary>
public class ChallengeManager : MonoBehaviour
{
	public event Action<Transform> RobotLoaded;
	public GameObject currentRobot;
	public bool IsCompetition;
	public GUIStyle failedTextStyle;

	private float startTime;
	private string failedMessage;

	void Awake()
	{
		// The match drivers read the start point in their Awake, so a level entered without a
		// choice takes its first.
		if (LevelInfo.currentStartingPoint == null)
			LevelInfo.currentStartingPoint = LevelInfo.current.startpoints[0];
		startTime = Time.time;
	}

	void Start()
	{
		SpawnRobot();
	}

	/// <summary>
	/// Seconds since the challenge started.
	/// </summary>
	public float getTimer()
	{
		return Time.time - startTime;
	}

	public void ExitToMenu()
	{
		Application.LoadLevel(ProductInfo.current.menuLevel);
	}

	public void RestartChallenge()
	{
		LevelInfo.current.scene.Load();
	}

	public void ReplaceRobot()
	{
		Destroy(currentRobot);
		SpawnRobot();
	}

	public void FailedChallenge(string message)
	{
		RobotCControl.StopProgram();
		failedMessage = message;
	}

	void SpawnRobot()
	{
		Transform start = GameObject.Find(LevelInfo.currentStartingPoint.name).transform;
		currentRobot = (GameObject)Instantiate(Resources.Load<GameObject>(RobotInfo.current.model), start.position, start.rotation);
		if (RobotLoaded != null)
			RobotLoaded(currentRobot.transform);
	}

	void OnGUI()
	{
		if (failedMessage != null)
			GUI.Label(new Rect(200, 250, 400, 100), failedMessage, failedTextStyle);
	}
}
