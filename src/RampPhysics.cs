/*
 * Drives a hinged ramp through spring settings. At start it applies one spring for one second,
 * chosen from a global starting-side setting. After that, each physics step picks a spring from
 * the hinge angle. It also reports whether the ramp is level and whether the robot touches the
 * ramp or the floor.
 */
using System.Collections;
using UnityEngine;

public class RampPhysics : RobotCollisionBehaviour {
    public JointSpring springDown;
    public JointSpring springUp;
    public JointSpring springBalance;

    public float damper = 5f;

    public JointSpring springneutral;
    public float additionalDamp;

    public float ballancedDamper = 1f;
    public float balancedPower = 30f;

    public RobotCollisionDetection floorCheck;

    bool set =  false;

    /// <summary>
    /// The loop body runs once, so the chosen spring holds for one second before set lets
    /// FixedUpdate take over.
    /// </summary>
    IEnumerator SettingRamp(JointSpring spring)
    {
        int i = 0;
       while (i < 1) {
            GetComponent<HingeJoint>().spring = spring;
            yield return new WaitForSeconds(1f);
            i++;
            
        }
        set = true;
    }

    /// <summary>
    /// Overwrites the spring strengths and targets from the public fields; only damper,
    /// additionalDamp, ballancedDamper and balancedPower come from the inspector.
    /// </summary>
    void Start()
    {
        springUp.spring = 10f;
        springUp.damper = damper;

        springDown.spring = 10f;
        springDown.damper = damper;

        springBalance.spring = balancedPower;
	    springBalance.damper = ballancedDamper;

        springDown.targetPosition = -30f;
        springUp.targetPosition = 30f;

        springneutral.spring = 10f;
        springneutral.targetPosition = 0f;
        springneutral.damper = damper + additionalDamp;

        switch (VirtualWorldGlobalVars.tiltSide)
        {
            case VirtualWorldGlobalVars.StartingRamp.balanced:
            default:
                Debug.Log("balance");
                StartCoroutine(SettingRamp(springBalance));
                break;
            case VirtualWorldGlobalVars.StartingRamp.blue:
                Debug.Log("UP");
                StartCoroutine(SettingRamp(springUp));
                break;
            case VirtualWorldGlobalVars.StartingRamp.orange:
                Debug.Log("DOWN");
                StartCoroutine(SettingRamp(springDown));
                break;
        }
    }

    void FixedUpdate()
    {
        if (set)
        {
            // Chooses a spring from the angle. Below -11 degrees the ramp is pulled to -30, and
            // above 11 it is pulled to +30. Between 2 and 11 on either side, the neutral spring
            // pulls toward 0, and within 2 the balance spring is used. For example, 5 degrees
            // selects the neutral spring.
            if (GetComponent<HingeJoint>().angle < -11f)
            {
                GetComponent<HingeJoint>().spring = springDown;
            }
            else
            if (GetComponent<HingeJoint>().angle > 11f)
            {
                GetComponent<HingeJoint>().spring = springUp;
            }
            else if (GetComponent<HingeJoint>().angle >= 2f || GetComponent<HingeJoint>().angle <= -2f)
            {
                GetComponent<HingeJoint>().spring = springneutral;
            }
            else
            {
                GetComponent<HingeJoint>().spring = springBalance;
            }
        }
    }

    public bool isRampBalance() {
        // Level means within 11 degrees either side, the band where FixedUpdate stops pushing
        // toward an end.
        return GetComponent<HingeJoint>().angle >= -11f && GetComponent<HingeJoint>().angle <= 11f;
    }

    public bool isRobotOnRamp() {
        return GetComponent<RobotCollisionDetection>().isRobotTouching();
    }

    public bool isRobotOnFloor()
    {
        return floorCheck.isRobotTouching();
    }
}
