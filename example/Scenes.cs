// The host's part: the scenes (Splash, Menu, Field) and the placeholder robot models, with the values
// the scenes would give the scripts in the editor. Textures are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Argument matching and the usage line both use these names. Field's switch picks a layout by
	/// them, and its default branch serves "nextlevel".
	/// </summary>
	public static readonly string[] games = { "bankshot", "crossover", "inthezone", "nextlevel" };
	/// <summary>
	/// Set by Start and read later by Field when the field scene loads.
	/// </summary>
	static string game;
	/// <summary>
	/// Guards registration so that a second Start adds no scenes or models again; it only rereads
	/// the arguments and reloads scene 0.
	/// </summary>
	static bool registered;

	/// <summary>Reads the command line, signs in where it says, and loads scene 0.</summary>
	public static bool Start(string[] args)
	{
		// games.Contains serves as the predicate, so the first argument equal to a game name wins.
		// For example, "cs2n crossover" gives "crossover".
		game = args.FirstOrDefault(games.Contains);
		if (game == null)
			return false;
		// Every argument is scanned, so a later sign-in word replaces an earlier one. This runs
		// before LoadScene, so the menu's hasLogin sees the chosen session.
		foreach (string a in args)
			if (a == "cs2n")
				Session.current = new CS2N();
			else if (a.StartsWith("renmeren="))
				Session.current = new RENMEREN(new Version(a.Substring("renmeren=".Length)));
		if (!registered)
		{
			registered = true;
			// The menu and first-level names come from the product file:
			// ChallengeManager.ExitToMenu loads menuLevel, and LevelInfo.Scene.Load loads the
			// level's scene name.
			Host.AddScene("Splash", Splash);
			Host.AddScene(ProductInfo.current.menuLevel, Menu);
			Host.AddScene(ProductInfo.current.levels[0].scene.name, Field);
			// Each entry is length, width and wheel radius. Robots take sizes in turn by i % 4, so
			// a fifth robot reuses the first size.
			float[][] sizes = { new[] { 0.30f, 0.20f, 0.03f }, new[] { 0.28f, 0.24f, 0.032f }, new[] { 0.36f, 0.22f, 0.035f }, new[] { 0.32f, 0.18f, 0.025f } };
			for (int i = 0; i < RobotInfo.List.Count; i++)
				Robot(RobotInfo.List[i].model, sizes[i % sizes.Length]);
		}
		Host.LoadScene(0);
		return true;
	}

	/// <summary>
	/// Blank placeholder texture, 64 by 64 unless a size is given.
	/// </summary>
	static Texture2D Texture(string name, int width = 64, int height = 64)
	{
		return new Texture2D(width, height) { name = name };
	}

	/// <summary>
	/// Coordinates are world positions even under a parent. A child made with its parent's x, y and
	/// z, such as a Ring Collider, therefore sits exactly on the parent.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z, Transform parent = null, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.parent = parent;
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// Solid unless trigger is true; goals and zones pass true so bodies can enter them.
	/// </summary>
	static BoxCollider Box(GameObject g, float x, float y, float z, bool trigger = false)
	{
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>A box body on wheels, with RobotControl, a claw in front and a hook on top.</summary>
	static void Robot(string model, float[] size)
	{
		float length = size[0], width = size[1], radius = size[2];
		// RobotInfo gives the model name, and ChallengeManager, RobotPreview and RobotStats load
		// robots by that same name.
		GameObject root = Host.CreateModel(model);
		root.name = "Robot";
		// The root body is what InputController and the push command set velocity on.
		Rigidbody body = root.AddComponent<Rigidbody>();
		// RobotCollisionBehaviour counts a collider as the robot's only when its root holds
		// RobotControl. CalculateBounds also reads the child colliders made below.
		root.AddComponent<RobotControl>();
		// The body centre is radius + 0.05 high and the box is 0.1 tall, so its underside sits at
		// wheel-axle height. For the first size, the centre is at 0.08 and the underside at 0.03.
		Box(Make("Body", 0, radius + 0.05f, 0, root.transform), width, 0.1f, length);
		// Four wheels sit at x = ±width/2 and z = ±length/3. For 0.30 by 0.20, that gives x ±0.10
		// and z ±0.10.
		foreach (float x in new[] { -width / 2, width / 2 })
			foreach (float z in new[] { -length / 3, length / 3 })
				Make("Wheel", x, radius, z, root.transform).AddComponent<WheelCollider>().radius = radius;
		// The claw sits at the front edge (z = length/2). HoldObject.Update moves held bodies onto
		// this point, and it is the first HoldObject the hold command finds.
		Make("Claw", 0, radius + 0.05f, length / 2, root.transform).AddComponent<HoldObject>();
		// NextLevelHangingScore treats the robot as hanging only while a PhysicsHook below the
		// robot reports isHooked.
		GameObject hook = Make("Hook", 0, radius + 0.2f, 0, root.transform);
		Box(hook, 0.04f, 0.04f, 0.04f, true);
		PhysicsHook physicsHook = hook.AddComponent<PhysicsHook>();
		physicsHook.slider = physicsHook.mainBot = body;
		physicsHook.weightless = new[] { body };
	}

	static void Splash()
	{
		var g = new GameObject("Splash");
		// The splash object carries RBC beside Splash, with blank banners.
		g.AddComponent<RBC>();
		Splash splash = g.AddComponent<Splash>();
		splash.RVWBanner = Texture("RVWBanner");
		splash.gameNameBanner = Texture("gameNameBanner");
		splash.splashImage = Texture("splashImage");
	}

	static void Menu()
	{
		// RobotPreview fills this object with the chosen robot's model while it is enabled.
		Make("Robot Preview", 0, 0, 0).AddComponent<RobotPreview>();
		new GameObject("Preview Camera").AddComponent<Camera>();
		var menu = new GameObject("Menu");
		menu.AddComponent<ChooseRobot>().robotButtonRect = new Rect(20, 60, 250, 440);
		menu.AddComponent<ChooseGameMode>();
		ChooseStartingPoint startPoints = menu.AddComponent<ChooseStartingPoint>();
		startPoints.spRect = new Rect(0, 0, 485, 320);
		// Two start-point rectangles inside the 485 by 320 spRect.
		startPoints.startpoints = new[] { new Rect(220, 270, 40, 40), new Rect(220, 10, 40, 40) };
		MenuNavigation navigation = menu.AddComponent<MenuNavigation>();
		// Reads the session Start set from the arguments.
		navigation.hasLogin = Session.current.IsOnline();
		navigation.gameLogo = Texture("gameLogo");
		navigation.RVWBanner = Texture("RVWBanner");
		navigation.chooseRobotButtonRect = new Rect(20, 540, 197, 44);
		navigation.chooseGameModeButtonRect = new Rect(217, 540, 197, 44);
		navigation.chooseStartPointButtonRect = new Rect(414, 540, 197, 44);
		navigation.chooseStartButtonRect = new Rect(640, 540, 140, 44);
		navigation.backButtonRect = new Rect(10, 10, 60, 40);
		navigation.settingsButtonRect = new Rect(740, 10, 50, 40);
		navigation.SettingsWindowAreaRect = new Rect(200, 100, 400, 300);
		navigation.settingContentRect = new Rect(10, 50, 380, 240);
		navigation.closeButton2Rect = new Rect(560, 100, 40, 40);
	}

	static void Field()
	{
		var cm = new GameObject("Challenge Manager").AddComponent<ChallengeManager>();
		// ChallengeManager finds the start by the start point's name from the product file, so
		// these objects are used only when their names match it.
		Make("spnear", 0, 0, -0.9f);
		Make("spfar", 0, 0, 0.9f);
		// Made after the Challenge Manager, which InputController's Awake looks up.
		new GameObject("Input Controller").AddComponent<InputController>();
		new GameObject("Controller Shortcuts").AddComponent<ResetSimulationController>();
		// The box is 0.1 tall and centred at -0.05, so the floor's top is at y = 0. The field is
		// 1.3 wide and 2.5 long.
		GameObject floor = Make("Floor", 0, -0.05f, 0);
		Box(floor, 1.3f, 0.1f, 2.5f);
		switch (game)
		{
			case "bankshot": BankShot(); break;
			case "crossover": Crossover(floor); break;
			case "inthezone": InTheZone(); break;
			default: NextLevel(); break;
		}
	}

	static GameObject Ball(string name, float x, float z)
	{
		// Centred at 0.03, a 0.06 box rests on the floor top.
		GameObject ball = Make(name, x, 0.03f, z, null, "Grabbable");
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<HeldObject>();
		return ball;
	}

	static void BankShot()
	{
		HighGoal high = Make("High Goal", 0, 0.3f, 1.1f).AddComponent<HighGoal>();
		Box(high.gameObject, 0.3f, 0.4f, 0.2f, true);
		LowGoal low = Make("Low Goal", 0, 0.05f, 1.1f).AddComponent<LowGoal>();
		Box(low.gameObject, 0.3f, 0.1f, 0.2f, true);
		Box(Make("Clean Zone", 0.45f, 0.05f, 0), 0.2f, 0.1f, 0.4f, true).gameObject.AddComponent<CleanSlate>();
		var balls = new List<GameObject>();
		// Each pair is x and z. The names run Ball1 to Ball4 from the list's count.
		foreach (var p in new[] { new[] { 0.45f, 0 }, new[] { -0.3f, 0 }, new[] { -0.3f, 0.4f }, new[] { 0.3f, -0.5f } })
		{
			GameObject ball = Ball("Ball" + (balls.Count + 1), p[0], p[1]);
			Box(ball, 0.06f, 0.06f, 0.06f);
			ball.AddComponent<BallValue>();
			ball.AddComponent<BoundPosition>();
			balls.Add(ball);
		}
		Box(Make("Ball Eater", -0.5f, 0.05f, 1.1f), 0.1f, 0.1f, 0.1f, true).gameObject.AddComponent<BallEater>();
		// The stand is placed at the fourth ball's spot (0.3, -0.5) and is given that ball.
		Make("Ball Stand", 0.3f, 0, -0.5f).AddComponent<BreakForce>().ball = balls[3].transform;
		Make("Table Edge", 0, -0.1f, 0).AddComponent<CheckEdge>();
		TrajectoryVIZ trajectory = new GameObject("Trajectory").AddComponent<TrajectoryVIZ>();
		trajectory.robotWithLauncher = "Launchbot";
		trajectory.trajToolTip = Texture("trajToolTip", 200, 100);
		trajectory.trajectoryButtonRect = new Rect(720, 520, 64, 64);
		BankShotGame bankShot = new GameObject("Bank Shot").AddComponent<BankShotGame>();
		bankShot.hg = high;
		bankShot.lg = low;
		bankShot.robotSwitchBG = new GameObject("Robot Switch Background").AddComponent<GUITexture>();
		bankShot.background = Texture("background", 200, 80);
		bankShot.noJoysticksImage = Texture("noJoysticksImage", 300, 200);
		bankShot.joystickAllounceOveride = true;
		bankShot.switchBtnRect = new Rect(10, 540, 50, 50);
		bankShot.switchWndRect = new Rect(100, 0, 600, 600);
	}

	static void Crossover(GameObject floor)
	{
		// The ramp keeps this floor check, which tracks robot colliders touching the floor.
		RobotCollisionDetection floorCheck = floor.AddComponent<RobotCollisionDetection>();
		GameObject bridge = Make("Bridge", 0, 0.05f, 0);
		Box(bridge, 0.5f, 0.04f, 0.6f);
		bridge.AddComponent<HingeJoint>();
		bridge.AddComponent<RobotCollisionDetection>();
		RampPhysics ramp = bridge.AddComponent<RampPhysics>();
		ramp.floorCheck = floorCheck;
		CubbyHole cubby = Make("Cubby", 0.4f, 0.2f, 1.0f).AddComponent<CubbyHole>();
		cubby.value = 2;
		for (int i = 0; i < 3; i++)
		{
			// Three goals at x 0.3, 0.4 and 0.5 under the cubby; the middle one takes blue and the
			// others orange.
			GameObject goal = Make("Cubby Goal" + (i + 1), 0.3f + 0.1f * i, 0.2f, 1.0f, cubby.transform);
			Box(goal, 0.08f, 0.08f, 0.08f, true);
			goal.AddComponent<MagicGoal>().color = i == 1 ? BallAttribute.Ball.blue : BallAttribute.Ball.orange;
		}
		var zones = new List<ScoreZone>();
		foreach (var color in new[] { BallAttribute.Ball.orange, BallAttribute.Ball.blue })
		{
			// The orange zone is at (-0.4, 0.8) and the blue zone at (0.4, -0.6).
			GameObject zone = Make(color == BallAttribute.Ball.orange ? "Orange Zone" : "Blue Zone", color == BallAttribute.Ball.orange ? -0.4f : 0.4f, 0.02f, color == BallAttribute.Ball.orange ? 0.8f : -0.6f);
			Box(zone, 0.3f, 0.04f, 0.4f, true);
			ScoreZone scoreZone = zone.AddComponent<ScoreZone>();
			scoreZone.color = color;
			zones.Add(scoreZone);
		}
		for (int i = 0; i < 4; i++)
		{
			// For i = 0..3 this makes Orange Ball1, Blue Ball1, Orange Ball2 and Blue Ball2. The
			// first two sit at x -0.45 and the others at 0.45, with z = -0.45, -0.15, 0.15, 0.45.
			GameObject ball = Ball((i % 2 == 0 ? "Orange" : "Blue") + " Ball" + (i / 2 + 1), i < 2 ? -0.45f : 0.45f, 0.3f * i - 0.45f);
			ball.AddComponent<BallAttribute>().color = i % 2 == 0 ? BallAttribute.Ball.orange : BallAttribute.Ball.blue;
			Box(ball, 0.06f, 0.06f, 0.06f);
			// A second, "Ball"-tagged collider is added as a child at the ball's own position.
			Box(Make("Ball Collider", ball.transform.position.x, 0.03f, ball.transform.position.z, ball.transform, "Ball"), 0.06f, 0.06f, 0.06f);
		}
		Crossover crossover = new GameObject("Crossover").AddComponent<Crossover>();
		crossover.cubs.Add(cubby);
		crossover.sz = zones;
		crossover.rampLogic = ramp;
		crossover.robotSwitchBG = new GameObject("Robot Switch Background").AddComponent<GUITexture>();
		crossover.background = Texture("background", 200, 80);
		crossover.noJoysticksImage = Texture("noJoysticksImage", 300, 200);
		crossover.joystickAllounceOveride = true;
		crossover.countDownRect = new Rect(0, 0, 300, 120);
		crossover.switchBtnRect = new Rect(10, 540, 50, 50);
		crossover.switchWndRect = new Rect(100, 0, 600, 600);
		crossover.fieldRect = new Rect(0, 0, 512, 512);
		crossover.SPRects = new[] { new Rect(16, 16, 224, 214), new Rect(272, 16, 224, 214) };
		crossover.switchButtonRect = new Rect(100, 540, 192, 64);
		crossover.cancelButtonRect = new Rect(300, 540, 192, 64);
	}

	static GameObject Ring(string name, RingColor color, float x, float y, float z, Transform parent = null)
	{
		GameObject ring = Make(name, x, y, z, parent, "Grabbable");
		ring.AddComponent<Rigidbody>();
		ring.AddComponent<HeldObject>();
		ring.AddComponent<Ring>().color = color;
		// The collider child shares the ring's world position, because Make takes world
		// coordinates.
		Box(Make("Ring Collider", x, y, z, ring.transform), 0.08f, 0.02f, 0.08f);
		return ring;
	}

	static void InTheZone()
	{
		Post post = Make("Post", 0.3f, 0, 0.6f).AddComponent<Post>();
		// The channel is a child of the post, 0.3 above it.
		GameObject channel = Make("Ring Channel", 0.3f, 0.3f, 0.6f, post.transform);
		Box(channel, 0.1f, 0.1f, 0.1f, true);
		channel.AddComponent<RingChannel>().post = post;
		Post shelf = Make("Shelf", -0.3f, 0, 0.6f).AddComponent<Post>();
		GameObject shelfChannel = Make("Shelf Channel", -0.3f, 0.3f, 0.6f, shelf.transform);
		Box(shelfChannel, 0.1f, 0.1f, 0.1f, true);
		shelfChannel.AddComponent<RingChannelShelf>().shelf = shelf;
		Box(Make("Ring Catcher", 0, 0.02f, 0.3f), 0.2f, 0.04f, 0.2f, true).gameObject.AddComponent<ObjectCatcher>();
		Ring("Red Ring", RingColor.red, -0.4f, 0.01f, -0.3f);
		Ring("Blue Ring", RingColor.blue, -0.4f, 0.01f, 0);
		Ring("Green Ring", RingColor.green, 0.5f, 0.01f, -0.6f);
		// The preload ring is made at the origin, kept by the game and registered with the host
		// under its own name.
		GameObject preload = Ring("Preload Ring", RingColor.red, 0, 0, 0);
		Host.AddModel(preload.name, preload);

		CascadeRelease cascade = new GameObject("Cascade").AddComponent<CascadeRelease>();
		for (int i = 0; i < 2; i++)
		{
			// Paddles at z -0.2 and 0.2.
			GameObject paddle = Make("Paddle" + (i + 1), 0.5f, 0.01f, -0.2f + 0.4f * i);
			Box(paddle, 0.1f, 0.02f, 0.02f);
			cascade.paddles[i] = paddle.AddComponent<CascadePaddle>();
		}
		cascade.tray = Make("Tray", 0.55f, 0.1f, 0).transform;
		// Cascade Ring1 and Ring2 sit at z -0.05 and 0.05. TorqueForce keeps them kinematic until
		// Release, which then applies the torque set below.
		cascade.rings = new[] { 1, 2 }.Select(i => Ring("Cascade Ring" + i, RingColor.green, 0.55f, 0.12f, 0.1f * i - 0.15f).AddComponent<TorqueForce>()).ToArray();
		foreach (TorqueForce ring in cascade.rings)
			ring.torque = new Vector3(0, 0, 5);

		InTheZone zone = new GameObject("In The Zone").AddComponent<InTheZone>();
		zone.preload = preload;
		zone.compSkin = new GUISkin();
		zone.noJoysticksImage = Texture("noJoysticksImage", 300, 200);
	}

	static void NextLevel()
	{
		var objects = new GameObject("Play Objects").transform;
		var cubes = new List<GameObject>();
		for (int i = 0; i < 6; i++)
		{
			// Six cubes run from x -0.45 to 0.45 in steps of 0.18; the last two (i = 4 and 5) are
			// bonus.
			GameObject cube = Make("Cube" + (i + 1), -0.45f + 0.18f * i, 0.04f, -0.3f, objects, "Grabbable");
			Box(cube, 0.08f, 0.08f, 0.08f);
			cube.AddComponent<Rigidbody>();
			cube.AddComponent<HeldObject>();
			cube.AddComponent<PlayObject>().isBonus = i >= 4;
			Box(Make("Core", cube.transform.position.x, 0.04f, -0.3f, cube.transform), 0.04f, 0.04f, 0.04f);
			cubes.Add(cube);
		}
		StackManager stack = new GameObject("Stack").AddComponent<StackManager>();
		var rows = new Transform[4][];
		// Rows hold 4, 3, 2 and 1 goals. Each row moves 0.05 in x and 0.08 up, so a goal sits over
		// the gap between two below: row 0 spans -0.15..0.15, row 1 spans -0.1..0.1, and row 3 is
		// at x 0, y 0.28.
		for (int row = 0; row < 4; row++)
		{
			rows[row] = new Transform[4 - row];
			for (int i = 0; i < 4 - row; i++)
			{
				GameObject goal = Make("Goal " + row + "-" + i, -0.15f + 0.05f * row + 0.1f * i, 0.04f + 0.08f * row, 0.6f);
				Box(goal, 0.08f, 0.06f, 0.08f, true);
				// Only the bottom row counts as base level.
				goal.AddComponent<StackingGoal>().baseLevel = row == 0;
				rows[row][i] = goal.transform;
			}
		}
		stack.baseObjects = rows[0];
		stack.elevation1 = rows[1];
		stack.elevation2 = rows[2];
		stack.elevation3 = rows[3];

		// The knock-out zone sits on Cube6 (x 0.45) and watches that cube's own box collider.
		GameObject knockOut = Make("Knock-out Zone", cubes[5].transform.position.x, 0.04f, -0.3f);
		Box(knockOut, 0.12f, 0.12f, 0.12f, true);
		ExitTrigger exit = knockOut.AddComponent<ExitTrigger>();
		exit.exitC = cubes[5].collider;
		Box(Make("Hang Bar", 0, 0.3f, 0.2f, null, "HangBar"), 1.2f, 0.02f, 0.05f);
		NextLevelHangingScore hanging = new GameObject("Hanging").AddComponent<NextLevelHangingScore>();
		// A robot whose lowest point is below 0.1 scores floor, below 0.25 scores med, and
		// otherwise scores high.
		hanging.medHeight = 0.1f;
		hanging.highHeight = 0.25f;
		PlayObjectManager manager = new GameObject("Play Object Manager").AddComponent<PlayObjectManager>();
		manager.knockOuts = new[] { exit };
		manager.hanging = hanging;
		FloorGoal floorGoal = Box(Make("Floor Goal", -0.4f, 0.04f, 0.2f), 0.3f, 0.08f, 0.3f, true).gameObject.AddComponent<FloorGoal>();

		NextLevel nextLevel = new GameObject("Next Level").AddComponent<NextLevel>();
		nextLevel.compSkin = new GUISkin();
		nextLevel.noJoysticksImage = Texture("noJoysticksImage", 300, 200);
		nextLevel.cs2nCompetitionIDs = new[] { "nextlevel-programming-skills", "nextlevel-robot-skills" };
		// Each score row is a count times these points. The hanging row counts once with
		// hangingPoints at the hang index, so a med hang adds 5.
		nextLevel.regularPoints = 2;
		nextLevel.regularBasePoints = 1;
		nextLevel.bonusPoints = 4;
		nextLevel.bonusBasePoints = 2;
		nextLevel.knockOutPoints = 1;
		nextLevel.hangingPoints = new[] { 0, 2, 5, 10 };
		nextLevel.floorGoal = floorGoal;
		nextLevel.floorGoalPoints = 1;
	}
}
