/*
 * Abstract base for a timed match. Each frame, Update works out the remaining time from the
 * ChallengeManager timer, asks the subclass to recompute scores through GenerateScores, and
 * records a time stamp whenever the score changes. When time runs out it runs one final pass: it
 * pauses a running robot program, fixes the score to submit, and, for a CS2N session, fetches the
 * competition high score to decide whether to offer submission. OnGUI draws the score and clock
 * every frame. After the match it draws a score card whose body comes from the subclass's
 * GenerateScoreCardGUI, with submit, continue and menu buttons.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;


public abstract class GameManager : MonoBehaviour
{
    [Header("Competition")]
    public bool isSkills = false;
    /// <summary>
    /// Chosen from cs2nCompetitionIDs by SetCompetitionMode; when empty, the score card shows no
    /// submit area.
    /// </summary>
    string cs2nCompetitionID = string.Empty;
    /// <summary>
    /// Index 0 serves the programming skills level and index 1 every other level, so the array
    /// needs at least two entries.
    /// </summary>
    public string[] cs2nCompetitionIDs = new string[2];

    [HideInInspector]
    public int toatlScore = 0;
    /// <summary>
    /// Length of the match in seconds; the time remaining is matchDuration minus the
    /// ChallengeManager timer, clamped at zero.
    /// </summary>
    public float matchDuration = 60;
    protected abstract void GenerateScores();
    private string submitMessage;
    private float matchTime;
    /// <summary>
    /// Remaining time divided by 100 at the last score change; for example, 45 s left gives 0.45,
    /// which is added to the submitted score.
    /// </summary>
    private float timeStamp;
    private float prevScore;
    private float submitScore;
    private float trackingScore;
    private bool hasDriverStarted = false;
    private bool hasGameEnded = false;
    /// <summary>
    /// Set only for the programming skills level; it enables the per-frame joystick check.
    /// </summary>
    private bool isJoystickBlocked = false;
    private bool hasJoystickViolation = false;
    private bool showEndButtons = false;
    private bool showSubmitLink = false;
    private bool competitionOveride;
    private ChallengeManager cm;
    private InputController ic;

    [Header("GUI")]
    public GUISkin compSkin;
    // spacing used for points
    [HideInInspector]
    public float pointsSpcae = 20;
    private Rect pointsRect = new Rect(0, 0, 136, 50);
    private Rect pointsScoreRect = new Rect(14, 15, 64, 40);
    private Rect timerRect = new Rect(70, 9, 55, 20);
    public Texture2D noJoysticksImage;

    [HideInInspector]
    public GUIStyle scoreCardTitleText;
    [HideInInspector]
    public GUIStyle scoreCardText;
    [HideInInspector]
    public GUIStyle blueAllyText;

    private GUIStyle pointsBG;
    private GUIStyle scoreCardBG;
    private GUIStyle pointsText;
    private GUIStyle timerText;
    private GUIStyle blkText;

    private GUIStyle continueButton;
    private GUIStyle menuButton;
    private GUIStyle submitButton;
    
    private bool continued;
    private Rect scoreCardRect = new Rect(0, 0, 500, 450);

	
    private static Dictionary<string, int> lf;
	
    /// <summary>
    /// Holds a score value, a label and a set of multipliers that all start at 1; for example, new
    /// TeamScoreValues(3) gives multiplier {1,1,1}.
    /// </summary>
    public class TeamScoreValues
    {
		
        public int value;
        public int[] multiplier;
        public string label;
		
        public TeamScoreValues(int multipliers = 1)
        {
			
            multiplier = new int[multipliers];
			
            for(int i = 0; i < multiplier.Length; i++) {
                multiplier[i] = 1;
            }
        }
    }

    protected abstract void GenerateScoreCardGUI();
	
    protected GameManager()
    {
    }

    /// <summary>
    /// Order matters: SetCompetitionMode dereferences cm and ic, which are looked up first, and
    /// Init runs last so subclasses see the skin and mode already set.
    /// </summary>
    void Awake()
    {
        try
        {
            cm = (ChallengeManager)FindObjectOfType(typeof(ChallengeManager));
            ic = (InputController)FindObjectOfType(typeof(InputController));
        }
        catch (UnityException e)
        {
            Debug.Log(e.Message);
        }
        SetUpGUISkin();

        SetCompetitionMode();

        Init();
    }

    /// <summary>
    /// Switches on the lower-cased level name. Only "programming skills" picks ID 0, blocks
    /// joysticks, flags the competition and disables the input controller; every other name still
    /// sets isSkills and picks ID 1.
    /// </summary>
    void SetCompetitionMode()
    {
        switch (LevelInfo.current.name.ToLower())
        {
            default:
                isSkills = true;
                cs2nCompetitionID = cs2nCompetitionIDs[1];
                break;
            case "programming skills":
                isSkills = true;
                isJoystickBlocked = true;
                cs2nCompetitionID = cs2nCompetitionIDs[0];
                cm.IsCompetition = true;
                ic.enabled = false;
                break;
        }
    }
	
    /// <summary>
    /// Looks up each style by name, so compSkin must be assigned and contain these names before
    /// Awake runs.
    /// </summary>
    void SetUpGUISkin()
    {
        pointsText = compSkin.GetStyle("White20MC");
        timerText = compSkin.GetStyle("White15MC");
        scoreCardTitleText = compSkin.GetStyle("White30UL");
        blkText = compSkin.GetStyle("blk14MC");
        scoreCardText = compSkin.GetStyle("White24UL");
        blueAllyText = compSkin.GetStyle("AllyBlue");
        scoreCardBG = compSkin.GetStyle("ScoreCardBG");
        pointsBG = compSkin.GetStyle("ScoreBoard");
        continueButton = compSkin.GetStyle("continueButton");
        menuButton = compSkin.GetStyle("menuButton");
        submitButton = compSkin.GetStyle("submitButton");
    }

    protected virtual void Init(){}

    float GetTeamsScore()
    {
        return toatlScore;
    }

    /// <summary>
    /// Updates timeStamp only when the score differs from the last one seen; for example, a change
    /// from 4 to 6 with 37.5 s left gives 0.375.
    /// </summary>
    void GenerateTimeStamp()
    {
        trackingScore = GetTeamsScore();
        if (trackingScore != prevScore)
        {
            timeStamp = (matchTime / 100);
            prevScore = trackingScore;
        }
    }

    /// <summary>
    /// If any joystick name is reported, flags a violation and pauses the program unless the
    /// emulator is stopped. Because it runs every frame, the flag clears once no joysticks are
    /// reported.
    /// </summary>
    bool CheckJoystickViloation()
    {
        if (Input.GetJoystickNames().Length > 0)
        {
            hasJoystickViolation = true;
            if (BinderData.EmulatorState != TEmulatorState.Stopped)
                RobotCControl.PauseProgram();
        }
        else
        {
            hasJoystickViolation = false;
        }
        return hasJoystickViolation;
    }
    #region GUI
    void OnGUI()
    {
        GUILayout.BeginArea(pointsRect, pointsBG);
        GUILayout.BeginHorizontal();
        GUILayout.BeginArea(pointsScoreRect);
        GUILayout.Label(toatlScore.ToString(), pointsText);
        GUILayout.EndArea();

        GUILayout.BeginArea(timerRect);
        // Adds two frame durations before splitting into minutes and seconds; for example, 59.99 s
        // plus 0.032 gives 60.022, which shows as "1:00".
        float t = matchTime + 2 * Time.deltaTime;
        int minutes = Mathf.FloorToInt(t / 60.0f);
        int seconds = Mathf.FloorToInt(t % 60.0f);
        // D2 pads the seconds, so 65 s shows as "1:05".
        GUILayout.Label(string.Format("{0}:{1:D2}", minutes, seconds), timerText);
        GUILayout.EndArea();
        GUILayout.EndHorizontal();
        GUILayout.EndArea();

        if (hasJoystickViolation)
        {
            // Centres the no-joystick image on screen while a violation is flagged.
            GUI.Box(new Rect((Screen.width - noJoysticksImage.width) / 2f, (Screen.height - noJoysticksImage.height) / 2f, noJoysticksImage.width, noJoysticksImage.height), noJoysticksImage, GUIStyle.none);
        }

        // SCORE CARD GUI
        if (hasGameEnded && !continued)
        {
            // Recomputed each frame so the card stays centred if the screen size changes.
            scoreCardRect = new Rect((Screen.width - scoreCardRect.width) / 2, (Screen.height - scoreCardRect.height) / 2, scoreCardRect.width, scoreCardRect.height);
            GUILayout.BeginArea(scoreCardRect, scoreCardBG);
            GUILayout.BeginVertical();
            GUILayout.Label(ProductInfo.current.name + " Score Card", scoreCardTitleText);
            GUILayout.Space(20);
            GenerateScoreCardGUI();
            GUILayout.BeginHorizontal();
            GUILayout.Label("Final Score:", scoreCardTitleText);
            GUILayout.FlexibleSpace();
            // Floors the score and pads it to two digits; for example, 7 shows as "07".
            GUILayout.Label(Mathf.FloorToInt(GetTeamsScore()).ToString("D2"), scoreCardTitleText);
            GUILayout.EndHorizontal();
            GUILayout.Space(pointsSpcae);
            GUILayout.BeginHorizontal();

            GUILayout.FlexibleSpace();

            // The submit area appears only when a competition ID has been chosen.
            if (!string.IsNullOrEmpty(cs2nCompetitionID) && !competitionOveride)
            {
                // showSubmitLink becomes true only in Update's high-score callback, when there is
                // no high score or this score reaches it.
                if (showSubmitLink)
                {
                    GUILayout.BeginHorizontal();
                    // Clicking hides the button and shows a progress message until the send
                    // callback replaces it.
                    if (GUILayout.Button(GUIContent.none, submitButton))
                    {
                        showSubmitLink = false;
                        submitMessage = "Submitting score...";
                        showEndButtons = false;
                        ((CS2N)Session.current).SendCompetitionScore(cs2nCompetitionID, submitScore, (float highScore) =>
                        {
                            showEndButtons = true;
                            // The 0.0001 tolerance treats a score that matches the returned high
                            // score, apart from float error, as the high score, and then opens the
                            // submission page.
                            if (submitScore >= highScore - 0.0001)
                            {
                                submitMessage = string.Empty;
                                ((CS2N)Session.current).OpenCompetitionSubmissionPage(cs2nCompetitionID);
                            }
                            else
                            {
                                submitMessage = "High score is " + Mathf.FloorToInt(highScore);
                            }
                        }, (string error) =>
                        {
                            showEndButtons = true;
                            submitMessage = error;
                        });
                    }
                    GUILayout.EndHorizontal();
                }
                else
                {
                    // Without the link, shows whichever message is current: waiting, high score,
                    // error or login prompt.
                    Debug.Log(submitMessage);
                    GUILayout.Label(submitMessage, scoreCardText);
                }
            }
            GUILayout.EndHorizontal();
            GUILayout.FlexibleSpace();

            GUILayout.BeginHorizontal();
            GUILayout.FlexibleSpace();

            // Once continued is set the card is hidden for good, because hasGameEnded never
            // resets.
            if (GUILayout.Button(GUIContent.none,  continueButton))
            {
                continued = true;
            }

            GUILayout.Space(pointsSpcae);

            if (GUILayout.Button(GUIContent.none,  menuButton))
            {
                cm.ExitToMenu();
            }

            GUILayout.EndHorizontal();
            GUILayout.EndVertical();
            GUILayout.EndArea();
        }
    }
    #endregion
    // Update is called once per frame
    void Update()
    {
        // Clamped so overtime never goes negative; for example, a 60 s match with the timer at
        // 61.2 gives 0.
        matchTime = Mathf.Max(0, matchDuration - cm.getTimer());
        // score carding
        if ((matchTime < .01f) && !hasGameEnded)
        {
            // This branch runs once, because hasGameEnded is set at its end; scores are generated
            // one last time before the total is read.
            GenerateScores();

            // pause program if match ends
            if (RobotCControl.state == TEmulatorState.Running)
            {
                RobotCControl.PauseProgram();
            }

            if (Session.current is CS2N)
            {
                submitMessage = "Please wait...";
                showEndButtons = false;
                // The score plus the time stamp, for example 12 + 0.45 = 12.45, so equal scores
                // reached with more time left rank higher.
                submitScore = GetTeamsScore();
                submitScore = submitScore + timeStamp;
                Debug.Log("SUBMITTED SCORE: " + submitScore);
                ((CS2N)Session.current).GetCompetitionScore(cs2nCompetitionID, (float? highScore) =>
                    {
                        showEndButtons = true;
                        // A null high score means none exists, and any score no more than 0.0001
                        // below the stored one still earns the submit link.
                        if (highScore == null || submitScore > highScore.Value - 0.0001)
                        {
                            showSubmitLink = true;
                            submitMessage = "SUBMIT SCORE";
                        }
                        else
                        {
                            submitMessage = "High score is " + Mathf.FloorToInt(highScore.Value);
                        }
                    }, (string error) =>
                    {
                        Debug.Log("error");
                        showEndButtons = true;
                        if (!string.IsNullOrEmpty(cs2nCompetitionID))
                        {
                            // The error text is lower-cased and prefixed only when a competition
                            // ID exists; otherwise the message is blanked.
                            submitMessage = "Competition " + error.ToLower();
                        }
                        else
                        {
                            submitMessage = string.Empty;
                        }
                    });
            }
            else
            {
                Debug.Log("Set message");
                // Sessions that are not CS2N cannot submit, so they get a login prompt at once.
                submitMessage = "Login to submit.";
                showEndButtons = true;
            }

            // Set right after the request starts; its callbacks may arrive in later frames and
            // update the message then.
            hasGameEnded = true;
        }
        else if (!hasGameEnded)
        {
            // Normal frame: refresh scores and the time stamp, then check for joysticks only when
            // they are blocked.
            GenerateScores();
            GenerateTimeStamp();
            if (isJoystickBlocked)
            {
                CheckJoystickViloation();
            }
        }
    }
}
