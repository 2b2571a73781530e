/// <summary>
/// Holds one static, program-wide starting ramp choice.
/// </summary>
public static class VirtualWorldGlobalVars
{
    public enum StartingRamp {orange = 0, blue = 1, balanced = 2};
    public static StartingRamp tiltSide;
}
