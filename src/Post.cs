/*
 * Hands out stacking heights on a post from the bottom up and records each ring's color. Awake
 * precomputes numberOfPositions heights, and GetDestination claims the lowest free slot.
 */
using UnityEngine;
using System.Collections.Generic;


public class Post : MonoBehaviour 
{
	public int numberOfPositions = 6;
	public float basePosY = 0.1214f;
	public float twoRingRad = 0.0248f;
    
    private int totalRings;

	private List<bool> openVectors = new List<bool>();
	private List<float> positions = new List<float>();
	private List<RingColor> ringColors = new List<RingColor>();

	void Awake()
	{
       for(int i = 0; i < numberOfPositions; i++)
	   {
			// Slot i sits i ring thicknesses above the base, e.g. slot 2 = 0.1214 + 2 * 0.0248 =
			// 0.171.
			positions.Add(basePosY + ((i) * twoRingRad));
			openVectors.Add(false);
	   }
	} 

	public float GetDestination(RingColor rc)
	{
		for (int i = 0; i < openVectors.Count; i++) 
		{
			if(!openVectors[i])
			{
				openVectors[i] = true;
				ringColors.Add(rc);
                totalRings = i + 1;
				return positions[i];
			}
		}
		// A return of -1 means every slot is taken; callers treat any negative value as full.
		return -1f;
	}

    public int totalRingsOn()
    {
        return totalRings;
    }

    public bool isUniform()
    {
        // Fewer than two rings never counts as uniform.
        if (ringColors.Count < 2)
        {
            return false;
        }

        for (int i = 1; i < ringColors.Count; i++)
        {
            if (ringColors[0] != ringColors[i])
            {
                return false;
            }
        }

        return true;
    }
}
