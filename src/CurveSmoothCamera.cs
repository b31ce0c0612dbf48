/*
 * When the player passes a trigger whose object name contains Entry or Exit, it sets the camera's
 * rotation damping to 1 or 6.
 */
using UnityEngine;

public class CurveSmoothCamera : MonoBehaviour {

	void OnTriggerEnter(Collider coll)
	{
		if (coll.gameObject.layer == LayerMask.NameToLayer ("Player")) { 	
						if (transform.name.Contains("Entry") == true)
						{
							CameraMovement.instance.rotationDamping =1.0f;
						}
						
						if (transform.name.Contains("Exit") == true)
						{
							CameraMovement.instance.rotationDamping =6.0f;
						}
				}

	}
}
