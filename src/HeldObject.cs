using UnityEngine;

/// <summary>
/// On an object a robot can hold: the claw holding it, or null.
/// </summary>
public class HeldObject : MonoBehaviour
{
	public HoldObject owner;
}
