using UnityEngine;


/// <summary>
/// Scrip will attet to all the available power ups
/// This will also handle which power up it is
/// Handles collisions.
/// </summary>
public class PowerUpsObject : MonoBehaviour {

	private PowerUpController powerUpController;
	public PowerType m_powerType;
	private float m_yRotation;
	public float m_speed = 1f;

	// Use this for initialization
	void Start () 
	{
		powerUpController = PowerUpController.instance;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_yRotation < 360f)
		{
			// The angle grows by m_speed degrees per frame, not per second, so spin speed follows
			// frame rate.
			m_yRotation = m_speed + m_yRotation; //In degree
		}
		else
		{
			m_yRotation = 0;
		}

		transform.localEulerAngles = new Vector3(0, m_yRotation, 0);
	}
	
	void OnTriggerEnter(Collider coll)
	{
		if (coll.gameObject.layer == LayerMask.NameToLayer("Player"))
		{
			SoundManager.instance.playeSfxSound("PowerUp",0.5f,false);

			PowerUpController.instance.activatePowerUp(m_powerType);
			// Destroying the pickup triggers OnDisable, which leaves spawning off while the power
			// is active.
			DestroyObject(this.gameObject);
		}
	}

	/// <summary>
	/// Any disable while no power is active, including despawn without pickup, permits the next
	/// power-up to spawn.
	/// </summary>
	void OnDisable()
	{
		//Getting disabled
		if (PowerUpController.instance.getActivePowerUp() == PowerType.E_None)
			PowerUpController.instance.shouldSpawnPowerup = true;
	}

}
