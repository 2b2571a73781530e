/*
 * Checks the rules, branches and failure paths behind the jobs, using the same Play harness and
 * commands as JobTests. Some tests call game methods directly, such as GetDestination,
 * getPointValue and GetCompetitionScore, or build objects in code to reach cases the field does
 * not set up by itself. One test runs the program as a separate process so that its command line
 * is parsed for real.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths the jobs rest on.</summary>
public class RuleTests
{
	[Fact]
	public void Splash_AnOlderDownloadOffersNoUpdateAndTheMenuIsEnteredOnlyOnce()
	{
		// 1.0 is older than 1.2.0, so no offer appears, yet the splash still enters the menu.
		// Loading scene 0 again must then stay on the splash, because the auto-kick static (which
		// Play resets) is already set.
		var play = new Play("bankshot", "renmeren=1.0").Do("frames 1");
		Assert.DoesNotContain("NEW VERSION", play.Screen);
		Assert.Equal("Menu", Host.loadedScene);
		Application.LoadLevel(0);
		play.Do("frames 3");
		Assert.Equal("Splash", Host.loadedScene);
	}

	[Fact]
	public void CommandLine_UnknownWordsAreIgnoredAndAutoloadgameLoadsTheLevel()
	{
		// The unknown word is skipped and autoloadgame goes straight to the field. There the
		// switch button of PROGRAMMING SKILLS is drawn.
		string text = Play.Process("bankshot nosuchword programming_skills autoloadgame", "frames 2\nscreen\nquit\n");
		Assert.Contains("(switchBtnStyle)", text);
	}

	[Fact]
	public void Menu_BackSignsOutAndReturnsToTheSplash()
	{
		var play = new Play("bankshot", "cs2n").Do("frames 2").Click("(backButton)");
		Assert.IsType<NullSession>(Session.current);
		Assert.Equal("Splash", Host.loadedScene);
	}

	[Fact]
	public void BankShot_AHighGoalBallIsNotCountedByTheLowGoalAndParkingWaitsForTheSecondHalf()
	{
		// Ball2 passes the high goal, then is lowered to the low goal's height, and only the 3
		// counts. Parking is in place from the start but adds its 10 only after 1500 frames,
		// giving 13.
		var play = Play.Field("bankshot").Do("move Ball2 0 0.15 1.1", "frames 1", "move Ball2 0 0.11 1.1", "move Robot 0 0.1 -0.9", "frames 2");
		Assert.Contains("label \"3\" (scoreStyle)", play.Screen);
		play.Do("frames 1500");
		Assert.Contains("label \"13\" (scoreStyle)", play.Screen);
	}

	[Fact]
	public void BankShot_TheResetWindowTakesOffWhatTheRobotHoldsAndResetsItOnTheChosenPoint()
	{
		// Click 3 chooses a start point in the reset window, spfar by the later check. RESET ROBOT
		// then places the robot at z 0.9 and releases Ball2 free and non-kinematic at z 0.06.
		var play = Play.Field("bankshot", "PROGRAMMING SKILLS").Do("hold Ball2").Click("(switchBtnStyle)").Do("click 3").Click("RESET ROBOT").Do("frames 1");
		Rigidbody ball = GameObject.Find("Ball2").rigidbody;
		Assert.True(ball.GetComponent<HeldObject>().owner == null && !ball.isKinematic);
		Assert.Equal(0.06f, ball.transform.position.z, 3);
		Assert.Equal(0.9f, Play.Robot.transform.position.z);
		Assert.Equal("spfar", LevelInfo.currentStartingPoint.name);
	}

	[Fact]
	public void JoystickRule_InProgrammingSkillsAJoystickPausesTheProgramAndWarns()
	{
		// ROBOT SKILLS allows a joystick, so the program keeps running with no warning. The same
		// steps in PROGRAMMING SKILLS pause it and draw the warning.
		var play = Play.Field("bankshot").Do("press Start", "joystick on", "frames 1");
		Assert.Equal(TEmulatorState.Running, RobotCControl.state);
		Assert.DoesNotContain("noJoysticksImage", play.Screen);
		play = Play.Field("bankshot", "PROGRAMMING SKILLS").Do("press Start", "joystick on", "frames 1");
		Assert.Equal(TEmulatorState.Paused, RobotCControl.state);
		Assert.Contains("box noJoysticksImage", play.Screen);
		play.Do("joystick off", "frames 1");
		Assert.DoesNotContain("noJoysticksImage", play.Screen);
	}

	[Fact]
	public void Crossover_AZoneSkipsABallTheRobotTouchesAndKeepsOneWithAColliderStillInside()
	{
		// A ball that the robot holds while in the zone is skipped, so the zone scores 0. A free
		// ball placed inside then scores 1.
		var play = Play.Field("crossover").Do("hold Orange Ball1", "move Robot -0.4 -0.06 0.35", "frames 2", "move Robot -0.4 -0.06 0.55", "frames 3");
		var zone = Play.Get<ScoreZone>("Orange Zone");
		Assert.Equal(0, zone.getPointValue());
		play.Do("move Orange Ball2 -0.35 0.03 0.92", "frames 2");
		Assert.Equal(1, zone.getPointValue());
		// A ball of two colliders stays counted while one of them is still inside.
		Transform ball = GameObject.Find("Orange Ball2").transform;
		// The child collider has no body of its own, so attachedRigidbody gives the ball's body
		// and the zone treats it as part of the same ball. It sits 0.1 behind in z, so with the
		// ball at 1.05 it is still at 0.95 and inside; at 1.2 both are out.
		var second = new GameObject("Ball Collider2") { tag = "Ball" };
		second.transform.parent = ball;
		second.transform.position = ball.position - new Vector3(0, 0, 0.1f);
		second.AddComponent<BoxCollider>().size = new Vector3(0.06f, 0.06f, 0.06f);
		play.Do("frames 2", "move Orange Ball2 -0.35 0.03 1.05", "frames 2");
		Assert.Equal(1, zone.getPointValue());
		play.Do("move Orange Ball2 -0.35 0.03 1.2", "frames 2");
		Assert.Equal(0, zone.getPointValue());
	}

	[Fact]
	public void Crossover_AnUnbalancedBridgeFailsTheCheck()
	{
		var play = Play.Field("crossover").Do("move Robot 0 0.07 0", "turn Bridge 20 0 0", "frames 3310");
		Assert.Contains("label \"Fail\"", play.Screen);
		play.Do("frames 100");
		Assert.Contains("You scored 5 points", play.Screen);
	}

	[Fact]
	public void Crossover_ProgrammingSkillsIsNotDrivenAndTheResetRobotParks()
	{
		var play = Play.Field("crossover", "PROGRAMMING SKILLS").Do("axis Vertical 1", "frames 5", "axis Vertical 0", "hold Blue Ball2");
		GameObject old = Play.Robot;
		Assert.Equal(-0.9f, old.transform.position.z);
		play.Click("(switchBtnStyle)").Click("RESET ROBOT");
		// RESET ROBOT destroys the old robot and builds a new one, so the kept reference compares
		// equal to null.
		Assert.True(old == null && Play.Robot != null);
		Assert.Equal(0.06f, GameObject.Find("Blue Ball2").transform.position.z, 3);
		play.Do("frames 1650", "move Robot 0 0.07 0", "frames 2");
		Assert.Contains("label \"5\" (scoreStyle)", play.Screen);
	}

	[Fact]
	public void RampPhysics_TheSpringFollowsTheBridgeAngle()
	{
		var play = Play.Field("crossover").Do("frames 60");
		var hinge = Play.Get<HingeJoint>("Bridge");
		// Each band is bridge angle, expected spring and expected target. At ±15 the spring is 10
		// pulling to ±30, at 5 it is 10 toward 0, and at 1 it is 30 toward 0.
		foreach (var band in new[] { new[] { 15f, 10f, 30f }, new[] { -15f, 10f, -30f }, new[] { 5f, 10f, 0f }, new[] { 1f, 30f, 0f } })
		{
			play.Do("turn Bridge " + band[0] + " 0 0", "frames 1");
			Assert.Equal(band[1], hinge.spring.spring);
			Assert.Equal(band[2], hinge.spring.targetPosition);
		}
	}

	[Fact]
	public void InTheZone_AJoystickOrTimeUpPausesTheProgramAndTheHighScoreIsChecked()
	{
		var play = Play.Field("inthezone", "PROGRAMMING SKILLS", "cs2n").Do("press Start", "joystick on", "frames 1");
		Assert.Equal(TEmulatorState.Paused, RobotCControl.state);
		Assert.Contains("box noJoysticksImage", play.Screen);
		// After the joystick is removed, Start is pressed twice and 3000 frames reach time-up.
		// Time-up pauses the program and submits the score, 0.
		play.Do("joystick off", "press Start", "press Start", "frames 3000");
		Assert.Equal(TEmulatorState.Paused, RobotCControl.state);
		Assert.Contains("SUBMITTED SCORE: 0", play.output.ToString());
	}

	[Fact]
	public void ScoreCard_SubmitsWithTheTimeTieBreakerAndReportsTheHighScore()
	{
		// One cube scores 1 point, and the submitted value lies between 1.59 and 1.6 because the
		// time tie-breaker is added as a fraction. The reload then shows the stored best as 1.
		var play = Play.Field("nextlevel", "ROBOT SKILLS", "cs2n").Do("move Cube1 -0.15 0.04 0.6", "frames 3000").Click("(submitButton)");
		Assert.Contains("OpenURL https://competitions.invalid/submit/nextlevel-robot-skills", play.output.ToString());
		float? best = null;
		((CS2N)Session.current).GetCompetitionScore("nextlevel-robot-skills", s => best = s, e => { });
		Assert.InRange(best.Value, 1.59f, 1.6f);
		Application.LoadLevel("Field");
		play.Do("frames 3002");
		Assert.Contains("High score is 1", play.Screen);
	}

	[Fact]
	public void MatchDrivers_SignedInTheScoreIsSubmittedToTheLevelsCompetition()
	{
		foreach (var game in new[] { new[] { "bankshot", "vexiq-bankshot-Rskills-2015-16" }, new[] { "crossover", "vex-iq-crossover-robot-skills" } })
		{
			var play = Play.Field(game[0], "ROBOT SKILLS", "cs2n").Do("frames 3000").Click("(submitScoreButton)");
			Assert.Contains("OpenURL https://competitions.invalid/submit/" + game[1], play.output.ToString());
		}
	}

	[Fact]
	public void ScoreCard_ProgrammingSkillsBlocksManualDriveAndJoysticks()
	{
		var play = Play.Field("nextlevel", "PROGRAMMING SKILLS").Do("axis Vertical 1", "joystick on", "frames 5");
		Assert.Equal(new Vector3(0, 0, -0.9f), Play.Robot.transform.position);
		Assert.Contains("box noJoysticksImage", play.Screen);
	}

	[Fact]
	public void Stacking_AnUpperGoalOpensOnlyOverTwoStackedOnes()
	{
		// Cubes at x -0.15 and 0.05 leave a gap at -0.05, so no upper goal opens. Filling the gap
		// with Cube3 opens the two upper goals over adjacent pairs, but not the third goal or the
		// row above.
		var play = Play.Field("nextlevel").Do("move Cube1 -0.15 0.04 0.6", "move Cube2 0.05 0.04 0.6", "frames 3");
		StackingGoal[][] goals = Play.Get<StackManager>("Stack").goals;
		Assert.DoesNotContain(goals[1], g => g.enableStacking);
		play.Do("move Cube3 -0.05 0.04 0.6", "frames 3");
		Assert.True(goals[1][0].enableStacking && goals[1][1].enableStacking && !goals[1][2].enableStacking);
		Assert.False(goals[2][0].enableStacking);
	}

	[Fact]
	public void Post_AFullPostTakesNoMoreAndUniformNeedsTwoOfOneColour()
	{
		var play = Play.Field("inthezone");
		Post post = Play.Get<Post>("Post"), shelf = Play.Get<Post>("Shelf");
		// GetDestination reserves places without moving any ring. One red and one blue on the
		// shelf are not uniform, while six reds make the post full and uniform, and a seventh gets
		// -1.
		shelf.GetDestination(RingColor.red);
		Assert.False(shelf.isUniform());
		shelf.GetDestination(RingColor.blue);
		Assert.False(shelf.isUniform());
		for (int i = 0; i < 6; i++)
			post.GetDestination(RingColor.red);
		Assert.True(post.isUniform());
		Assert.Equal(-1f, post.GetDestination(RingColor.red));
		// The full post takes no more rings, so the Blue Ring stays at y 0.3 and the count remains
		// 6.
		play.Do("move Red Ring 0.3 0.3 0.6", "frames 2", "move Blue Ring 0.3 0.3 0.6", "frames 50");
		Assert.Equal(0.3f, GameObject.Find("Blue Ring").transform.position.y, 3);
		Assert.Equal(6, post.totalRingsOn());
	}

	[Fact]
	public void Cascade_ASlowHitDoesNotFlipAPaddle()
	{
		// A push of 0.2 is too slow to flip Paddle1, so the cascade ring stays kinematic.
		Play.Field("inthezone").Do("move Green Ring 0.5 0.01 -0.5", "push Green Ring 0 0 0.2", "frames 100");
		Assert.False(Play.Get<CascadePaddle>("Paddle1").hasFlipped);
		Assert.True(GameObject.Find("Cascade Ring1").rigidbody.isKinematic);
	}
}
