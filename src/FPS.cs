/*
 * Logs the frame rate, as 1 / deltaTime, every frame.
 */
using UnityEngine;

public class FPS : MonoBehaviour {

	void Update() {

		MyDebug.Log(1f / Time.deltaTime);
	}
}
