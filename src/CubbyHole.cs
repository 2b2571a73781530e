/*
 * Scores a cubby as the number of capped MagicGoal children times value, recomputed every frame;
 * for example, three capped goals with value 4 give 12.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class CubbyHole : MonoBehaviour{
    public int value;
    private int points;

    List<MagicGoal> cubs = new List<MagicGoal>();

    void Awake()
    {
        foreach (Transform child in transform)
        {
            cubs.Add(child.GetComponent<MagicGoal>());
        }
    }

    void Update()
    {
        points = (cubs.Where(x => x.capped == true).Count()) * value;
    }

    public int getPoints()
    {
        return points;
    }
}
