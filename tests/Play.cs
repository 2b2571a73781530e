using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example from its start, in this process, as a new run of the program: the statics a
/// new process would have, then the example's scene 0 and its commands.
/// </summary>
public class Play
{
	public readonly StringWriter output = new StringWriter();

	public Play(params string[] args)
	{
		typeof(Splash).GetField("bAutoKickedIntoMenuAlready", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		RobotInfo.current = RobotInfo.List[0];
		LevelInfo.current = ProductInfo.current.levels[0];
		LevelInfo.currentStartingPoint = null;
		Session.current = new NullSession();
		PlatformInfo.current = new PlatformInfo();
		RobotCControl.StopProgram();
		Options.graphicsQualityLevel = 0;
		Host.joystickConnected = false;
		Host.SetAxis("Vertical", 0);
		Console.SetOut(output);
		Assert.True(Scenes.Start(args));
	}

	/// <summary>Straight into the field, with the level chosen as the menu or RBC would.</summary>
	public static Play Field(string game, string level = "ROBOT SKILLS", string session = null)
	{
		var play = (session == null ? new Play(game) : new Play(game, session)).Do("frames 1");
		LevelInfo.current = ProductInfo.current.levels.Lookup(level);
		LevelInfo.current.scene.Load();
		return play.Do("frames 2");
	}

	public Play Do(params string[] commands)
	{
		foreach (string c in commands)
			Program.Command(c);
		return this;
	}

	public string Screen { get { return Host.Screen(); } }

	/// <summary>Clicks the first control of the last pass whose line holds the text.</summary>
	public Play Click(string text)
	{
		string line = Screen.Split('\n').First(l => l.StartsWith("[") && l.Contains(text));
		return Do("click " + Regex.Match(line, @"\d+").Value);
	}

	public static T Get<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static GameObject Robot
	{
		get { return ((ChallengeManager)UnityEngine.Object.FindObjectOfType(typeof(ChallengeManager))).currentRobot; }
	}

	/// <summary>The example as its own process, as the README starts it.</summary>
	public static string Process(string args, string commands)
	{
		var start = new ProcessStartInfo("dotnet", typeof(Program).Assembly.Location + " " + args)
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true
		};
		using (var p = System.Diagnostics.Process.Start(start))
		{
			p.StandardInput.Write(commands);
			p.StandardInput.Close();
			string text = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return text;
		}
	}
}
