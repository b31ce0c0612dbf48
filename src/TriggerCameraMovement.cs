/*
 * Moves the camera when a collider whose name contains "Scientist" enters this trigger, choosing
 * the moves from substrings in the trigger's own name and applying them through
 * CameraMovement.instance. The checks are separate ifs, so every substring that matches runs its
 * moves, in written order.
 */
using UnityEngine;

public class TriggerCameraMovement : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Returns early during the tutorial transition, the same guard SpeedVariation applies.
	/// </summary>
	void OnTriggerEnter(Collider _object){
		if(Revival.instance.m_gamePlayState == Revival.GamePlayState.E_Transition && GameInfo.Instance().getTutorial() == 1)
			return;
		if (_object.gameObject.name.Contains("Scientist")) {
			if(gameObject.name.Contains("TurnCameraDown"))
				CameraMovement.instance.moveCameraDown(-2);
			if(gameObject.name.Contains("TurnCameraCenter"))
				CameraMovement.instance.moveCameraCenter();
			if(gameObject.name.Contains("DownCamera"))
				CameraMovement.instance.moveCameraDown(-8);
			if(gameObject.name.Contains("CenterCamera"))
				CameraMovement.instance.moveCameraCenter();
			if(gameObject.name.Contains("UpCamera"))
				CameraMovement.instance.moveCameraUp(3);	
			
			if(gameObject.name.Contains("DownUpstraight"))
			{
				CameraMovement.instance.moveCameraDown(-3);	
				CameraMovement.instance.moveCameraForward(-1);	
			}
			if(gameObject.name.Contains("CenterUpStraight"))
			{
				CameraMovement.instance.moveCameraCenter();
				CameraMovement.instance.moveCameraForward(0);
			}
			if(gameObject.name.Contains("UpUpstraight"))
			{
				CameraMovement.instance.moveCameraUp(3);	
				CameraMovement.instance.moveCameraForward(1);	
			}

			// Broken_Exit undoes this entry: it recentres the camera and sets rotation, forward
			// offset and focal change back to zero.
			if(gameObject.name.Contains("Broken_Entry"))
			{
				CameraMovement.instance.moveCameraUp(-0.5f);
				CameraMovement.instance.rotateCamera(new Vector3(0,-31,0));
				CameraMovement.instance.moveCameraForward(6);
				CameraMovement.instance.changeCameraFocal(-9);
			}
			if(gameObject.name.Contains("Broken_Exit"))
			{
				CameraMovement.instance.moveCameraCenter();
				CameraMovement.instance.rotateCamera(Vector3.zero);
				CameraMovement.instance.moveCameraForward(0);
				CameraMovement.instance.changeCameraFocal(0);
			}
		}

	}
}
