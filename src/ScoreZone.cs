/*
 * Counts balls of this zone's colour that entered its trigger while no robot was touching them,
 * leaving out balls already scored in a goal. The count, refreshed every frame, is the zone's
 * points.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ScoreZone : MonoBehaviour
{
    List<Transform> ballsIn = new List<Transform>();
    public int points = 0;

    public BallAttribute.Ball color = BallAttribute.Ball.orange;

    void OnTriggerEnter(Collider c)
    {
        // Only a ball's first entry is recorded. A wrong colour, robot contact at entry, or an
        // existing entry returns early.
        if (c.transform.CompareTag("Ball") && c.transform.parent.CompareTag("Grabbable"))
        {
            var ball = c.transform.parent;
            if (ball.GetComponent<BallAttribute>().color != color)
            { return; }
            if (ball.GetComponent<BallAttribute>().robotColliding)
            { return; }
            if (ballsIn.Contains(ball))
            { return; }
            ballsIn.Add(ball); 
        }
    }

    void OnTriggerExit(Collider c)
    {
        if (c.CompareTag("Ball") && c.transform.parent.CompareTag("Grabbable"))
        {
            // The ball stays counted while another of its colliders is still inside.
            if (ballsIn.Contains(c.transform.parent) && !c.transform.parent.FindComponentsInDescendents<Collider>().Any(x => x != c && x.CompareTag("Ball") && x.bounds.Intersects(collider.bounds)))
                ballsIn.Remove(c.transform.parent); 
        }
    }

    void Update()
    {
        // A ball that snaps into a MagicGoal gets scoredInGoal set, so it stops counting here even
        // though it stays in the list.
        points = ballsIn.Where(x => x.GetComponent<BallAttribute>().scoredInGoal == false).Count();
    }

    public int getPointValue()
    {
        return points;
    }
}
