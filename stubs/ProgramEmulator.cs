// Stand-in for the robot-program emulator, another program: one program state that the game
// starts, pauses and stops, read as RobotCControl.state and BinderData.EmulatorState. Each change
// of state is printed, e.g. "program Running".
public enum TEmulatorState { Unknown, Stopped, Running, Paused }

public static class RobotCControl
{
	public static TEmulatorState state = TEmulatorState.Stopped;

	public static void StartProgram() { Set(TEmulatorState.Running); }

	public static void PauseProgram()
	{
		if (state == TEmulatorState.Running)
			Set(TEmulatorState.Paused);
	}

	public static void StopProgram() { Set(TEmulatorState.Stopped); }

	static void Set(TEmulatorState next)
	{
		if (next != state)
			System.Console.WriteLine("program " + next);
		state = next;
	}
}

public static class BinderData
{
	public static TEmulatorState EmulatorState { get { return RobotCControl.state; } }
}
