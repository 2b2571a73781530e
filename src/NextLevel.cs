using System.Linq;
using UnityEngine;

/// <summary>
/// The stacking game on GameManager's match: stacked objects off and on the base level, regular and
/// bonus, knock-outs and the hang, as the scene's PlayObjectManager counts them, and the objects in
/// the floor goal, each times the points the scene sets.
/// </summary>
public class NextLevel : GameManager
{
	public int regularPoints;
	public int regularBasePoints;
	public int bonusPoints;
	public int bonusBasePoints;
	public int knockOutPoints;
	public int floorGoalPoints;
	/// <summary>
	/// Indexed by PlayObjectManager.GetHangingIndex: none, floor, med, high.
	/// </summary>
	public int[] hangingPoints = new int[4];
	public FloorGoal floorGoal;

	private PlayObjectManager playObjects;
	private TeamScoreValues[] rows = new TeamScoreValues[0];

	protected override void Init()
	{
		playObjects = (PlayObjectManager)FindObjectOfType(typeof(PlayObjectManager));
	}

	protected override void GenerateScores()
	{
		rows = new[] {
			Row("Stacked Objects", playObjects.GetRegularObjectsScored(), regularPoints),
			Row("Base Objects", playObjects.GetRegularObjectsScored(true), regularBasePoints),
			Row("Stacked Bonus Objects", playObjects.GetBonusObjectsScored(), bonusPoints),
			Row("Base Bonus Objects", playObjects.GetBonusObjectsScored(true), bonusBasePoints),
			Row("Knock-outs", playObjects.GetKnockOuts(), knockOutPoints),
			Row("Floor Goal Objects", floorGoal.getScore(), floorGoalPoints),
			Row("Hanging", 1, hangingPoints[playObjects.GetHangingIndex()])
		};
		toatlScore = rows.Sum(r => r.value * r.multiplier[0]);
	}

	static TeamScoreValues Row(string label, int count, int points)
	{
		var row = new TeamScoreValues { label = label, value = count };
		row.multiplier[0] = points;
		return row;
	}

	protected override void GenerateScoreCardGUI()
	{
		foreach (TeamScoreValues row in rows)
		{
			GUILayout.BeginHorizontal();
			GUILayout.Label(row.label + ":", scoreCardText);
			GUILayout.FlexibleSpace();
			GUILayout.Label((row.value * row.multiplier[0]).ToString(), scoreCardText);
			GUILayout.EndHorizontal();
		}
	}
}
