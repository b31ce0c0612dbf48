/*
 * Runs one power-up at a time along with its countdown bar. activatePowerUp ends any running power
 * and records the new type. From then on, Update calls the matching Start method every frame; that
 * method turns on the player effect and the bar icon on its first frame, advances the shared Timer
 * through clipProgressBar, and calls deactivatePowerUp once Timer's whole seconds reach the target
 * duration. Every power except god mode then opens a grace period, counted by its own timer. The
 * spawn flag is cleared while a power runs and set again when it ends.
 */
using UnityEngine;

/// <summary>
/// Handles spawning and Powerups.
/// </summary>
public class PowerUpController : MonoBehaviour 
{
	public static PowerUpController instance;
	public GameObject[] powerIcon;
	public GameObject diamondIcon;
	public GameObject crystalIcon;
	public PowerType m_lastSpawnedPower;
	public tk2dClippedSprite progressBar;
	public GameObject[] m_PowerUpProgressBarIcon;
	public GameObject m_doublecoinEfffect;
	private bool m_isAnyPowerActive;
	/// <summary>
	/// Seconds elapsed for the current power. All powers share it, and deactivatePowerUp resets it
	/// to 0, which is how each Start method detects its first frame.
	/// </summary>
	private float Timer;
	private float graceTimer;
	private PowerType m_powerType;
	private PowerupGracePeriod m_powerUpGracePeriod;
	private float extraPowerUpTime;
	private Vector3 resetDoubleCoinEffect;

	private bool m_shouldSpwanPowerup = true;
	public PowerType m_lastPowerup;
	public bool m_isPowerupDeactivate;
	
	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		Timer = 0;
		extraPowerUpTime = 2f;
		resetDoubleCoinEffect = new Vector3(1.2f, 1.2f, 1.2f);
		m_lastPowerup = PowerType.E_None;
		m_isPowerupDeactivate = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (m_isAnyPowerActive)
		{
			// Durations come from GameInfo for each power, while god mode uses Revival's
			// m_timeForGodMode instead.
			switch (m_powerType) 
			{
			
			case PowerType.E_CrystalShield:
				StartCrystalShield(GameInfo.Instance().getCrystaldur());
				break;
			case PowerType.E_DoubleCoin:
				StartDoubleCoin(GameInfo.Instance().getDoubledur());
				break;
			case PowerType.E_InvincibleCloack:
				StartInvincibleCloak(GameInfo.Instance().getInvincibledur());
				break;
			case PowerType.E_Magnet:
				StartMagnet(GameInfo.Instance().getMagnetdur());
				break;
			case PowerType.E_SpeedingBullet:
				StartSpeedingBullet(GameInfo.Instance().getSpeeddur());
				break;
			case PowerType.E_GodMode:
				StartGodMode(Revival.instance.m_timeForGodMode);
				break;
			case PowerType.E_None:
				break;
			}
		}

		// The grace period runs after a power ends on its own timer, so a power picked up meanwhile
		// starts its Timer at 0.
		switch(m_powerUpGracePeriod)
		{
	
		case PowerupGracePeriod.E_PowerupGracePeriod:
			StartGracePeriod(extraPowerUpTime);
			break;
		}
	}

	public void activatePowerUp(PowerType type)
	{
		// Ending the old power first clears its effect and icon, because deactivatePowerUp still
		// sees the old m_powerType.
		if (m_isAnyPowerActive) 
		{
			deactivatePowerUp();
		}
		m_powerType = type;
		m_isAnyPowerActive = true;
		m_shouldSpwanPowerup = false;
		m_isPowerupDeactivate = false;
	}

	public void deactivatePowerUp()
	{
		Timer = 0;
		progressBar.gameObject.SetActive (false);
		// God mode never turns on a bar icon, so it is skipped here. The icon index is the power's
		// enum value minus one.
		if (m_isAnyPowerActive && m_powerType != PowerType.E_GodMode) 
		{
			m_PowerUpProgressBarIcon [(int)m_powerType - 1].SetActive (false);
		}
		// Runs before m_powerType is set to E_None, so the effect switched off is the one that was
		// active.
		PlayerController.instance.activatePowerEffect(m_powerType, false, 0);
		m_isAnyPowerActive = false;
		
		m_shouldSpwanPowerup = true;
		m_powerType = PowerType.E_None;
	}

	public bool isPowerUpActive(PowerType type)
	{
		return (m_powerType == type);
	}

	public PowerType getActivePowerUp()
	{
		return m_powerType;
	}

	private void StartCrystalShield(float targetTime)
	{
		// True only until clipProgressBar first advances Timer. If the game is paused on that
		// frame, Timer stays 0 and the effect and icon are switched on again the next frame.
		if (Timer <= 0)
		{
			PlayerController.instance.activatePowerEffect(m_powerType, true, targetTime);
			m_PowerUpProgressBarIcon[(int)m_powerType - 1].SetActive(true);
		}

		clipProgressBar(targetTime);
		// Because Timer is truncated, the power ends on the first frame Timer reaches the target's
		// whole second: a 5 s power ends as soon as Timer passes 5.0.
		if((int)Timer == targetTime ) 
		{
			m_powerUpGracePeriod = PowerupGracePeriod.E_PowerupGracePeriod;
			deactivatePowerUp();
		}
	}

	private void StartSpeedingBullet(float targetTime)
	{
		if (Timer <= 0)
		{
			PlayerController.instance.activatePowerEffect(m_powerType, true, targetTime);
			m_PowerUpProgressBarIcon[(int)m_powerType - 1].SetActive(true);
			// Run speed goes to 1.6 during the power and returns to SpeedVariation's current
			// animation speed after it ends.
			PlayerAnimation.instance.setRunSpeed(1.6f);
		}

		clipProgressBar(targetTime);	

		if((int)Timer == targetTime) 
		{
			m_powerUpGracePeriod = PowerupGracePeriod.E_PowerupGracePeriod;
			deactivatePowerUp();
			PlayerAnimation.instance.setRunSpeed(SpeedVariation.getCurrAnimSpeed());
		}
	}

	private void StartMagnet(float targetTime)
	{
		if (Timer <= 0)
		{
			PlayerController.instance.activatePowerEffect(m_powerType, true, targetTime);
			m_PowerUpProgressBarIcon[(int)m_powerType - 1].SetActive(true);
		}

		clipProgressBar(targetTime);

		if((int)Timer == targetTime ) 
		{
			m_powerUpGracePeriod = PowerupGracePeriod.E_PowerupGracePeriod;
			deactivatePowerUp();
		}
	}

	private void StartInvincibleCloak(float targetTime)
	{
		if (Timer <= 0)
		{
			PlayerController.instance.activatePowerEffect(m_powerType, true, targetTime);
			m_PowerUpProgressBarIcon[(int)m_powerType - 1].SetActive(true);
		}
		clipProgressBar(targetTime);

		if((int)Timer == targetTime ) 
		{
			m_powerUpGracePeriod = PowerupGracePeriod.E_PowerupGracePeriod;
			deactivatePowerUp();
		}
	}

	private void StartDoubleCoin(float targetTime)
	{
		if (Timer <= 0)
		{
			PlayerController.instance.activatePowerEffect(m_powerType, true, targetTime);
			m_PowerUpProgressBarIcon[(int)m_powerType - 1].SetActive(true);
		}

		clipProgressBar(targetTime);
		
		if((int)Timer == targetTime ) 
		{
			m_powerUpGracePeriod = PowerupGracePeriod.E_PowerupGracePeriod;
			deactivatePowerUp();
		}
	}

	private void StartGracePeriod(float targetTime)
	{
		graceTimer += Time.deltaTime * 1f;
		
		// With extraPowerUpTime of 2, the grace period clears when graceTimer reaches 2.0 seconds.
		if((int)graceTimer == targetTime) 
		{
			graceTimer = 0;
			m_powerUpGracePeriod = PowerupGracePeriod.E_None;
		}
	}

	/// <summary>
	/// God mode fills the bar but shows no icon, and sets no grace period when it ends.
	/// </summary>
	private void StartGodMode(float targetTime)
	{
		if (Timer <= 0)
		{
			PlayerController.instance.activatePowerEffect(m_powerType, true, targetTime);
		}
		
		clipProgressBar(targetTime);
		
		if((int)Timer == targetTime ) 
		{
			deactivatePowerUp();
		}
	}

	public bool checkToAvoidObstacles()
	{
		if ((m_powerType == PowerType.E_InvincibleCloack) || (m_powerType == PowerType.E_SpeedingBullet))
			return true;
		else
			return false;
	}

	private void clipProgressBar(float targetTime)
	{
		// Timer, and with it the power, stands still while the game is paused or Revival is
		// counting down.
		if (!GameManager.instance.isGamePaused() && Revival.instance.m_gamePlayState != Revival.GamePlayState.E_Countdown)
		{
			Timer += Time.deltaTime * 1f;
			progressBar.gameObject.SetActive(true);
			// The bar shrinks from full to empty: with a 10 s power at Timer 2.5, fill = 0.75.
			float fill = 1f - Timer / targetTime;
			progressBar.clipTopRight = new Vector2(fill, 1f);
		}
	}

	public void playDoubleCoinEffect(bool flag)
	{
		if(flag)
		{
			m_doublecoinEfffect.SetActive(true);
			m_doublecoinEfffect.GetComponent<iTweenEvent>().Play();
		}
		else
		{
			m_doublecoinEfffect.SetActive(false);
			m_doublecoinEfffect.GetComponent<iTweenEvent>().Stop();
			// Restores the 1.2 scale saved in Start after the tween may have changed it.
			m_doublecoinEfffect.transform.localScale = resetDoubleCoinEffect;
		}
	}

	public PowerupGracePeriod getPowerupGracePeriodStatus()
	{
		return m_powerUpGracePeriod;
	}

	/// <summary>
	/// activatePowerUp clears this and deactivatePowerUp sets it. Pickups also set it when disabled
	/// while no power is active.
	/// </summary>
	public bool shouldSpawnPowerup
	{
		set { m_shouldSpwanPowerup = value; }
		get { return m_shouldSpwanPowerup; }
	}
}
