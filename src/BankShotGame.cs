/*
 * Runs one timed match. Each frame it totals the score from the high and low goals, the empty
 * CleanSlate zones and a parking bonus, and counts the clock down from the ChallengeManager timer.
 * At zero it pauses the program and, for a CS2N session, asks for the stored high score to decide
 * whether to offer submission. OnGUI draws the score and timer, the end-of-match window with
 * continue, exit and submit buttons, and, in programming skills, a window for picking a start
 * point and resetting the robot. The reset drops every held object onto the field before the robot
 * is replaced.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class BankShotGame : MonoBehaviour
{
	public bool debugTime;
	private int basketScore;
	private int lowScore;
	private int cutOutScore;
	private int parkingScore;
	private int totalScore;
	public HighGoal hg;
	public LowGoal lg;
	/// <summary>
	/// Compared against the lowercased level name in Awake, so these must stay lowercase.
	/// </summary>
	private const string robotSkills = "robot skills";
	private const string programmingSkills = "programming skills";
	/// <summary>
	/// Stays empty outside the two skills levels; used as the key for both the high score lookup
	/// and the submission.
	/// </summary>
	private string cs2nCompetitionID = string.Empty;
	private ChallengeManager cm;
	private float matchDuration;
	/// <summary>
	/// Seconds left in the match, never below zero.
	/// </summary>
	private float matchTime;
	/// <summary>
	/// Set by the continue button; once true the end window is hidden and the program is no longer
	/// paused after time runs out.
	/// </summary>
	private bool matchEndOverride;
	/// <summary>
	/// Latches on the first frame the clock reaches zero, freezing the scores and making the high
	/// score request run only once.
	/// </summary>
	private bool gameEnded;
	private bool pSkills;
	private bool joysticksDenied;
	public bool joystickAllounceOveride;
	private bool showEndButtons;
	private bool showSubmitLink;
	/// <summary>
	/// Follows totalScore until the end, so it holds the score from the last frame before time ran
	/// out; this is the value submitted.
	/// </summary>
	private int submitScore;
	private string submitMessage = string.Empty;
	public bool isComp;

	public Vector2 scorePosition;
	public Texture2D background;
	public Rect scoreRect;
	public GUIStyle scoreStyle;
	public Rect timerRect;
	public GUIStyle timerStyle;
	public GUIStyle matchCompletedWindowStyle;
	public GUIStyle matchCompletedTextStyle;
	public GUIStyle continueButtonStyle;
	public GUIStyle exitButtonStyle;
	public GUIStyle submitScoreButton;
	public GUIStyle submitScoreMessageStyle;

	public Texture2D noJoysticksImage;

	//Robot Switcher Stuff
	public Rect switchBtnRect;
	public GUIStyle switchBtnStyle;
	public Texture2D switchBtnTooltip;
	public Rect switchWndRect;
	public GUIStyle switchWndStyle;
	public GUIStyle chooseRobotTextStyle;
	public Rect robotsRect;
	public GUIStyle robotButtonSyle;
	public Rect fieldRect;
	public GUIStyle fieldStyle;
	public Rect[] SPRects;
	public GUIStyle blueSPButtonStyle;

	public Rect switchButtonRect;
	public GUIStyle switchButtonStyle;
	public Rect cancelButtonRect;
	public GUIStyle cancelButtonStyle;

	public Rect blackLineRect;
	public GUIStyle blackLine;

	public GUIStyle closeButton;
	public Rect closeButtonRect;

	public GUIStyle labelTextStyle;

	private bool switchWndShowing;
	public GUITexture robotSwitchBG;
	public Transform robot;
	private string selectedRobot;
	private string selectedStartPoint;
	/// <summary>
	/// Rigidbodies released from the robot's holders during a reset; cleared again once they are
	/// placed.
	/// </summary>
	private List<Rigidbody> spawnPayload = new List<Rigidbody>();

	void Awake()
	{
		robotSwitchBG.active = false;
		matchEndOverride = false;
		gameEnded = false;
		joysticksDenied = false;
		submitScore = 0;


		// Later code dereferences cm without a null check, so the scene needs a ChallengeManager.
		cm = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));

		// Every branch gives 60 seconds; only the two skills levels get a competition key and set
		// isComp, while the default branch leaves isComp at its inspector value.
		switch (LevelInfo.current.name.ToLower())
		{
			case robotSkills:
				matchDuration = 60;
				cs2nCompetitionID = "vexiq-bankshot-Rskills-2015-16";
				isComp = true;
				pSkills = false;
				break;
			case programmingSkills:
				matchDuration = 60;
				cs2nCompetitionID = "vexiq-bankshot-Pskills-2015-16";
				pSkills = true;
				isComp = true;
				break;
			default:
				matchDuration = 60;
				cs2nCompetitionID = string.Empty;
				pSkills = false;
				break;
		}

		if (!joystickAllounceOveride)
		{
			joysticksDenied = false;
		}

		// Subscribing and then handling an already loaded robot sets robot whether loading happens
		// before or after this Awake.
		cm.RobotLoaded += OnRobotLoaded;
		if (cm.currentRobot)
		{
			OnRobotLoaded(cm.currentRobot.transform);
		}

		// These become the choices preselected in the switch window.
		selectedRobot = RobotInfo.current.name;
		selectedStartPoint = LevelInfo.currentStartingPoint.name;

		if (debugTime)
		{
			// Shortens the match to 3 seconds for testing the end sequence.
			matchDuration = 3;
		}
	}

	void OnRobotLoaded(Transform robot)
	{
		this.robot = robot;
	}

	// Update is called once per frame
	void Update()
	{
		// With the override on, a connected joystick in programming skills marks the run as denied
		// and pauses the emulator unless it is stopped.
		if (joystickAllounceOveride)
		{
			if (pSkills && Input.GetJoystickNames().Length > 0)
			{
				joysticksDenied = true;
				if (BinderData.EmulatorState != TEmulatorState.Stopped)
				{
					RobotCControl.PauseProgram();
				}
			}
			else
			{
				joysticksDenied = false;
			}
		}

		// Example: duration 60 and a timer of 45.5 give 14.5; a timer past 60 gives 0 rather than
		// a negative.
		matchTime = Mathf.Max(0.0f, matchDuration - cm.getTimer());

		if (!gameEnded)
		{
			basketScore = hg.getScore();
			lowScore = lg.getScore();

			// Each CleanSlate in the scene whose zone currently reports clean adds one point.
			cutOutScore = FindObjectsOfType(typeof(CleanSlate)).Cast<CleanSlate>().Where(x => x.isClean()).Count();

			// Parking is judged only in the second half, below 30 of 60 seconds; 10 points when
			// the lowest point of the robot's bounds is above 0.003, otherwise 0. Before then the
			// value stays at its earlier value, 0 at start.
			if (matchTime < (matchDuration / 2))
			{
				if (cm.currentRobot.GetComponent<RobotControl>().CalculateBounds().min.y > 0.003f)
				{
					parkingScore = 10;
				}
				else
				{
					parkingScore = 0;
				}
			}

			totalScore = basketScore + lowScore + cutOutScore + parkingScore;
		}

		// Anything under 0.01 seconds counts as the end of the match.
		if (matchTime < 0.01f)
		{
			// Repeats every frame after the end, so a restarted program is paused again unless the
			// player chose continue.
			if (!matchEndOverride && RobotCControl.state == TEmulatorState.Running)
			{
				RobotCControl.PauseProgram();
			}

			if (!gameEnded)
			{
				if (Session.current is CS2N)
				{
					// The lookup is asynchronous; the end buttons stay hidden until one of the
					// callbacks runs.
					if (!joysticksDenied)
					{
						submitMessage = "Please wait...";
						showEndButtons = false;
						((CS2N)Session.current).GetCompetitionScore(cs2nCompetitionID,
						highScore =>
						{
							showEndButtons = true;
							// Submission is offered when no high score exists or this score is not
							// below it, with a 0.0001 tolerance; e.g. 12 against 12.00005 is
							// offered.
							if (!highScore.HasValue || submitScore > highScore.Value - 0.0001)
							{
								showSubmitLink = true;
								submitMessage = "SUBMIT SCORE";
							}
							else
							{
								submitMessage = "High score is " + Mathf.FloorToInt(highScore.Value);
							}
						}, error =>
						{
							Debug.Log("error");
							showEndButtons = true;
							// The error text is shown only for competitions.
							if (isComp)
							{
								submitMessage = "Competition " + error;
							}
							else
							{
								submitMessage = string.Empty;
							}
						});
					}
					else
					{
						submitMessage = string.Empty;
						showEndButtons = true;
					}
				}
				else
				{
					if (isComp)
					{
						submitMessage = "Login to submit.";
					}
					else
					{
						submitMessage = string.Empty;
					}

					showEndButtons = true;
				}
			}

			// Set after the request so the block above runs on just the first frame past zero.
			gameEnded = true;
		}
		else
		{
			submitScore = totalScore;
		}

		// The dark background is shown only while the switch window is open.
		if (pSkills)
		{
			if (switchWndShowing)
			{
				robotSwitchBG.active = true;
			}
			else if (!switchWndShowing)
			{
				robotSwitchBG.active = false;
			}
		}

	}

	// Display the score and timer on the screen
	void OnGUI()
	{
		//score box
		GUI.BeginGroup(new Rect(scorePosition.x, scorePosition.y, background.width, background.height), background);
		GUI.Label(scoreRect, totalScore.ToString(), scoreStyle);

		// Adds two frame durations before flooring; e.g. 29.99 seconds left at 0.016 seconds per
		// frame shows 0:30.
		float matchTimeLeft = matchTime + (2 * Time.deltaTime);

		int minutes = Mathf.FloorToInt(matchTimeLeft / 60);
		int seconds = Mathf.FloorToInt(matchTimeLeft % 60);

		minutes = minutes < 0 ? 0 : minutes;
		seconds = seconds < 0 ? 0 : seconds;

		// Seconds are padded to two digits, so 65 seconds reads 1:05.
		GUI.Label(timerRect, string.Format("{0}:{1:D2}", minutes, seconds), timerStyle);

		GUI.EndGroup();


		// The end window stays up after the match until continue is pressed.
		if (gameEnded && !matchEndOverride)
		{
			// Centres the window using the style's fixed size, so that size must be set in the
			// style.
			Rect matchEndRect = new Rect((Screen.width - matchCompletedWindowStyle.fixedWidth) / 2, (Screen.height - matchCompletedWindowStyle.fixedHeight) / 2, matchCompletedWindowStyle.fixedWidth, matchCompletedWindowStyle.fixedHeight);
			GUILayout.BeginArea(matchEndRect, matchCompletedWindowStyle);
			GUILayout.Label("You scored " + Math.Round((double)totalScore, 2) + " points", matchCompletedTextStyle);

			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			if (GUILayout.Button(GUIContent.none, continueButtonStyle))
			{
				matchEndOverride = true;
			}
			GUILayout.FlexibleSpace();
			if (GUILayout.Button(GUIContent.none, exitButtonStyle))
			{
				cm.ExitToMenu();
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();

			// The submit button takes the place of the message only when the high score check
			// allowed it and this is a competition; pressing it hides the button, so it fires
			// once.
			if (showSubmitLink && isComp)
			{
				GUILayout.BeginHorizontal();

				if (GUILayout.Button(GUIContent.none, submitScoreButton))
				{
					showSubmitLink = false;
					submitMessage = "Submitting score...";
					showEndButtons = false;
					((CS2N)Session.current).SendCompetitionScore(cs2nCompetitionID, submitScore,
						highScore =>
						{
							showEndButtons = true;
							// The submission page opens only if the returned high score is not
							// above this score by more than 0.0001; otherwise the higher stored
							// score is shown.
							if (submitScore >= highScore - 0.0001)
							{
								submitMessage = string.Empty;
								((CS2N)Session.current).OpenCompetitionSubmissionPage(cs2nCompetitionID);
							}
							else
							{
								submitMessage = "High score is " + Mathf.FloorToInt(highScore);
							}
						}, error =>
						{
							showEndButtons = true;
							submitMessage = error;
						});
				}

				GUILayout.EndHorizontal();
			}
			else
			{
				GUILayout.Label(submitMessage, submitScoreMessageStyle);
			}

			GUILayout.EndArea();
		}

		if (pSkills)
		{
			// While the window is open and the match is running, the program is paused on every
			// GUI pass.
			switchWndShowing = GUI.Toggle(switchBtnRect, switchWndShowing, new GUIContent(string.Empty, "ttSwitchRobot"), switchBtnStyle);
			if (switchWndShowing && !gameEnded)
			{
				RobotCControl.PauseProgram();
				GUI.Window(GUIUtility.GetControlID(FocusType.Passive), switchWndRect, switchWndFuction, GUIContent.none, switchWndStyle);
			}
		}

		if (joysticksDenied && joystickAllounceOveride)
		{
			// Centred on the screen at the image's own size.
			GUI.Box(new Rect((Screen.width - noJoysticksImage.width) / 2, (Screen.height - noJoysticksImage.height) / 2, noJoysticksImage.width, noJoysticksImage.height), noJoysticksImage, GUIStyle.none);
		}
	}

	/// <summary>
	/// Rebuilds every rect and style on each call, overwriting the inspector values, then draws the
	/// start point chooser and the cancel and reset buttons.
	/// </summary>
	void switchWndFuction(int id)
	{
		#region Starting Position
		fieldRect = new Rect(0, 0, 512, 512);
		fieldStyle = new GUIStyle();
		fieldStyle.onNormal.background = Resources.Load<Texture2D>("Sprites/startingLocationBG");

		fieldStyle.normal.textColor = Color.black;
		fieldStyle.border.bottom = 4;
		fieldStyle.fontSize = 18;
		fieldStyle.alignment = TextAnchor.UpperCenter;
		fieldStyle.contentOffset = new Vector2(0, 8);

		// A 2 by 2 grid of slots; the level's start points fill them in order, one each, so a
		// level may have at most four.
		SPRects = new[] { new Rect(16, 16, 224, 214),
			new Rect(272, 16, 224, 214),
			new Rect(16, 242, 224, 214),
			new Rect(272, 242, 224, 214) };

		blueSPButtonStyle = new GUIStyle();
		blueSPButtonStyle.onActive.background = Resources.Load<Texture2D>("Sprites/onActiveSTButtons");
		blueSPButtonStyle.onNormal.background = Resources.Load<Texture2D>("Sprites/onNormalSTButtons");

		#endregion

		#region Switch / Cancle Buttons
		// Switch is centred at one third of the screen width and cancel at two thirds, both 32
		// below the 512-pixel field; e.g. width 1200 puts their left edges at 304 and 704.
		switchButtonRect = new Rect((Screen.width / 3) - (192 / 2), fieldRect.height + 32, 192, 64);
		switchButtonStyle = new GUIStyle();

		switchButtonStyle.onHover.background = Resources.Load<Texture2D>("Sprites/switchHOVER");
		switchButtonStyle.onActive.background = Resources.Load<Texture2D>("Sprites/switchHOVER");
		switchButtonStyle.onNormal.background = Resources.Load<Texture2D>("Sprites/switchNORMAL");
		switchButtonStyle.fontSize = 18;

		cancelButtonRect = new Rect(((Screen.width / 3) * 2) - (192 / 2), fieldRect.height + 32, 192, 64);
		cancelButtonStyle = new GUIStyle();
		cancelButtonStyle.onHover.background = Resources.Load<Texture2D>("Sprites/cancelHOVER");
		cancelButtonStyle.onActive.background = Resources.Load<Texture2D>("Sprites/cancelHOVER");
		cancelButtonStyle.onNormal.background = Resources.Load<Texture2D>("Sprites/cancelNORMAL");
		#endregion

		#region Background and Close Button
		blackLineRect = new Rect(Screen.width / 2 - 32, fieldRect.height + 16, 32, 128);
		blackLine = new GUIStyle();
		blackLine.onNormal.background = Resources.Load<Texture2D>("Sprites/blackLine");

		closeButtonRect = new Rect(Screen.width / 2 - 32, Screen.height / 2 - 32, 64, 64);
		closeButton = new GUIStyle();
		closeButton.onActive.background = Resources.Load<Texture2D>("Sprites/CloseButton");

		labelTextStyle = new GUIStyle();
		labelTextStyle.fontSize = 22;
		labelTextStyle.normal.textColor = Color.black;
		#endregion

		GUI.BeginGroup(fieldRect, "CHOOSE A STARTING POINT", fieldStyle);
		int i = 0;

		foreach (LevelInfo.StartingPoint p in LevelInfo.current.startpoints)
		{
			// The toggle draws as on for the selected point, and clicking another one selects it,
			// so the set acts like radio buttons.
			if (GUI.Toggle(SPRects[i], selectedStartPoint == p.name, GUIContent.none, blueSPButtonStyle))
			{
				selectedStartPoint = p.name;
			}
			i++;
		}

		GUI.EndGroup();

		GUILayout.BeginArea(blackLineRect);
		GUILayout.Label("Choose a starting point above; then press RESET ROBOT", labelTextStyle);
		GUILayout.EndArea();

		if (GUI.Button(cancelButtonRect, "CANCEL", cancelButtonStyle))
		{
			switchWndShowing = false;
		}

		if (GUI.Button(switchButtonRect, "RESET ROBOT", switchButtonStyle))
		{
			// Commits the chosen robot and start point to the shared globals before the robot is
			// replaced.
			RobotInfo.current = RobotInfo.List.Lookup(selectedRobot);

			LevelInfo.currentStartingPoint = LevelInfo.current.startpoints.Lookup(selectedStartPoint);

			// Collects every Rigidbody held by any IHoldObject under the robot so it can be
			// released first.
			spawnPayload = robot.FindComponentsInDescendents<IHoldObject>().SelectMany(g => g.Held).ToList();

			// Starts half the total depth along forward, and each object steps forward by its half
			// depth before and after placement, laying them end to end; e.g. depths 0.1 and 0.2
			// start at 0.15 and put centres at 0.2 and 0.35.
			Vector3 spawnPos = Vector3.forward * spawnPayload.Sum(p => p.collider.bounds.size.z) / 2;

			foreach (Rigidbody p in spawnPayload)
			{
				var size = Vector3.forward * p.collider.bounds.extents.z;

				spawnPos += size;

				RaycastHit hit;
				// Casts down from 5 units above to rest the object 0.01 above whatever surface is
				// hit; with no hit it sits half its height above y 0.
				if (Physics.Raycast(spawnPos + Vector3.up * 5, Vector3.down, out hit))
				{
					p.transform.position = hit.point + Vector3.up * (0.01f + p.collider.bounds.extents.y);
				}
				else
				{
					p.transform.position = spawnPos + Vector3.up * p.collider.bounds.extents.y;
				}

				spawnPos += size;

				// Clearing the owner and enabling physics lets the object fall free of the robot.
				p.GetComponent<HeldObject>().owner = null;
				p.isKinematic = false;
			}

			spawnPayload.Clear();

			cm.ReplaceRobot();

			switchWndShowing = false;
		}
	}
}
