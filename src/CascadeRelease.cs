/*
 * Watches a set of paddles each frame and, once every paddle reports it has flipped, releases all
 * rings and then rotates the tray toward a fixed angle over several frames. The hasShot flag makes
 * the release happen once and is exposed through hasReleased.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CascadeRelease : MonoBehaviour {
    public TorqueForce[] rings;
    public CascadePaddle[] paddles = new CascadePaddle[2];
    public Transform tray;

    bool hasShot = false;
   
	Vector3 targetFlip = new Vector3(40f,0,0);

	public float speed = 20;

	void Update () {
        if (hasShot == false)
        {
            var allFlip = true;

            // A single unflipped paddle keeps the release waiting; an empty paddles array counts
            // as all flipped.
            for (int i = 0; i < paddles.Length; i++)
            {
                if (paddles[i].hasFlipped == false)
                    allFlip = false;
            }

            if (allFlip)
            {
                hasShot = true;

                for (int i = 0; i < rings.Length; i++)
                {
                    rings[i].Release();
                }
                StartCoroutine(FlipPaddle());
            }
        }
    }

    public bool hasReleased()
    {
        return hasShot;
    }

   IEnumerator FlipPaddle() {
		while (!V3Equal(tray.rotation.eulerAngles , targetFlip)) { //move the tray to the target rotation overtime
				tray.localEulerAngles = Vector3.RotateTowards (tray.localRotation.eulerAngles,targetFlip,speed,speed);
				yield return null;
			}
	}

	bool V3Equal(Vector3 a, Vector3 b){
             return Vector3.SqrMagnitude(a - b) < 0.00001f;
     }
}
