public enum TPlatformType { None, StandaloneWindows }

/// <summary>
/// The platform the program runs on; None until one is set.
/// </summary>
public class PlatformInfo
{
	public static PlatformInfo current = new PlatformInfo();
	public TPlatformType id;

	public static PlatformInfo Find(TPlatformType id)
	{
		return new PlatformInfo { id = id };
	}
}
