using UnityEngine;

public static class Options
{
	/// <summary>
	/// Applied as the engine's quality level.
	/// </summary>
	public static int graphicsQualityLevel
	{
		get { return QualitySettings.GetQualityLevel(); }
		set { QualitySettings.SetQualityLevel(value); }
	}
}
