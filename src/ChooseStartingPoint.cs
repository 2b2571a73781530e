/*
 * Draws the current level's schematic with one toggle per starting point, red or blue by alliance,
 * at the rect with the same index in startpoints. Clicking a toggle makes its point the current
 * starting point.
 */
using UnityEngine;

public class ChooseStartingPoint : MonoBehaviour
{
	public GUIStyle autonomousCheckboxStyle;
	public GUIStyle descriptionTextStyle;

	public Rect spRect;

	public GUIStyle labelTextStyle;

	//Areas to the right of schematic
	public GUIStyle dropDownButtonStyle;
	public GUIStyle dropDownBoxStyle;
	public GUIStyle dropDownListStyle;
	public GUIStyle blueButton;
	public GUIStyle redButton;

	void OnGUI()
	{

		GUI.BeginGroup (new Rect (295, 60, 500, 500));

		GUI.BeginGroup (spRect, LevelInfo.current.schematic.image.GetImage ());

		int i = 0;
		foreach (LevelInfo.StartingPoint p in LevelInfo.current.startpoints) {
			GUIStyle CurrentStartPointStyle = (p.color == AllianceColor.Red ? redButton : blueButton);
			// A point shows as selected when its name matches the current point's name, so with no
			// current point every toggle is off.
			if (GUI.Toggle(startpoints[i],LevelInfo.currentStartingPoint != null && LevelInfo.currentStartingPoint.name == p.name,GUIContent.none, CurrentStartPointStyle))
				LevelInfo.currentStartingPoint = p;
			i++;
		}

		GUI.EndGroup();

		GUI.Label(new Rect (0, 330, 485, 70), "Click on a Start Point above to choose it.", descriptionTextStyle);

		GUI.EndGroup();
	}

	public Rect[] startpoints = new Rect[2];
}
