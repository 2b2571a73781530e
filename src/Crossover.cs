/*
 * Runs a timed Crossover match. Each frame it sums cubby and score-zone points, adds a parking
 * bonus and a bridge balance bonus, and counts the timer down from the match duration. When time
 * runs out it pauses the robot program and prepares the score submission. If the robot is parked
 * on the ramp at the end, a coroutine counts down and checks the bridge balance before the match
 * is marked ended. OnGUI draws the scoreboard, the balance countdown and the end-of-match window
 * with its submit flow. In programming skills it also draws a window for choosing a starting point
 * and resetting the robot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Crossover : MonoBehaviour {
    public List<CubbyHole> cubs = new List<CubbyHole>();
	public List<ScoreZone> sz = new List<ScoreZone>();
    /// <summary>
    /// Level names are lowercased before they are compared, so these constants must stay lowercase.
    /// </summary>
    private const string robotSkills = "robot skills";
    private const string programmingSkills = "programming skills";
    /// <summary>
    /// Seconds; Awake cuts this to 3 when debugTime is set.
    /// </summary>
    private float matchDuration = 60f;
    public bool debugTime = false; // This variable is for debbugging. Change the match time to 3 seconds
						   // for faster evaluation when debugTime is true.

    private int parking;
    /// <summary>
    /// Parking and balance are bonus points added into totalScore: parking is 5 or 0, and balance
    /// is 25 or 0.
    /// </summary>
    private int balance;

    private int cubby;
    private int scoreZone;
    
    private int totalScore = 0;

    public RampPhysics rampLogic;
   
    private ChallengeManager cm;
    private float matchTime;
    private bool matchEndOverride = false;
    private bool gameEnded = false;

    /// <summary>
    /// True only on the programming skills level, which also disables the input controller.
    /// </summary>
    private bool pSkills = false;
    private bool joysticksDenied = false;
    public bool joystickAllounceOveride = false;
    private bool showEndButtons = false;

    /// <summary>
    /// Stays empty outside the skills levels; Awake sets it from the level name.
    /// </summary>
    private string cs2nCompetitionID = string.Empty;
    private bool showSubmitLink = false;
    /// <summary>
    /// The score sent on submission. It follows totalScore while time remains, stops changing at
    /// the end, and gains the balance bonus if that is awarded.
    /// </summary>
    private int submitScore = 0;
    private string submitMessage = string.Empty;

	public bool isComp = false;

    void Awake()
    {
        robotSwitchBG.active = false;
        matchEndOverride = false; // extention - let user to play with the field
        gameEnded = false;
        joysticksDenied = false;
        submitScore = 0;
        
        cm = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));

        var input = (InputController)FindObjectOfType(typeof(InputController));

        // Robot skills and programming skills mark the challenge as a competition; any other level
        // has no competition id.
        switch (LevelInfo.current.name.ToLower())
        {
            case robotSkills:
                cs2nCompetitionID = "vex-iq-crossover-robot-skills";
                cm.IsCompetition = true;
                isComp = true;
                pSkills = false;
            break;

            case programmingSkills:
                cs2nCompetitionID = "vex-iq-crossover-programming-skills";
                cm.IsCompetition = true;
                pSkills = true;
                isComp = true;
                input.enabled = false;
            break;

            default:
                cs2nCompetitionID = string.Empty;
                pSkills = false;
            break;
        }

        if (!joystickAllounceOveride)
        {
            joysticksDenied = false;
        }

        // Subscribing first and then handling an already loaded robot covers both orders of robot
        // loading and this Awake.
        cm.RobotLoaded += OnRobotLoaded;
        if (cm.currentRobot)
        {
            OnRobotLoaded(cm.currentRobot.transform);
        }

        // Remembers the current robot and start point so the switch window opens with them
        // selected.
        selectedRobot = RobotInfo.current.name;
        selectedStartPoint = LevelInfo.currentStartingPoint.name;

        if(debugTime)
        {
            matchDuration = 3;
        }
    }
    
    void OnRobotLoaded(Transform robot)
    {
        this.robot = robot;
    }

	public GUIStyle countDownText;
	public GUIStyle countDownBox;
    public Vector2 scorePosition;
    public Texture2D background; //The scoreboard background can be change depending on the field location 
    public Rect countDownRect;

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

    void Update()
    {
        // With the override on, any connected joystick during programming skills pauses the
        // program unless the emulator is stopped, and shows the no-joysticks image; with no
        // joystick connected, joysticks are allowed again.
        if (joystickAllounceOveride)
        {
            if (pSkills && Input.GetJoystickNames().Length > 0)
            {
                joysticksDenied = true;
                if (BinderData.EmulatorState != TEmulatorState.Stopped)
                {
                    RobotCControl.PauseProgram();
                }
            } else
            {
                joysticksDenied = false;
            }
        }

        // Remaining time, clamped at zero; for example, a 60 s match with a timer of 45 gives 15.
        matchTime = Mathf.Max(0f, matchDuration - cm.getTimer());

        // Scores stop updating once gameEnded is set, so later movement on the field does not
        // change the shown score.
        if (!gameEnded)
        {
            cubby = cubs.Sum(x => x.getPoints());
            scoreZone = sz.Sum(x => x.getPointValue());

            // Parking is judged only in the second half of the match, which for 60 s means once
            // fewer than 30 s remain. The robot must be touching the ramp and not the floor.
            if (matchTime < matchDuration / 2) {
                    if (rampLogic.isRobotOnRamp() && !rampLogic.isRobotOnFloor()) {
                        parking = 5;
                    } else {
                        parking = 0;
                    }
                }
             totalScore = cubby + scoreZone + parking + balance;
        }

        // Under 0.01 s counts as the end of the match, and this block runs on every frame after
        // that.
        if (matchTime < 0.01f)
        {
            // Once Continue has set matchEndOverride, the program is not paused, so the user can
            // keep driving.
            if (!matchEndOverride && RobotCControl.state == TEmulatorState.Running)   
            {
                RobotCControl.PauseProgram();
            }

            if (!gameEnded)
            {
                // With a CS2N session, the stored high score is fetched first. For example, a high
                // score of 40 with submitScore 40 passes (40 > 39.9999) and shows SUBMIT SCORE,
                // while 39 shows "High score is 40".
                var cs2n = Session.current as CS2N;
                if (cs2n != null)
                {
                    if (!joysticksDenied)
                    {
                        submitMessage = "Please wait...";
                        showEndButtons = false;
                        cs2n.GetCompetitionScore(cs2nCompetitionID, highScore =>
                        {
                            showEndButtons = true;
                            if (!highScore.HasValue || submitScore > highScore.Value - 0.0001)
                            {
                                showSubmitLink = true;
                                submitMessage = "SUBMIT SCORE";
                            } else
                                {
                                    submitMessage = "High score is " + Mathf.FloorToInt(highScore.Value);
                                }
                        }, error =>
                        {
                            Debug.Log("error");
                            showEndButtons = true;
                            if (isComp)
                            {
                                submitMessage = "Competition " + error;
                            } else
                            {
                                submitMessage = string.Empty;
                            }
                        });
                    } else
                    {
                        // While joysticks are denied there is nothing to submit, so only the end
                        // buttons are shown.
                        submitMessage = string.Empty;
                        showEndButtons = true;
                    }
                } else
                {
                    // Without a CS2N session, competitions ask the user to log in.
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
            
            // A parked robot gets the balance check. The once flag keeps the coroutine from
            // starting again on later frames, and the coroutine itself sets gameEnded. Without
            // parking, the match ends here.
            if (parking > 0) {
                if (!once) {
                    StartCoroutine(CheckRampBalance());
                    once = true;
                }
            } else {
                gameEnded = true;
            }
        } else
        {
            // The score to submit tracks the total while time remains; the bridge bonus is added
            // to it when it is awarded.
            submitScore = totalScore;
        }

        // In programming skills, the background texture is shown or hidden to match the switch
        // window.
        if (pSkills)
        {
            if (switchWndShowing) {
                    // Setting the robotSwitchBG as active.
                    robotSwitchBG.active = true;
                } else
                    if (!switchWndShowing) {
                    // Setting the robotSwitchBG as inactive, as Form is not showing.
                    robotSwitchBG.active = false;
                }
        }
    }

    /// <summary>
    /// i counts the countdown seconds, and message is the text shown under the countdown heading.
    /// </summary>
    int i = 5;
    string message = "5";
    /// <summary>
    /// Counts i down from 5 once per second until it drops below zero, updating message each step,
    /// so the check takes about six seconds. It then judges balance and shows the result for one
    /// more second.
    /// </summary>
    private IEnumerator CheckRampBalance() {
        countdown = true;
        while (i >= 0) {
            yield return new WaitForSeconds(1f);
            i--;
            message = i.ToString();
        }

        // Balance needs the robot on the ramp, off the floor, and the hinge within 11 degrees of
        // level. While gameEnded is still false, Update adds the bonus to totalScore; for example,
        // 12 + 3 + 5 parking + 25 balance gives 45.
        if (!(rampLogic.isRobotOnFloor()) && rampLogic.isRampBalance() && rampLogic.isRobotOnRamp())
        {
            balance = 25;
            submitScore += balance;
            message = "Passed!";
        } else
        {
            balance = 0;
            message = "Fail";
        }

        yield return new WaitForSeconds(1f);
        countdown = false;
        // Setting gameEnded last freezes totalScore with the bonus included and opens the end
        // window.
        gameEnded = true;
    }

    bool once = false;
    bool countdown = false;

    void OnGUI()
    {
        GUI.BeginGroup(new Rect(scorePosition.x, scorePosition.y, background.width, background.height), background);
        GUI.Label(scoreRect, totalScore.ToString(), scoreStyle);
        // Adds two frames of time and then splits it into minutes and seconds; for example, 75.5 s
        // shows 1:15.
        float time = matchTime + (2 * Time.deltaTime);
        int minutes = Mathf.FloorToInt(time / 60);
        int seconds = Mathf.FloorToInt(time % 60);
        minutes = minutes < 0 ? 0 : minutes;
        seconds = seconds < 0 ? 0 : seconds;
        GUI.Label(timerRect, string.Format("{0}:{1:D2}", minutes, seconds), timerStyle);
        GUI.EndGroup();

        // countdown is true only while CheckRampBalance is running.
        if (countdown)
		  {
			// Recentres the rectangle on every draw using its stored size.
			countDownRect = new Rect( ( Screen.width - countDownRect.width) / 2,
									(Screen.height - countDownRect.height) / 2,
									countDownRect.width,
									countDownRect.height);
			GUILayout.BeginArea(countDownRect, countDownBox);
			GUILayout.FlexibleSpace();
         GUILayout.BeginVertical();
			GUILayout.Label("CHECKING BRIDGE FOR BALANCE...", countDownText);
			GUILayout.Label(message, countDownText);
         GUILayout.EndVertical();
			GUILayout.FlexibleSpace();
			GUILayout.EndArea();
		  }

        // The end window stays until Continue sets matchEndOverride or Exit leaves to the menu.
        if (gameEnded && !matchEndOverride) {
            Rect window = new Rect((Screen.width - matchCompletedWindowStyle.fixedWidth) / 2, (Screen.height - matchCompletedWindowStyle.fixedHeight) / 2, matchCompletedWindowStyle.fixedWidth, matchCompletedWindowStyle.fixedHeight);

            GUILayout.BeginArea(window, matchCompletedWindowStyle);
            GUILayout.Label("You scored " + System.Math.Round((double)totalScore, 2) + " points", matchCompletedTextStyle);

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

            // The submit button appears only in competitions after the high-score check has
            // allowed it; otherwise the status message is shown instead.
            if (showSubmitLink && isComp)
            {
                GUILayout.BeginHorizontal();
                // Pressing hides both the button and the end buttons until the reply arrives. If
                // the score is at least the high score, the submission page opens.
                if (GUILayout.Button(GUIContent.none, submitScoreButton))
                {
                    showSubmitLink = false;
                    submitMessage = "Submitting score...";
                    showEndButtons = false;
                    var cs2n = (Session.current as CS2N);
                    cs2n.SendCompetitionScore(cs2nCompetitionID, submitScore, highScore =>
                    {
                        showEndButtons = true;
                        // The 0.0001 tolerance lets a score equal to the high score count as
                        // reaching it.
                        if (submitScore >= highScore - 0.0001)
                        {
                            submitMessage = string.Empty;
                            cs2n.OpenCompetitionSubmissionPage(cs2nCompetitionID);
                        } else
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
            } else
            {
                GUILayout.Label(submitMessage, submitScoreMessageStyle);
            }

            GUILayout.EndArea();
        }

        // The switch toggle exists only in programming skills. While its window is open and the
        // match is running, the robot program is paused on every draw.
        if (pSkills)
            switchWndShowing = GUI.Toggle(switchBtnRect, switchWndShowing, new GUIContent(string.Empty, "ttSwitchRobot"), switchBtnStyle);

        if ((pSkills && switchWndShowing) && !gameEnded)
        {
            RobotCControl.PauseProgram();
            GUI.Window (GUIUtility.GetControlID (FocusType.Passive),
                            switchWndRect,windowHandler,GUIContent.none, switchWndStyle);
        }

        if (joysticksDenied && joystickAllounceOveride)
        {
            GUI.Box(new Rect((Screen.width - noJoysticksImage.width) / 2, (Screen.height - noJoysticksImage.height) / 2, noJoysticksImage.width, noJoysticksImage.height), noJoysticksImage, GUIStyle.none);
        }
    }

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
    /// <summary>
    /// Set by the switch toggle; Update and OnGUI read it to show the background texture and the
    /// window.
    /// </summary>
    bool switchWndShowing = false;

    /// <summary>
    /// Set by OnRobotLoaded; Reset Robot searches it for held objects.
    /// </summary>
    public Transform robot;

    string selectedRobot;
    string selectedStartPoint;

    /// <summary>
    /// Bodies the robot was holding, collected during a reset, laid out on the field, and then
    /// cleared.
    /// </summary>
    List<Rigidbody> spawnPayload = new List<Rigidbody>();

    public GUITexture robotSwitchBG;

    /// <summary>
    /// Draws the starting-point chooser and handles Cancel and Reset Robot.
    /// </summary>
    void windowHandler(int id)
    {
            GUI.BeginGroup(fieldRect, "CHOOSE A STARTING POINT", fieldStyle);

            // Toggles are matched to SPRects by position, so SPRects needs at least as many
            // entries as the level has start points.
            int idX = 0;
            foreach (var sp in LevelInfo.current.startpoints)
            {
                if((GUI.Toggle(SPRects[idX],selectedStartPoint == sp.name,GUIContent.none,blueSPButtonStyle))){
                        selectedStartPoint = sp.name;
                        Debug.Log(sp.name);
                }
                idX++;
            }

            GUI.EndGroup();
            GUILayout.BeginArea(blackLineRect);
            GUILayout.Label("Choose a starting point above; " +
                    "then press RESET ROBOT", labelTextStyle);
            GUILayout.EndArea();

            // Cancel button to close the SwitchWND without applying changes.
            if (GUI.Button(cancelButtonRect,"CANCEL",cancelButtonStyle))
            {
                switchWndShowing = false;
            }

            if (GUI.Button(switchButtonRect,"RESET ROBOT",switchButtonStyle))
            {

                // The chosen robot and start point become current before ReplaceRobot, so the new
                // robot uses them.
                RobotInfo.current = RobotInfo.List.Lookup(selectedRobot);
                LevelInfo.currentStartingPoint = LevelInfo.current.startpoints.Lookup(selectedStartPoint);
                
                // Each object the robot holds is released and placed on the field before the robot
                // is replaced.
                var objectsToRelocate = robot.FindComponentsInDescendents<IHoldObject>();
                spawnPayload = objectsToRelocate.SelectMany(g => g.Held).ToList();

                // Objects are laid out along the forward axis from the world origin, starting at
                // half their total depth. Each object advances the offset by its extent before and
                // after placement, so neighbours sit edge to edge. For example, depths 2 and 4
                // start at 3, centre the first at 4, and centre the second at 7.
                Vector3 offset = Vector3.forward * spawnPayload.Sum(p => p.collider.bounds.size.z) / 2;

                foreach (var payload in spawnPayload)
                {
                    var extentOffset = Vector3.forward * payload.collider.bounds.extents.z;
                    offset += extentOffset;

                    // Casts down from 5 units above each spot and rests the object 0.01 above the
                    // hit surface. With no hit, the object's bottom sits at y = 0.
                    var rayOrigin = offset + Vector3.up * 5;
                    var rayDirection = Vector3.down;

                    RaycastHit hit;
                    if (Physics.Raycast(rayOrigin, rayDirection, out hit))
                    {
                        payload.transform.position = hit.point + Vector3.up * (0.01f + payload.collider.bounds.extents.y);
                    } else
                    {
                        payload.transform.position = offset + Vector3.up * (payload.collider.bounds.extents.y);
                    }
                    offset += extentOffset;

                    // Clearing the owner and turning off kinematic hands the object back to
                    // physics.
                    payload.GetComponent<HeldObject>().owner = null;
                    payload.isKinematic = false;
                }
                spawnPayload.Clear();

                cm.ReplaceRobot();

                switchWndShowing = false;
            }
    }
}
