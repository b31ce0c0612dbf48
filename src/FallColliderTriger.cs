/*
 * Each frame, makes this object a visible solid collider on layer 9 during god mode, transition,
 * countdown or the speeding-bullet power-up, and otherwise a hidden trigger on layer 0.
 */
using UnityEngine;

public class FallColliderTriger : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if( Revival.instance.m_gamePlayState == Revival.GamePlayState.E_GodMode
		   || Revival.instance.m_gamePlayState == Revival.GamePlayState.E_Transition 
		   || Revival.instance.m_gamePlayState == Revival.GamePlayState.E_Countdown || PowerUpController.instance.getActivePowerUp() == PowerType.E_SpeedingBullet )
		{
			this.gameObject.layer = 9;
			this.gameObject.collider.isTrigger=false;
			this.gameObject.renderer.enabled = true;
		}
		else
		{
			this.gameObject.renderer.enabled = false;
			this.gameObject.layer = 0;
			this.gameObject.collider.isTrigger=true;
		}
	}
}
