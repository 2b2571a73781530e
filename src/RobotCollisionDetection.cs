/*
 * Passes collision enter and exit events to the base class's robot tracking and reports whether a
 * robot is touching.
 */
using UnityEngine;

public class RobotCollisionDetection : RobotCollisionBehaviour {
    void OnCollisionEnter(Collision c)
    {
        CollisionEnterIsRobot(c.collider);
    }

    void OnCollisionExit(Collision c)
    {
        CollisionExitIsRobot(c.collider);
    }

    public bool isRobotTouching()
    {
        return HasRobotCollision();
    }
}
