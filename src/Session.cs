using System.Collections.Generic;

/// <summary>
/// The user's session with an online service; a NullSession while nobody is signed in.
/// </summary>
public abstract class Session
{
	public static Session current = new NullSession();
	public readonly Dictionary<string, string> userVariables = new Dictionary<string, string>();

	public abstract bool IsOnline();

	public void SetUserVariable(string name, string value)
	{
		userVariables[name] = value;
	}
}

public class NullSession : Session
{
	public override bool IsOnline()
	{
		return false;
	}
}
