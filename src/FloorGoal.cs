/*
 * Keeps a list of distinct tagged objects that have a collider inside this trigger, and reports
 * how many there are as the score.
 */
using UnityEngine;
using System.Collections.Generic;

public class FloorGoal : MonoBehaviour {
    public string objTag = "Grabbable";
    public List<Transform> scored = new List<Transform>();

    void OnTriggerStay(Collider other)
    {
        // The parent transform is what is tagged and stored, so several colliders of one object
        // add it only once.
        if (other.transform.parent.CompareTag(objTag))
        {
            if (!scored.Contains(other.transform.parent))
                scored.Add(other.transform.parent);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.transform.parent.CompareTag(objTag))
        {
            if (scored.Contains(other.transform.parent))
                scored.Remove(other.transform.parent);
        }
    }

    public int getScore()
    {
        return scored.Count;
    }
}
