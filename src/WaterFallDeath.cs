/*
 * Kills the player on contact with a waterfall: it ends the game, plays a wash-away sound and
 * pushes the player sideways for one second. God mode, transition, countdown or the
 * speeding-bullet power-up prevent this.
 */
using UnityEngine;
using System.Collections;

[RequireComponent ( typeof(BoxCollider))]
[RequireComponent ( typeof(Rigidbody))]
public class WaterFallDeath : MonoBehaviour 
{
	public static WaterFallDeath instance;

	bool m_applyForce;

	GameObject m_Follow;
	GameObject m_CameraDirection;

	public float timer;

	Vector3 m_cameraPosition;

	void  Awake () 
	{
		instance = this;
	}
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Revival.instance.m_gamePlayState == Revival.GamePlayState.E_GodMode || 
			Revival.instance.m_gamePlayState == Revival.GamePlayState.E_Transition)
		{
			// While the player is protected, the collider turns solid, so the player is blocked
			// instead of firing OnTriggerEnter.
			collider.isTrigger = false;
		}
		else
		{
			collider.isTrigger = true;
		}

		if(m_applyForce)
		{
			// Moves the player 30 units per second of frame time along local right until
			// disableForce clears the flag.
			PlayerController.instance.transform.Translate(Vector3.right * Time.deltaTime * 30f);
		}
	}

	void OnTriggerEnter(Collider coll)
	{
		if( PowerUpController.instance.getActivePowerUp() == PowerType.E_SpeedingBullet ||
			Revival.instance.m_gamePlayState == Revival.GamePlayState.E_GodMode ||
		    Revival.instance.m_gamePlayState == Revival.GamePlayState.E_Transition ||
		    Revival.instance.m_gamePlayState == Revival.GamePlayState.E_Countdown)
		{
			return;
		}

		if(coll.gameObject.layer == LayerMask.NameToLayer("Player"))
		{
			PlayerController.instance.stopPlayerUpdate = true;
			m_applyForce = true;
			SoundManager.instance.playeSfxSound("wash_away", 1f, false);
			GameManager.instance.pauseGame(true);
			GameManager.instance.gameOver(GameOverType.Waterfall, true);
			CameraMovement.instance.m_currCameraState = CameraMovement.CAMERA_STATE.NONE;
			// Started by name, so it can be stopped with StopCoroutine using the same string.
			StartCoroutine("disableForce");
		}
	}

	IEnumerator disableForce()
	{
		yield return new WaitForSeconds(1f);
		PlayerController.instance.stopPlayerUpdate = false;
		m_applyForce = false;
	}
}
