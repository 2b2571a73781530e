/*
 * Trigger goal that, while enabled and empty, claims the first unscored PlayObject inside it. It
 * marks the piece scored (and base-placed on a base level), releases it from its holder and tweens
 * it to the goal with DOTween. Once the move finishes, Update pins the piece to the goal every
 * frame.
 */
using UnityEngine;
using DG.Tweening;

public class StackingGoal : MonoBehaviour {

    public bool enableStacking;
    public bool stacked;
    public bool baseLevel = false;
    private Transform goaledObj;
    private bool snapPlace = false;
    public float snapSpeed = 50.0f;

    void OnTriggerStay(Collider c)
    {
        // A stacked goal takes nothing more; this flag is what StackManager reads to unlock the
        // level above.
        if (stacked)
            return;

        if (!enableStacking)
            return;

        if (!c.GetComponent<PlayObject>())
            return;

        if (!c.GetComponent<PlayObject>().isScored)
        {
            PlayObject p = c.GetComponent<PlayObject>();
            p.isScored = true;
            goaledObj = c.transform;
            if (baseLevel)
            {
                c.GetComponent<PlayObject>().isBase = true;
            }

            stacked = true;
            HeldObject heldObj = c.GetComponent<HeldObject>();
            // Assumes the piece also has a HeldObject and clears its owner so it is no longer
            // carried.
            heldObj.owner = null;

            // Speed-based tweens: position moves at snapSpeed units per second, and rotation at 50
            // times that in degrees per second. Pinning starts only when the move completes.
            c.transform.DOMove(transform.position, snapSpeed).SetSpeedBased().SetAutoKill().OnComplete(StartSnapping);
            c.transform.DORotate(transform.eulerAngles, snapSpeed * 50.0f).SetSpeedBased().SetAutoKill();
        }
    }

    void StartSnapping()
    {
        snapPlace = true;
    }

    void Update()
    {
        if (snapPlace)
        {
            // Copies the goal's pose each frame so physics cannot shift the stacked piece.
            goaledObj.position = this.transform.position;
            goaledObj.rotation = this.transform.rotation;
        }
    }
}
