/*
 * Plays each job from its start, one test per job. Every test builds a Play, which resets the
 * statics a fresh process would hold, captures console output and starts scene 0. The test then
 * drives the game with text commands such as frames, click, move, hold, push and press. It reads
 * the results from the Screen text, the captured output or the game's objects and statics. Because
 * Play replaces shared statics and Console output, the tests depend on running one at a time.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static System.FormattableString;

/// <summary>One test a job of JOBS.md, each from the job's start in the example's scenes.</summary>
public class JobTests
{
	/// <summary>
	/// With no arguments the bankshot game is started. The first frame draws the splash, the click
	/// on its start button loads the menu, and the second frame draws the menu so that later Clicks
	/// can find its controls.
	/// </summary>
	static Play Menu(params string[] args)
	{
		return new Play(args.Length == 0 ? new[] { "bankshot" } : args).Do("frames 1").Click("(startButtonStyle)").Do("frames 1");
	}

	/// <summary>
	/// Found again through Play.Robot on every read, so it is the claw of whichever robot the
	/// ChallengeManager holds at that moment.
	/// </summary>
	static HoldObject Claw { get { return Play.Robot.transform.FindComponentInDescendents<HoldObject>(); } }

	[Fact]
	public void Splash_ShowsTheVersionAndItsStartButtonOpensTheMenu()
	{
		var play = new Play("bankshot").Do("frames 1");
		Assert.Contains("label \"VERSION: 1.2.0\"", play.Screen);
		play.Click("(startButtonStyle)");
		Assert.Equal("Menu", Host.loadedScene);
	}

	[Fact]
	public void Splash_OffersANewerDownloadAndEntersTheMenuByItselfOnline()
	{
		// The renmeren argument supplies an online version. 9.1 is newer than the 1.2.0 shown, so
		// the splash draws the offer and prints its OpenURL, and click 0 is the only command
		// before the menu check.
		var play = new Play("bankshot", "renmeren=9.1").Do("click 0");
		Assert.Contains("NEW VERSION: 9.1 AVAILABLE!", play.Screen);
		Assert.Contains("OpenURL https://downloads.invalid/9.1", play.output.ToString());
		Assert.Equal("Menu", Host.loadedScene);
	}

	[Fact]
	public void CommandLine_ChoosesRobotLevelAndStartPointAsTheMenuShows()
	{
		// Runs the built program as its own dotnet process so that the arguments go through real
		// command-line parsing. Each assertion checks that one argument (robot, level or start
		// point) shows in the printed menu.
		string text = Play.Process("crossover stretchiq programming_skills spfar", "frames 1\nclick 0\nframes 1\nscreen\nquit\n");
		Assert.Contains("toggle on \"VEX IQ STRETCH\"", text);
		Assert.Contains("label \"PROGRAMMING SKILLS\" (whiteLabelTextStyle)", text);
		Assert.Contains("label \"FAR SIDE\" (whiteLabelTextStyle)", text);
	}

	[Fact]
	public void Menu_SwitchesPagesSetsQualityAndStartStoresRampLeanAndLoadsTheLevel()
	{
		var play = Menu().Click("(chooseGameModeButton)").Do("frames 1");
		Assert.Contains("CHOOSE GAME MODE", play.Screen);
		Assert.False(Play.Get<RobotPreview>("Robot Preview").enabled);
		play.Click("(settingsButton)").Do("frames 1").Click("(BtnStyle4)").Click("HIGH (SLOWER)");
		Assert.Equal(2, Options.graphicsQualityLevel);
		play.Click("(closeButton)").Do("frames 1").Click("(startButton)");
		Assert.Equal("0", Session.current.userVariables["RampLean"]);
		Assert.Equal("Field", Host.loadedScene);
	}

	[Fact]
	public void ChooseRobot_SetsTheRobotAndMeasuresItsModel()
	{
		var play = Menu().Click("\"VEX IQ STRETCH\"").Do("frames 1");
		Assert.Equal("VEX IQ Stretch", RobotInfo.current.name);
		Assert.Contains("LENGTH: 32 cm | WIDTH: 23 cm | WHEELS: 5.0 cm diameter", play.Screen);
		Transform shown = GameObject.Find("Robot Preview").transform.Cast<Transform>().Single();
		// The preview has exactly one child, the shown model. Its collider's z size of 0.32 m is
		// the 32 cm length in the label above.
		Assert.Equal(0.32f, shown.FindComponentInDescendents<BoxCollider>().size.z);
	}

	[Fact]
	public void ChooseGameMode_OpensDocumentsAndSelectsTheLevel()
	{
		var play = Menu().Click("(chooseGameModeButton)").Do("frames 1");
		Assert.Contains("Let your program drive the robot", play.Screen);
		play.Click("(RBCbuttonStyle)");
		Assert.Matches(@"OpenURL \S+/Documents/SampleProgram\.rbc", play.output.ToString());
		// Click takes the first control line that contains the text, so naming the toggle in its
		// off state avoids matching a label with the same words.
		play.Click("toggle off \"PROGRAMMING SKILLS\"");
		Assert.Equal("PROGRAMMING SKILLS", LevelInfo.current.name);
	}

	[Fact]
	public void ChooseStartingPoint_ShowsTheSchematicAndSelectsAStartPoint()
	{
		var play = Menu().Click("(chooseStartPointButton)").Do("frames 1");
		Assert.Contains("image Schematics/RobotSkills", play.Screen);
		Assert.Contains("(redButton)", play.Screen);
		play.Click("(blueButton)").Do("frames 1");
		Assert.Equal("spfar", LevelInfo.currentStartingPoint.name);
		Assert.Contains("label \"FAR SIDE\"", play.Screen);
	}

	[Fact]
	public void BankShot_ScoresGoalsCleanZoneAndParkingThenEnds()
	{
		var play = Play.Field("bankshot").Do("move Ball2 0 0.4 1.1", "move Ball3 0 0.05 1.1", "move Ball1 0 0.03 0", "frames 2");
		Assert.Contains("label \"5\" (scoreStyle)", play.Screen);
		// After the robot is parked, 3000 frames run the clock out. The final 15 includes the 5
		// above, and with the NullSession set by Play the result screen asks to log in.
		play.Do("move Robot 0 0.1 -0.9", "frames 3000");
		Assert.Contains("You scored 15 points", play.Screen);
		Assert.Contains("Login to submit.", play.Screen);
		play.Click("(exitButtonStyle)");
		Assert.Equal("Menu", Host.loadedScene);
	}

	[Fact]
	public void Crossover_ScoresCubbiesZonesParkingAndTheBalancedBridge()
	{
		// The cs2n argument signs in so that the score can be submitted later. The Vertical axis
		// is a shared static, so it is set back to 0 after five frames of driving.
		var play = Play.Field("crossover", "ROBOT SKILLS", "cs2n").Do("axis Vertical 1", "frames 5", "axis Vertical 0");
		Assert.True(Play.Robot.transform.position.z > -0.9f);
		play.Do("move Orange Ball1 -0.4 0.03 0.8", "move Blue Ball1 0.4 0.2 1.0", "frames 3");
		Assert.Contains("label \"3\" (scoreStyle)", play.Screen);
		play.Do("move Robot 0 0.07 0", "frames 3000");
		Assert.Contains("CHECKING BRIDGE FOR BALANCE...", play.Screen);
		play.Do("frames 400").Click("(submitScoreButton)");
		Assert.Contains("You scored 33 points", play.Screen);
		// The error callback is ignored, so a failed lookup leaves submitted null and the
		// comparison with 33 fails.
		float? submitted = null;
		((CS2N)Session.current).GetCompetitionScore("vex-iq-crossover-robot-skills", s => submitted = s, e => { });
		Assert.Equal(33f, submitted);
	}

	[Fact]
	public void InTheZone_RunsTheClockAndTheRobotHoldsThePreloadRing()
	{
		var play = Play.Field("inthezone");
		Assert.Contains("Match Loads Remaining: 24", play.Screen);
		Assert.Contains("label \"1:00\"", play.Screen);
		// Held stores rigidbodies compared by reference, so the preload ring's own body must be
		// the only thing the claw holds at the start.
		Assert.Same(GameObject.Find("Preload Ring").rigidbody, Claw.Held.Single());
	}

	[Fact]
	public void ScoreCard_CountsTheStackAndEndsWithTheFinalScore()
	{
		// Cubes at x -0.15 and -0.05 give a stack count of 2. After 3000 frames the score card
		// pads the final score to two digits, 02.
		var play = Play.Field("nextlevel").Do("move Cube1 -0.15 0.04 0.6", "move Cube2 -0.05 0.04 0.6", "frames 5");
		Assert.Contains("label \"2\" (White20MC)", play.Screen);
		play.Do("frames 3000");
		Assert.Contains("label \"Base Objects:\"", play.Screen);
		Assert.Contains("label \"Final Score:\"", play.Screen);
		Assert.Contains("label \"02\" (White30UL)", play.Screen);
		play.Click("(menuButton)");
		Assert.Equal("Menu", Host.loadedScene);
	}

	[Fact]
	public void Stacking_TakesAHeldObjectIntoAnOpenGoalAndOpensTheGoalAbove()
	{
		var play = Play.Field("nextlevel").Do("hold Cube1", "frames 1");
		StackingGoal[][] goals = Play.Get<StackManager>("Stack").goals;
		Assert.True(goals[0].All(g => g.enableStacking) && !goals[1][0].enableStacking);
		// Subtracting the claw's offset from the robot's position means that moving the robot to
		// this point puts the claw, and so the held cube, on goal [0][0].
		Vector3 at = goals[0][0].transform.position - (Claw.transform.position - Play.Robot.transform.position);
		// Invariant keeps a dot as the decimal separator whatever the test culture, so the move
		// command gets numbers in one fixed format.
		play.Do(Invariant($"move Robot {at.x} {at.y} {at.z}"), "frames 3", "move Cube2 -0.05 0.04 0.6", "frames 3");
		Assert.Empty(Claw.Held);
		Assert.Equal(goals[0][0].transform.position, GameObject.Find("Cube1").transform.position);
		Assert.True(goals[1][0].enableStacking);
		Assert.Equal(2, Play.Get<PlayObjectManager>("Play Object Manager").GetRegularObjectsScored(true));
	}

	[Fact]
	public void KnockOutsAndHanging_CountTheExitAndPinTheHookedRobot()
	{
		var play = Play.Field("nextlevel").Do("move Cube6 0.5 0.04 0.5", "move Robot 0 0.15 0.1", "move Hook 0 0.3 0.2", "frames 2");
		var manager = Play.Get<PlayObjectManager>("Play Object Manager");
		Assert.Equal(1, manager.GetKnockOuts());
		Assert.Equal(2, manager.GetHangingIndex());
		Rigidbody body = Play.Robot.rigidbody;
		Assert.False(body.useGravity);
		// A hung robot has gravity off and is held in place, so after a push and a frame it is
		// exactly where it was moved.
		play.Do("push Robot 1 0 1", "frames 1");
		Assert.Equal(new Vector3(0, 0.15f, 0.1f), Play.Robot.transform.position);
	}

	[Fact]
	public void Rings_GoOntoThePostOneAtATimeAndOntoTheShelfAndTheCatcherFreezesThem()
	{
		// During the 600 frames the claw lets go of the preload ring. That ring and the Red Ring
		// end on the post about 0.025 apart in local height.
		var play = Play.Field("inthezone").Do("move Claw 0.3 0.3 0.6", "move Red Ring 0.3 0.3 0.6", "move Green Ring -0.3 0.3 0.6", "move Blue Ring 0 0.02 0.3", "frames 600");
		Assert.Empty(Claw.Held);
		Post post = Play.Get<Post>("Post");
		Assert.Equal(2, post.totalRingsOn());
		float[] heights = new[] { "Preload Ring", "Red Ring" }.Select(n => GameObject.Find(n).transform.localPosition.y).OrderBy(y => y).ToArray();
		Assert.InRange(heights[0], 0.118f, 0.125f);
		Assert.InRange(heights[1], 0.143f, 0.15f);
		Assert.InRange(GameObject.Find("Green Ring").transform.localPosition.z, 0.118f, 0.125f);
		Assert.True(GameObject.Find("Blue Ring").rigidbody.isKinematic);
	}

	[Fact]
	public void Cascade_PaddlesHitFlipThenTheRingsAreReleasedAndTheTrayTilts()
	{
		// A push of 1 is fast enough to flip the paddles, where the push of 0.2 in RuleTests is
		// not. The last argument of the angle checks is the number of decimal places compared.
		Play.Field("inthezone").Do("move Green Ring 0.5 0.01 -0.5", "push Green Ring 0 0 1", "frames 150");
		Assert.Equal(90f, GameObject.Find("Paddle2").transform.localEulerAngles.x, 2);
		Rigidbody ring = GameObject.Find("Cascade Ring1").rigidbody;
		Assert.False(ring.isKinematic);
		Assert.Equal(new Vector3(0, 0, 5), ring.angularVelocity);
		Assert.Equal(40f, GameObject.Find("Tray").transform.eulerAngles.x, 2);
	}

	[Fact]
	public void FieldBounds_PutBackEatBreakAndFailTheFallenRobot()
	{
		var play = Play.Field("bankshot").Do("move Ball2 0.9 0.03 0", "push Ball2 1 0 0", "move Ball3 -0.5 0.05 1.1", "hold Ball4", "frames 2");
		Rigidbody ball = GameObject.Find("Ball2").rigidbody;
		Assert.Equal(new Vector3(0.5f, 0.5f, -0.2f), ball.transform.position);
		Assert.Equal(Vector3.zero, ball.velocity);
		Assert.True(GameObject.Find("Ball3") == null);
		Assert.True(GameObject.Find("Ball Stand") == null);
		// The fall stops the program only while it runs, so Start comes before the robot is moved
		// below the table.
		play.Do("press Start", "move Robot 0 -0.5 -0.9", "frames 1");
		Assert.Contains("You have fallen off the table", play.Screen);
		Assert.Equal(TEmulatorState.Stopped, RobotCControl.state);
	}

	[Fact]
	public void FloorGoal_ScoresTheTaggedObjectsInside()
	{
		var play = Play.Field("nextlevel").Do("move Cube3 -0.4 0.04 0.2", "move Cube4 -0.35 0.04 0.25", "frames 2");
		Assert.Contains("label \"2\" (White20MC)", play.Screen);
		play.Do("move Cube3 0.4 0.04 -0.6", "frames 2");
		Assert.Contains("label \"1\" (White20MC)", play.Screen);
	}

	[Fact]
	public void ControllerShortcuts_StartTogglesTheProgramAndBackRestarts()
	{
		var play = Play.Field("bankshot").Do("press Start");
		Assert.Equal(TEmulatorState.Running, RobotCControl.state);
		play.Do("press Start");
		Assert.Equal(TEmulatorState.Stopped, RobotCControl.state);
		// The manager is kept so the test can show that Back destroys it (a destroyed Unity object
		// compares equal to null) and that the reload builds a new one.
		var cm = UnityEngine.Object.FindObjectOfType(typeof(ChallengeManager));
		play.Do("press Back", "frames 1");
		Assert.True(cm == null && UnityEngine.Object.FindObjectOfType(typeof(ChallengeManager)) != null);
	}

	[Fact]
	public void Trajectory_StyledByTheLauncherWithItsTooltipByTheMouse()
	{
		var play = Play.Field("bankshot").Do("hover 0");
		Assert.Contains("(grayTraject)", play.Screen);
		Assert.Contains("image trajToolTip at 522,540", play.Screen);
		// The new robot only shows after Back reloads the field, so the launcher's normTraject
		// style is checked after the next frame.
		RobotInfo.current = RobotInfo.List.Lookup("VEX Launchbot IQ");
		Assert.Contains("(normTraject)", play.Do("press Back", "frames 1").Screen);
	}
}
