// The host's part: registers the scenes and robot models that the engine's editor would have saved,
// loads scene 0 and plays the user from standard input, one command a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Sets up the game from the command line, then reads standard input one line at a time and carries
/// out each line as a command.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		// Start returns false when no argument exactly matches one of Scenes.games; the usage line
		// then lists those names, and nothing is loaded.
		if (!Scenes.Start(args))
		{
			Console.WriteLine("usage: GAME [words of src/RBC.cs] [cs2n | renmeren=VERSION], GAME one of: " + string.Join(", ", Scenes.games));
			return;
		}
		string line;
		// Reading stops when input ends, when Command returns false for "quit", or when
		// Host.quitRequested is set. The flag is tested before each read, so a quit requested
		// during a frame does not wait for another line.
		while (!Host.quitRequested && (line = Console.ReadLine()) != null && Command(line)) { }
	}

	/// <summary>Carries out one command; false for quit.</summary>
	public static bool Command(string line)
	{
		// RemoveEmptyEntries drops the empty words that repeated spaces would make, so a blank or
		// all-space line yields zero words and is skipped.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return true;
		// rest is used by "where" and "hold", whose whole argument is an object name; rejoining
		// with single spaces lets "Red   Ring" find "Red Ring".
		string rest = string.Join(" ", w.Skip(1));
		try
		{
			switch (w[0])
			{
				case "quit":
					return false;
				case "frames":
					// Runs the given number of frames, stopping early once a quit is requested;
					// zero or a negative count runs none.
					for (int i = int.Parse(w[1]); i > 0 && !Host.quitRequested; i--)
						Host.Frame();
					break;
				case "screen":
					Console.WriteLine(Host.Screen());
					break;
				case "click":
					// One frame follows each click, hover and press.
					Host.Click(int.Parse(w[1]));
					Host.Frame();
					break;
				case "hover":
					Host.Hover(int.Parse(w[1]));
					Host.Frame();
					break;
				case "press":
					Host.Press(w[1]);
					Host.Frame();
					break;
				case "joystick":
					// Any word but "on" disconnects the joystick.
					Host.joystickConnected = w[1] == "on";
					break;
				case "axis":
					Host.SetAxis(w[1], Number(w[2]));
					break;
				case "move":
					// The move, turn and push commands take the name from Named and the vector
					// from the last three words. For example, "move Red Ring 0 1 0" places "Red
					// Ring" at (0, 1, 0).
					Named(w).transform.position = Vector(w);
					break;
				case "turn":
					Named(w).transform.eulerAngles = Vector(w);
					break;
				case "push":
					Named(w).rigidbody.velocity = Vector(w);
					break;
				case "where":
					Transform t = Find(rest).transform;
					Console.WriteLine(rest + " at " + Three(t.position) + " turned " + Three(t.eulerAngles));
					break;
				case "hold":
					// Outside a scene with a ChallengeManager, cm is null and the call throws
					// NullReferenceException, which the handler below reports as "cannot do".
					var cm = (ChallengeManager)UnityEngine.Object.FindObjectOfType(typeof(ChallengeManager));
					Console.WriteLine(cm.currentRobot.transform.FindComponentInDescendents<HoldObject>().Hold(Find(rest).rigidbody) ? "held" : "not held");
					break;
				default:
					Console.WriteLine("unknown command: " + line);
					break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is NullReferenceException)
		{
			// The filter catches only three failures: a missing word, a number that does not
			// parse, or an object Find returned as null. Any other exception passes on out of
			// Command.
			Console.WriteLine("cannot do: " + line);
		}
		return true;
	}

	static GameObject Find(string name)
	{
		GameObject g = GameObject.Find(name);
		if (g == null)
			Console.WriteLine("no object " + name);
		return g;
	}

	/// <summary>The name stands between the command and its three numbers.</summary>
	static GameObject Named(string[] w)
	{
		// Skips the command and drops the three numbers. For example, with w = [move, Red, Ring,
		// 0, 1, 0], Take(6 - 4) keeps "Red Ring".
		return Find(string.Join(" ", w.Skip(1).Take(w.Length - 4)));
	}

	static Vector3 Vector(string[] w)
	{
		int n = w.Length;
		return new Vector3(Number(w[n - 3]), Number(w[n - 2]), Number(w[n - 1]));
	}

	static string Three(Vector3 v)
	{
		// Invariant culture with F3 prints three decimals with a point in any locale, so 1.5
		// becomes "1.500".
		return string.Format(CultureInfo.InvariantCulture, "{0:F3} {1:F3} {2:F3}", v.x, v.y, v.z);
	}

	static float Number(string s)
	{
		// Invariant culture makes "0.5" parse the same in every locale; "0,5" throws
		// FormatException, which Command reports as "cannot do".
		return float.Parse(s, CultureInfo.InvariantCulture);
	}
}
