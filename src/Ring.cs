/*
 * Holds a ring's color and whether a channel has already scored it.
 */
using UnityEngine;

public class Ring : MonoBehaviour 
{
	public RingColor color;
	public bool isScored;
} 
