/*
 * Builds a four-level pyramid of stacking goals (4, 3, 2 and 1 per level) from the assigned
 * transforms. Only the base level starts enabled; each frame, a goal is unlocked once both goals
 * beneath it are stacked.
 */
using UnityEngine;

public class StackManager : MonoBehaviour {

    public Transform[] baseObjects;
    public Transform[] elevation1;
    public Transform[] elevation2;
    public Transform[] elevation3;
    public StackingGoal[][] goals = new StackingGoal[4][];
    float normalCount;
    float bonusCount;

	void Awake () {
        for (int i = 0; i < goals.Length; i++)
        {
            // Level i gets 4 - i goals, so each transform array needs at least that many entries,
            // each carrying a StackingGoal.
            goals[i] = new StackingGoal[4 - i];
        }
        for (int i = 0; i < goals[0].Length; i++)
        {
            goals[0][i] = baseObjects[i].GetComponent<StackingGoal>();
        }
        for (int i = 0; i < goals[1].Length; i++)
        {
            goals[1][i] = elevation1[i].GetComponent<StackingGoal>();
        }
        for (int i = 0; i < goals[2].Length; i++)
        {
            goals[2][i] = elevation2[i].GetComponent<StackingGoal>();
        }
        for (int i = 0; i < goals[3].Length; i++)
        {
            goals[3][i] = elevation3[i].GetComponent<StackingGoal>();
        }

        for (int i = 0; i < goals[0].Length; i++)
        {
            goals[0][i].enableStacking = true;
        }
	}

    void Update()
    {
        // Goal j on level i+1 unlocks when goals j and j+1 below are stacked; for example, base
        // goals 1 and 2 unlock elevation1[1]. Unlocking is never undone.
        for (int i = 0; i < goals.Length - 1; i++)
        {
            for (int j = 0; j < goals[i].Length - 1; j++)
            {
                if (goals[i][j].stacked && goals[i][j+1].stacked)
                {
                    goals[i + 1][j].enableStacking = true;
                }
            }
        }
    }
}
