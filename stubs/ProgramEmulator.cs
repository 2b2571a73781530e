// Stand-in for the robot-program emulator, another program: one program state that the game
// starts, pauses and stops, read as RobotCControl.state and BinderData.EmulatorState.
public enum TEmulatorState { Unknown, Stopped, Running, Paused }

public static class RobotCControl
{
	public static TEmulatorState state = TEmulatorState.Stopped;

	public static void StartProgram() { state = TEmulatorState.Running; }

	public static void PauseProgram()
	{
		if (state == TEmulatorState.Running)
			state = TEmulatorState.Paused;
	}

	public static void StopProgram() { state = TEmulatorState.Stopped; }
}

public static class BinderData
{
	public static TEmulatorState EmulatorState { get { return RobotCControl.state; } }
}
