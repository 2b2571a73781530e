/*
 * Counts scored play pieces found at Awake, split by bonus and base placement, and counts knockout
 * triggers that have fired. It also turns the hanging level into an index from 0 to 3 for score
 * tables.
 */
using UnityEngine;

public class PlayObjectManager : MonoBehaviour {
	private PlayObject[] objects;
    private int bonusScored;
    private int regularScored;

    public ExitTrigger[] knockOuts;
    public NextLevelHangingScore hanging;

	void Awake(){
		// Only pieces present at Awake are tracked; pieces spawned later are never counted.
		objects = (PlayObject[]) FindObjectsOfType (typeof(PlayObject));
	}
	
	/// <summary>
	/// baseC true counts only scored bonus pieces placed on a base goal, and false counts only the
	/// rest; for example, three scored bonus pieces, one on a base, give 2 or 1.
	/// </summary>
	public int GetBonusObjectsScored(bool baseC = false){
        bonusScored = 0;
		for (int i = 0; i < objects.Length; i++) {
			if (objects[i].isBonus && objects[i].isScored){
                if (!baseC)
                {
                    if (!objects[i].isBase)
                        bonusScored += 1;
                }
                else
                {
                    if (objects[i].isBase)
                        bonusScored += 1;
                }
            }	
		}
        return bonusScored;
	}

    /// <summary>
    /// Same split as the bonus count, applied to scored pieces that are not bonus pieces.
    /// </summary>
    public int GetRegularObjectsScored(bool baseC = false)
    {
        regularScored = 0;
        for (int i = 0; i < objects.Length; i++)
        {
            if (!objects[i].isBonus && objects[i].isScored)
            {
                if (!baseC)
                {
                    if (!objects[i].isBase)
                        regularScored += 1;
                }
                else
                {
                    if (objects[i].isBase)
                        regularScored += 1;
                }
            }
        }
        return regularScored;
    }

    public int GetKnockOuts()
    {
        int result = 0;

        for (int i = 0; i < knockOuts.Length; i++)
        {
            if (knockOuts[i].hasExit)
            {
                result += 1;
            }
        }
        return result;
    }

    /// <summary>
    /// Maps none to 0, floor to 1, med to 2 and any other level to 3.
    /// </summary>
    public int GetHangingIndex()
    {
        if (hanging.level == NextLevelHangingScore.HangLevel.none)
        {
            return 0;
        }else if (hanging.level == NextLevelHangingScore.HangLevel.floor)
        {
            return 1;
        }
        else if (hanging.level == NextLevelHangingScore.HangLevel.med)
        {
            return 2;
        }
        else
        {
            return 3;
        }
    }
}
