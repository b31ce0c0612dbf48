/*
 * Decides what happens when the player's collider enters an obstacle trigger, checking cases in
 * order. A magnet is cancelled. A shield, grace period, god mode, transition, speeding bullet or
 * cloak absorbs the hit, though walls can still end the game. Deadly obstacles end the game, while
 * other hits trip the player and bring the chaser closer. The object's name (Wall, HeadCollider,
 * LegCollider) selects the outcome, and GameManager.collideonce stops repeat hits from counting
 * within one second.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class ObstacleTrigger : MonoBehaviour
{
	public bool m_death;
	protected int playerLayer;
	public float HealthClip;
    /// <summary>
    /// Starts at 1, so Update does nothing until a counted hit resets it to 0.
    /// </summary>
    private float timercollide = 1;
    private int tripCount = 0;

    /// <summary>
    /// Chaser distances set in Start. A counted hit with the chaser off screen and a distance of
    /// 120 or less resets the distance to 20 and brings the chaser on screen.
    /// </summary>
    private float m_bttStartDistance;
    private float m_bttMaxDistance;

    public void Awake()
	{
		playerLayer = LayerMask.NameToLayer("Player");
	}

    void Start()
    {
        m_bttStartDistance = 20f;
        m_bttMaxDistance = 120.0f;
    }

    void Update()
	{
        // Clears collideonce one second after this obstacle counted a hit.
        if (timercollide < 1)
        {
            timercollide += Time.deltaTime;
            if (timercollide >= 1)
                GameManager.instance.collideonce = false;
        }
    }
    

	public void OnTriggerEnter(Collider other)
	{
		// Any player contact cancels a magnet before the other checks run.
		if(PowerUpController.instance.getActivePowerUp() == PowerType.E_Magnet  && other.gameObject.layer == playerLayer)
		{
			PowerUpController.instance.deactivatePowerUp();
		}

		// A shield or grace period absorbs the hit and ends the power-up, but a wall still ends
		// the game. Non-player colliders fall through to the later checks.
		if(PowerUpController.instance.getActivePowerUp() == PowerType.E_CrystalShield || PowerUpController.instance.getPowerupGracePeriodStatus() == PowerupGracePeriod.E_PowerupGracePeriod)
		{
			if(other.gameObject.layer == playerLayer)
			{
				if(PowerUpController.instance.getActivePowerUp() == PowerType.E_CrystalShield || PowerUpController.instance.getPowerupGracePeriodStatus() == PowerupGracePeriod.E_PowerupGracePeriod)
				{
					if(name.Contains("Wall"))
					{
						GameManager.instance.gameOver(GameOverType.Wall);
					}
				}
				PowerUpController.instance.deactivatePowerUp();
				return;
			}
		}

		// These states ignore the hit without ending the power-up, and only a cloak or grace
		// period still lets a wall end the game.
		if(Revival.instance.m_gamePlayState == Revival.GamePlayState.E_GodMode || 
           Revival.instance.m_gamePlayState == Revival.GamePlayState.E_Transition ||
           PowerUpController.instance.getActivePowerUp() == PowerType.E_SpeedingBullet || 
           PowerUpController.instance.getActivePowerUp() == PowerType.E_InvincibleCloack || 
           PowerUpController.instance.getPowerupGracePeriodStatus() == PowerupGracePeriod.E_PowerupGracePeriod)
		{
			if(other.gameObject.layer == playerLayer)
			{
				if(PowerUpController.instance.getActivePowerUp() == PowerType.E_InvincibleCloack ||
					PowerUpController.instance.getPowerupGracePeriodStatus() == PowerupGracePeriod.E_PowerupGracePeriod)
				{
					if(name.Contains("Wall"))
					{
						GameManager.instance.gameOver(GameOverType.Wall);
					}
				}
				return;
			}
		}
		
		// Sliding under a head collider does not count as a hit.
		if(name.Contains("HeadCollider") && PlayerController.instance.getIsSliding() && other.gameObject.layer == playerLayer)
		{
			return;
		}
		
		
		// In the tutorial, normal time is restored and the hit is then handled as usual.
		if(GameInfo.Instance().getTutorial() == 1 && other.gameObject.layer == playerLayer) 
		{
			speedup ();
            if (AssetBundleManager.Instance().isDebug)
               MyDebug.Log("Revival L : " + gameObject.transform.parent.gameObject.name);
		}
		// Deadly obstacles end the game, with the game-over type and sound chosen from the name.
		// The HeadCollider case returns before the revival position is stored.
		if(m_death && other.gameObject.layer == playerLayer)
		{
			DataManager.instance.SetCollisionCount(PlayerController.instance.maxCollisions);
			
			if(name.Contains("HeadCollider"))
			{
				GameManager.instance.gameOver(GameOverType.Trex);
				return;
			}
			
			if(name.Contains("Wall"))
			{
				SoundManager.instance.playeSfxSound("hit_wall");
				GameManager.instance.gameOver(GameOverType.Wall);
			}
			else
			{
				if (GameInfo.Instance().getSelectedCharacter() == 1) {
					SoundManager.instance.playeSfxSound("girl die");								
				}
				else
				{
					SoundManager.instance.playeSfxSound("hit_object");			
				}
				
				GameManager.instance.gameOver(GameOverType.Gameover);
			}
			
			Revival.instance.m_positionofRevival = other.transform.position;
		}
		
		
		// Non-deadly hits count at most once per second across all obstacles, through the shared
		// collideonce flag.
		if(!m_death && (other.gameObject.layer == playerLayer) && !GameManager.instance.collideonce && !GameManager.instance.m_isGameOver)
		{
			if(name.Contains("LegCollider") && ChaseController.instance.isAgentinScreen())
			{				
				GameManager.instance.gameOver(GameOverType.Trex);
				return;
			}

            // Example: a distance of 150 is above 120 and is reduced. A distance of 100 with the
            // chaser off screen becomes 20 and the chaser appears. With the chaser already on
            // screen and a distance of 20, the game ends.
            if (ChaseController.instance != null)
            {
                if (!ChaseController.instance.isAgentinScreen() && DataManager.instance.getBttDistance() <= m_bttMaxDistance)
                {
                    DataManager.instance.setBttDistance(m_bttStartDistance);
                    ChaseController.instance.setAgentinScreen(true);
                }
                else if (DataManager.instance.getBttDistance() > m_bttMaxDistance)
                {
                    DataManager.instance.subtractBttDistance();
                }
                else
                {
                    GameManager.instance.gameOver(GameOverType.Gameover);
                    return;
                }
            }
			
            if(AssetBundleManager.Instance().isDebug)
                MyDebug.Log("No of times" + tripCount + DataManager.instance.getCollisionCount() + GameManager.instance.collideonce);
            GameManager.instance.collideonce = true;
            timercollide = 0;

            DataManager.instance.obstacleCollision();
            // If the chaser is already on screen, the hit ends the game instead of tripping the
            // player.
            if (!ChaseController.instance.isBTTinScreen())
            {
                tripCount++;
                if(AssetBundleManager.Instance().isDebug)
                   MyDebug.Log("Trip");
                PlayerAnimation.instance.Trip();
                Achievements.Instance().m_playerHitWithObstacle = true;
                if (GameInfo.Instance().getSelectedCharacter() == 1)
                {
                    SoundManager.instance.playeSfxSound("trip female");
                }
                else
                {
                    SoundManager.instance.playeSfxSound("trip");
                }
            }
            else
            {
                MyDebug.Log("No of times" );
                SoundManager.instance.playeSfxSound("hit_object");
                PlayerAnimation.instance.ChangeAnimationState(PlayerAnimation.PlayerAnimationState.E_BACKWARDDEATH, true);
                GameManager.instance.gameOver(GameOverType.Gameover);
            }
			
		}
		
	}


	private void ClipHealthBar()
	{
		
	}

	/// <summary>
	/// Restores normal speed and clears the tutorial's slow-motion settings.
	/// </summary>
	private void speedup()
	{
		Tutorial.m_reducetimescale = false;
		Tutorial.m_timescale = 1.0f;
		Tutorial.m_action = 0;
		Time.timeScale = 1.0f;
	}
}
