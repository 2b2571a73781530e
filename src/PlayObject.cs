/*
 * Marks a scoreable game piece with bonus, scored and base-placement flags.
 */
using UnityEngine;

public class PlayObject : MonoBehaviour {
    public bool isBonus = false;
    [HideInInspector]
    public bool isScored = false;
    [HideInInspector]
    public bool isBase = false;
}
