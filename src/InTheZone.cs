/*
 * Runs a timed skills or match round. Awake finds the ChallengeManager, subscribes to its
 * robot-loaded event so preload objects are spawned into the robot's holders, loads the GUI styles
 * and picks the mode from the level name. Update derives the remaining time from the manager's
 * timer each frame, holds the clock between autonomous and driver control, and polls for joysticks
 * where they are not allowed. At zero it pauses the robot program and asks the CS2N session for
 * the stored high score to set the end message, while OnGUI draws the scoreboard, timer,
 * match-load count and any joystick warning.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using PDFjet.NET;
using UnityEngine;
using UnityEngine.UI;

public class InTheZone : MonoBehaviour 
{
	[Header("Competition")]
    public bool isSkills;

	public GameObject preload;

	public float matchDuration = 120;
	public int autonDuration = 15;
	/// <summary>
	/// Competition key passed to the CS2N high-score lookup; SetCompetitionMode fills it in.
	/// </summary>
	private string cs2nCompetitionID = string.Empty;
	private bool competitionOveride = true;

	private string submitMessage;

	private float matchTime;
	/// <summary>
	/// Seconds added back to the remaining time while waiting between autonomous and driver
	/// control, so that gap is not deducted from the clock.
	/// </summary>
	private float autonPauseTime;
	/// <summary>
	/// Remaining time divided by 100, added to the submitted score once the round ends.
	/// </summary>
	private float timeStamp;
	private float prevScore;
	private float submitScore;

	private bool hasAutonEnded;
	private bool hasDriverStarted;
	private bool hasGameEnded;
	private bool isJoystickBlocked;
    private bool hasJoystickViolation;
    private bool showEndButtons;
	private bool showSubmitLink;

	private AllianceColor autonWinner;
    
    private ChallengeManager cm;

	[Header("Scoring")]
    private int blueStackScore;
    private int redStackScore;
    private int blueZoneScore;
    private int redZoneScore;
    private int blueHighStack;
    private int redHighStack;
    private int blueTotal;
    private int redTotal;
    private int redParkingScore;
    private int blueParkingScore;
	[Header("InTheZone")]
	public int matchLoadsRemaining = 24;

	[Header("GUI")]
	public GUISkin compSkin;
	public Texture2D noJoysticksImage;

	private GUIStyle pointsBG;
	private GUIStyle scoreCardBG;
	private GUIStyle scoreCardTitleText;
	private GUIStyle scoreCardText;
	private GUIStyle blueAllyText;
	private GUIStyle pointsText;
	private GUIStyle timerText;
	private GUIStyle blkText;

	private GUIStyle continueButton;
	private GUIStyle menuButton;
	private GUIStyle submitButton;

    private Rect pointsRect = new Rect(0, 0, 200, 50);
	/// <summary>
	/// The red, blue and timer rects are offsets inside pointsRect because OnGUI opens them as
	/// nested areas.
	/// </summary>
	private Rect redPointsRect = new Rect (14, 15, 64, 40);
	private Rect bluePointsRect = new Rect (123, 15, 64, 40);
	private Rect timerRect = new Rect (70, 9, 55, 20);
    private Rect scoreCardRect = new Rect(0, 0, 450, 350);
	private Rect matchLoads = new Rect (305,0, 189, 27.5f);

	private float pointsSpcae = 20;

    private bool continued = false;

    void Awake()
    {
       	try 
        {
	        // Subscribing here means any robot loaded afterwards gets its preload; a
	        // UnityException is only logged so the GUI setup below still runs.
	        cm = (ChallengeManager)FindObjectOfType (typeof(ChallengeManager));
	        cm.RobotLoaded += Cm_RobotLoaded;
        }
        catch (UnityException e)
        {
	        Debug.Log (e.Message);
        }
		SetUpGUISkin ();
		SetCompetitionMode ();
    }

	void SetCompetitionMode()
	{
		// Names are compared lowercased, and any name other than programming skills falls to the
		// robot skills settings, so every level sets isSkills and a 60 second duration.
		switch (LevelInfo.current.name.ToLower ()) 
		{
            case "robot skills":
			default:
                isSkills = true;
				cs2nCompetitionID = "rskill";
				matchDuration = 60;
			break;
			case "programming skills":
                isSkills = true;
                // Blocking joysticks turns on the per-frame joystick check in Update for this
                // mode.
                isJoystickBlocked = true;
				cs2nCompetitionID = "pskill";
                matchDuration = 60;
			break;
		} 
	}

	void SetUpGUISkin()
	{
		pointsText = compSkin.GetStyle ("White20MC");
		timerText = compSkin.GetStyle ("White15MC");
		scoreCardTitleText = compSkin.GetStyle ("White30UL");
		blkText = compSkin.GetStyle ("blk14MC");
		scoreCardText = compSkin.GetStyle ("White24UL");
		blueAllyText = compSkin.GetStyle("AllyBlue");
		scoreCardBG = compSkin.GetStyle ("ScoreCardBG");
		pointsBG = compSkin.GetStyle ("ScoreBoard");
		continueButton = compSkin.GetStyle ("continueButton");
		menuButton = compSkin.GetStyle ("menuButton");
		submitButton = compSkin.GetStyle ("submitButton");
	}

	void Cm_RobotLoaded(Transform robot)
	{
		// Only robots with a HoldObject get a preload; a new copy is offered to each IHoldObject
		// in turn, stopping at the first whose Hold accepts it.
		if(robot.FindComponentInDescendents<HoldObject>() != null)
		{
			IEnumerable<IHoldObject> heldObjects = robot.FindComponentsInDescendents<IHoldObject>();
			foreach(IHoldObject heldObject in heldObjects)
			{
				Transform holdTransform = ((Component)heldObject).transform;
				GameObject newRing = Instantiate(preload, holdTransform.position, holdTransform.rotation) as GameObject;
				newRing.name = preload.name;
				if(heldObject.Hold(newRing.rigidbody))
				{
					break;
				}
			}
		}
	}

    void GenerateScores()
    {

    }

	void GenerateTimeStamp()
	{
		// The stamp changes only when the score changes, e.g. a new score with 45 seconds left
		// gives 0.45, so it records the time left at the last score change.
		if (submitScore != prevScore) 
		{
			timeStamp = matchTime / 100;
			prevScore = submitScore;
		}
	}

	bool CheckJoystickViloation()
	{
		// Any connected joystick counts as a violation; the robot program is paused only when the
		// emulator state is known.
		if(Input.GetJoystickNames().Length > 0)
		{
			hasJoystickViolation = true;
			if(BinderData.EmulatorState != TEmulatorState.Unknown)
			{
				RobotCControl.PauseProgram ();
			}
		}
		else
		{
			hasJoystickViolation = false;
		}

		return hasJoystickViolation;
	}
   
	void OnGUI()
	{
		GUILayout.BeginArea (pointsRect, pointsBG);
		GUILayout.BeginHorizontal ();
		GUILayout.BeginArea (redPointsRect);
		GUILayout.Label (redTotal.ToString(), pointsText);
		GUILayout.EndArea ();
		GUILayout.BeginArea (timerRect);

		// Minutes and seconds are floored, e.g. t = 75.3 shows 1:15.
		float t = matchTime + (2 * Time.deltaTime); 		
		int minutes = Mathf.FloorToInt(t / 60f);
		int seconds = Mathf.FloorToInt(t % 60f);
		GUILayout.Label(string.Format("{0}:{1:D2}", minutes, seconds), timerText);
		GUILayout.EndArea ();

		GUILayout.BeginArea (bluePointsRect);
		GUILayout.Label (blueTotal.ToString(), pointsText);
		GUILayout.EndArea ();
		GUILayout.EndHorizontal ();
		GUILayout.EndArea ();

		GUILayout.BeginArea (matchLoads);
		GUILayout.BeginVertical();
		GUILayout.FlexibleSpace ();
		GUILayout.Label ("Match Loads Remaining: " + matchLoadsRemaining, blkText);
		GUILayout.FlexibleSpace ();
		GUILayout.EndVertical ();
		GUILayout.EndArea ();

		if (hasJoystickViolation) 
		{
			GUI.Box (new Rect((Screen.width - noJoysticksImage.width) / 2f, (Screen.height - noJoysticksImage.height) / 2f, noJoysticksImage.width, noJoysticksImage.height), noJoysticksImage, GUIStyle.none);
		}

		if (hasGameEnded && !continued) 
		{
		}
    }

    void Update()
    {        
        // Remaining time never drops below 0; e.g. duration 120, timer 30 and 5 paused seconds
        // give 95.
        matchTime = Mathf.Max(0, matchDuration - cm.getTimer() + autonPauseTime);

		// hasGameEnded makes this end-of-round block run only once.
		if (matchTime < 0.01f && !hasGameEnded) 
		{
			GenerateScores ();
			if (RobotCControl.state == TEmulatorState.Running) {
				RobotCControl.PauseProgram ();
			}

			if (Session.current is CS2N) {

				submitMessage = "Please wait...";
				showEndButtons = false;
				// The time stamp acts as a fractional tie-breaker on top of the whole-number
				// score.
				submitScore += timeStamp;
				Debug.Log("SUBMITTED SCORE: " + submitScore);
				((CS2N)Session.current).GetCompetitionScore (cs2nCompetitionID,
				(float? highScore) =>
				{

					showEndButtons = true;
					// A missing high score, or one within 0.0001 of this score, still offers
					// submission, so a tie such as 10.45 against 10.45 can be submitted.
					if (!highScore.HasValue || submitScore > highScore.Value - 0.0001) {
						
						showSubmitLink = true;
						submitMessage = "SUBMIT SCORE";
					}else {
						
						submitMessage = "High score is " + Mathf.FloorToInt (highScore.Value);
					}
				},
				(string error) =>
				{	Debug.Log("error");
					showEndButtons = true;
					// Without a competition ID the error text is replaced by an empty message.
					if(!string.IsNullOrEmpty(cs2nCompetitionID))
					{
						submitMessage = "Competition " + error;
					}
					else
					{
						submitMessage = string.Empty;
					}
				});
			} else {
				Debug.Log("Set message");
				submitMessage = "Login to submit.";
				showEndButtons = true;
			}
			hasGameEnded = true;
		} else if(!hasGameEnded) 
		{
			GenerateScores ();
			if(!isSkills)
			{
				// Autonomous ends once the clock passes duration minus autonDuration, e.g. 120 -
				// 15 = 105; if the program is still running, the clock is clamped there.
				if (!hasAutonEnded && matchTime < (matchDuration - autonDuration)) 
				{
					
					if (BinderData.EmulatorState == TEmulatorState.Running) {
							
						matchTime = matchDuration - autonDuration;
						RobotCControl.PauseProgram ();
					}

					hasAutonEnded = true;
				} else if (hasAutonEnded && !hasDriverStarted) {
					
					// Holding the clock at that mark while autonPauseTime grows by each frame's
					// delta offsets timer growth, so the countdown resumes from the same value
					// once the program runs again.
					matchTime = matchDuration - autonDuration;
					autonPauseTime += Time.deltaTime;
					if (BinderData.EmulatorState == TEmulatorState.Running) {
						hasDriverStarted = true;
					}
				} else {
					// In matches joysticks are checked only during driver control; in skills they
					// are checked throughout, but only when joysticks are blocked.
					CheckJoystickViloation ();
				}
			}
			else
			{
				if(isJoystickBlocked)
					CheckJoystickViloation ();
			}
		}
    }
}
