using UnityEngine;

/// <summary>
/// On the menu's robot preview: while enabled, keeps an instance of the chosen robot's model under
/// it, replaced when the choice changes.
/// </summary>
public class RobotPreview : MonoBehaviour
{
	private GameObject shown;
	private RobotInfo shownInfo;

	void Update()
	{
		if (shown && shownInfo == RobotInfo.current)
			return;
		Destroy(shown);
		shownInfo = RobotInfo.current;
		shown = (GameObject)Instantiate(Resources.Load<GameObject>(shownInfo.model), transform.position, transform.rotation);
		shown.transform.parent = transform;
	}

	void OnDisable()
	{
		Destroy(shown);
	}
}
