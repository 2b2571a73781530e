/*
 * Draws a toggle for the trajectory display and, while the pointer hovers it, a tooltip image
 * beside the cursor. The toggle uses normTraject only when the current robot's name contains
 * robotWithLauncher; isShowing holds its state and starts true.
 */
using UnityEngine;
using System.Linq;

public class TrajectoryVIZ : MonoBehaviour
{
	public Rect trajectoryButtonRect;
	public GUIStyle grayTraject;
	public GUIStyle normTraject;
	private GUIStyle activeButton;
	public bool isShowing;
	public string robotWithLauncher;
	public Texture2D trajToolTip;
	public float offSetX;
	public float offSetY;

	void Awake ()
	{
		activeButton = RobotInfo.current.name.Contains (robotWithLauncher) ? normTraject : grayTraject;
		isShowing = true;
	}

	void OnGUI ()
	{
		GUILayout.BeginArea (trajectoryButtonRect);
		isShowing = GUILayout.Toggle (isShowing, new GUIContent (string.Empty, "trajToolTip"), activeButton);
		GUILayout.EndArea ();

		Texture2D displayToolTip = null;

		// Hover is detected by the tooltip key set on the toggle's GUIContent.
		switch (GUI.tooltip)
		{
			
			case "trajToolTip":
				displayToolTip = trajToolTip;
				offSetX = 20f;
				offSetY = 40f;
				break;
			
		}

		if (displayToolTip != null)
		{
			float yPos;
			// Centred vertically on the cursor unless it would pass the bottom edge, then held
			// near the bottom; horizontally 50 pixels right of the cursor, or moved to its left
			// near the right edge.
			if ((Event.current.mousePosition.y) + (displayToolTip.height / 2) > Screen.height)
			{
				yPos = Screen.height - displayToolTip.height + offSetY;
			}
			else
			{
				yPos = Event.current.mousePosition.y - (displayToolTip.height / 2) + offSetY;
			}

			float xPos; if ((Event.current.mousePosition.x + 50f) + (displayToolTip.width) > Screen.width)
			{
					xPos = Event.current.mousePosition.x + offSetX - displayToolTip.width - 50f;
			} else {
				xPos = Event.current.mousePosition.x + 50f + offSetX;
			}

			GUI.Label (new Rect (xPos, yPos, displayToolTip.width, displayToolTip.height), displayToolTip, string.Empty);
		}
	}

}
