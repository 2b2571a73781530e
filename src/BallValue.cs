/*
 * Stores one GoalHome value on its object: none, low or high.
 */
using UnityEngine;

public class BallValue : MonoBehaviour {
    public GoalHome home;
    public enum GoalHome
    {
        none, low, high
    }
}
