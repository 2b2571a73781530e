using UnityEngine;

/// <summary>
/// Holds one ball of its own colour in place once that ball enters the trigger.
/// </summary>
public class MagicGoal : MonoBehaviour {
    Transform ball;
    bool inside = false;
    public BallAttribute.Ball color = BallAttribute.Ball.orange;
    public bool capped = false;
    bool snap = true;

    void OnTriggerStay(Collider c)
    {
        if(c.CompareTag("Ball")){
            if(c.transform.parent.GetComponent<BallAttribute>().color == color){
                // Only the first contact releases the ball from its holder and turns it to
                // the goal's rotation. Later frames just pin it at the goal's position.
                if(snap){
                    ball = c.transform.parent;
                    ball.GetComponent<HeldObject>().owner = null;
                    ball.transform.eulerAngles = transform.eulerAngles;
                    ball.rotation = transform.rotation;
                    ball.GetComponent<BallAttribute>().scoredInGoal = true;
                }
                ball.transform.position = transform.position;
                snap = false;
            }
        }
    }

    void Update()
    {
        // capped follows whether a ball is held, and goes back to false if the ball object is
        // destroyed.
        if(ball != null && capped == false)
        {
            capped = true;
        } else if(capped == true && ball == null)
        {
            capped = false;
        }
    }
}
