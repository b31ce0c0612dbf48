/*
 * Blinks its renderer, hiding it for the first 0.2 of each 0.5-second fixed-time cycle.
 */
using UnityEngine;

public class BlinkUnlockYearFrame : MonoBehaviour {

    // Use this for initialization
	void Start () {
	
	}
    void Update() {
        if (Time.fixedTime % .5f < .2f) {
            renderer.enabled = false;
        }
        else {
            renderer.enabled = true;
        }
    }
}
