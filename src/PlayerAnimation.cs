/*
 * Drives the player's legacy Animation component as a state machine. Public methods such as jump,
 * slide, TurnLeft and Fall only record a target state and a play-once flag through
 * ChangeAnimationState. Update then reads that state each frame, starts the matching clip once
 * and, for most one-shot states, moves on to run or to a follow-up state when the clip stops
 * playing. Update also keeps the run clip speed in line with SpeedVariation unless the
 * speeding-bullet power-up is active. gameOver freezes input and the camera, picks a death or
 * chaser-grab path by cause, and starts a two-second coroutine that ends a multiplayer round or
 * shows the single-player game-over screen. Pausing sets every clip's speed to 0 or 1 through the
 * GameManager pause event subscribed in OnEnable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class PlayerAnimation : MonoBehaviour {

	/// <summary>
	/// Update's switch has a case for each value except E_NONE, E_SLIDE, E_DEATH and E_ROLL; in
	/// those states Update only sets the run clip speed.
	/// </summary>
	public enum PlayerAnimationState
	{
		E_NONE,
		E_IDLE,
		E_RUN,
		E_JUMP,
		E_JUMP2,
		E_SLIDE,
		E_FORWARDSLIDE,
		E_BACKWARDSLIDE,
		E_FORWARDDEATH,
		E_BACKWARDDEATH,
		E_DEATH,
		E_ROLL,
		E_LEFTTURN,
		E_RIGHTTURN,
		E_TURNLEFTBALANCE,
		E_TURNRIGHTBALANCE,
		E_FALL,
		E_TRIP,
		E_FLIP,
		E_DINOSLIDE,
		E_SKYDIVING,
		E_SKYDIVINGLEFT,
		E_SCIENTISTCAUGHT,
	}
	/// <summary>
	/// Read by Update every frame to pick which clip to start or leave.
	/// </summary>
	public PlayerAnimationState m_animState = PlayerAnimationState.E_IDLE;
	/// <summary>
	/// Fade time for the left and right turn cross-fades; the other cross-fades use 0.1 seconds or
	/// the Animation default.
	/// </summary>
	public float runTransitionTime;

	public string runAnimationName = "Run";
	public string idleAnimationName = "Idle";

	public string runJumpAnimationName = "Jump";
	public string runJumpAnimationName2 = "Jump2";

	public string ForwardSlideAnimationName = "ForwardSlide";
	public string BackSlideAnimationName = "BackwardSlide";

	public string backwardDeathAnimationName = "BackDeath";
	public string forwardDeathAnimationName = "FrontDeath";

	public string rollAnimationName = "Roll";
	public string slideAnimationName = "Slide";

	public string turnLeftBalance = "TurnLeftBalance";
	public string turnLeftSlide = "TurnLeftSlide";

	public string turnRightBalance = "TurnRightBalance";
	public string turnRightSlide = "TurnRightSlide";

	public string trip = "Trip";
	public string fall = "Fall";

	public string ScientistFlip = "ScientistFlip";

	public string DinoSlide = "DinoSlide";

	public string SkyDiving = "SkyDiving";
	public string SkyDivingLeft = "SkyDivingLeft";

	/// <summary>
	/// Ends of the range that setRunSpeed(speed, t) interpolates between. With slow 1 and fast 2, t
	/// = 0.5 gives a run speed of 1.5; with both at 1, any t gives 1.
	/// </summary>
	public float slowRunSpeed = 1.0f;
	public float fastRunSpeed = 1.0f;

	private Animation thisAnimation;
	/// <summary>
	/// Set in Start to the instance that started last; other classes reach the player animation
	/// through it.
	/// </summary>
	public static PlayerAnimation instance;

	/// <summary>
	/// True means the current state's clip has not been started yet. Update clears it when it
	/// starts the clip, so on later frames a state whose clip is no longer playing moves to its
	/// follow-up state instead of replaying.
	/// </summary>
	private bool m_playAnimationOnce;
	private bool m_isReadyForSlide;
	private bool m_isRivival;
	public static bool m_deathFlag;

	/// <summary>
	/// Looks up the component again on every call. Update overwrites this speed on the next frame
	/// unless the speeding-bullet power-up is active.
	/// </summary>
	public void setRunSpeed(float speed)
	{
		thisAnimation = GetComponent ("Animation") as Animation;
		thisAnimation[runAnimationName].speed = speed;
	}
	/// <summary>
	/// Mathf.Lerp clamps t to 0..1, so the speed stays between slowRunSpeed and fastRunSpeed. The
	/// component is fetched only if it is not cached yet.
	/// </summary>
	public void setRunSpeed(float speed,float t)
	{
		if(thisAnimation == null) thisAnimation = transform.GetComponent<Animation>();
		thisAnimation[runAnimationName].speed = Mathf.Lerp(slowRunSpeed,fastRunSpeed,t);
	}
	// Use this for initialization
	void Start () {
		instance = this;
		thisAnimation = GetComponent ("Animation") as Animation;
		// Starting in idle makes the first Update play the idle clip.
		ChangeAnimationState (PlayerAnimationState.E_IDLE);

	}
	public List<GameObject> m_CharComponents = new List<GameObject>();
	// Update is called once per frame
	void Update () {

		// Runs before the switch on every frame. It also overrides the zero speed that onPauseGame
		// gives the run clip, which is why the E_RUN case sets it back to 0 while the game is
		// paused.
		if(PowerUpController.instance.getActivePowerUp() != PowerType.E_SpeedingBullet)
		{
			thisAnimation [runAnimationName].speed = SpeedVariation.animation_Speed;
		}
		switch (m_animState) {
		case PlayerAnimationState.E_IDLE:
			if(!animation.IsPlaying(idleAnimationName))
			{
				thisAnimation.Play(idleAnimationName);
			}
			break;

		case PlayerAnimationState.E_RUN:
			if(GameManager.instance.isGamePaused()) thisAnimation [runAnimationName].speed  = 0;
			// The chaser is switched to its run animation each time the run clip has to be
			// restarted here.
			if (!animation.IsPlaying (runAnimationName)) 
			{
				thisAnimation.Play(runAnimationName);

				ChaseController.instance.changeAnimationState(ChaseController.AnimStates.E_BTTRUN);
			}
			break;
		
		// On the first frame the slide clip is cross-faded in. After it ends, the state returns to
		// run and the collider leaves half height, so the player cannot stay crouched after the
		// clip.
		case PlayerAnimationState.E_FORWARDSLIDE:
			if (!animation.IsPlaying (ForwardSlideAnimationName))
			{
				if(m_playAnimationOnce)
				{
					m_playAnimationOnce = false;
					thisAnimation.CrossFade(ForwardSlideAnimationName, 0.1f);
				}
				else
				{
					ChangeAnimationState(PlayerAnimationState.E_RUN);
					PlayerController.instance.setCharacterColliderHeighthalf(false);
				}
			}
			break;
			
		case PlayerAnimationState.E_BACKWARDSLIDE:
			if (!animation.IsPlaying (BackSlideAnimationName))
			{
				if(m_playAnimationOnce)
				{
					m_playAnimationOnce = false;
					thisAnimation.CrossFade(BackSlideAnimationName,0.1f);
				}
				else
				{
					ChangeAnimationState(PlayerAnimationState.E_RUN);
					PlayerController.instance.setCharacterColliderHeighthalf(false);
				}
			}
			break;
		
		// Death states do not leave by themselves; they remain until another call changes the
		// state.
		case PlayerAnimationState.E_BACKWARDDEATH:
			if(m_playAnimationOnce)
			{
				Revival.instance.pausebutton.SetActive(false);
				m_playAnimationOnce = false;
				if(!animation.IsPlaying(backwardDeathAnimationName))
				{
					thisAnimation.CrossFade(backwardDeathAnimationName);
				}
			}
			// Checked on every frame spent in backward death, not only on the first.
			if(PowerUpController.instance.getActivePowerUp() != PowerType.E_NONE)
			{
				PowerUpController.instance.deactivatePowerUp();
			}
			break;
			
		case PlayerAnimationState.E_FORWARDDEATH:
			if(m_playAnimationOnce)
			{
				Revival.instance.pausebutton.SetActive(false);
				m_playAnimationOnce = false;
				if(!animation.IsPlaying(forwardDeathAnimationName))
				{
					thisAnimation.CrossFade(forwardDeathAnimationName);
				}
			}
			break;
			
		// If a slide clip is still playing when the jump starts, the half-height collider is
		// restored first. When the jump clip ends, a jump queued through InputController starts a
		// new jump through PlayerController; either way the state returns to run.
		case PlayerAnimationState.E_JUMP:
			if (!animation.IsPlaying (runJumpAnimationName))
			{
				if (m_playAnimationOnce)
				{
					if(animation.IsPlaying(ForwardSlideAnimationName) || animation.IsPlaying(BackSlideAnimationName))
					{
						PlayerController.instance.setCharacterColliderHeighthalf(false);
					}
					m_playAnimationOnce = false;
					thisAnimation.CrossFade(runJumpAnimationName);
				}
				else
				{
					if(InputController.instance.getQueJumpAnim()) {
						ChangeAnimationState(PlayerAnimationState.E_RUN);
						PlayerController.instance.jump(false);
					} else {
						ChangeAnimationState(PlayerAnimationState.E_RUN);
					}
				}
			}
			break;
		
		case PlayerAnimationState.E_JUMP2:
			if (!animation.IsPlaying (runJumpAnimationName2)) 
			{
				if (m_playAnimationOnce)
				{
					if(animation.IsPlaying(ForwardSlideAnimationName) || animation.IsPlaying(BackSlideAnimationName))
					{
						PlayerController.instance.setCharacterColliderHeighthalf(false);
					}
					m_playAnimationOnce = false;
					thisAnimation.CrossFade(runJumpAnimationName2);
				}
				else
				{
					if(InputController.instance.getQueJumpAnim())
					{
						ChangeAnimationState(PlayerAnimationState.E_RUN);
						PlayerController.instance.jump(false);

					}
					else
					{
						ChangeAnimationState(PlayerAnimationState.E_RUN);
					}
				}
			}
			break;
		
		// Turn states start their clip once and then stay put. They never return to run in this
		// switch, so another call must change the state afterwards.
		case PlayerAnimationState.E_LEFTTURN:
			if(!animation.IsPlaying(turnLeftSlide) && m_playAnimationOnce)
			{
				m_playAnimationOnce = false;
				thisAnimation.CrossFade(turnLeftSlide,runTransitionTime);
			}
			else
			{
				//do nothing here.
			}
			break;
		
		case PlayerAnimationState.E_RIGHTTURN:
			if(!animation.IsPlaying(turnRightSlide) && m_playAnimationOnce)
			{
				m_playAnimationOnce = false;
				thisAnimation.CrossFade(turnRightSlide,runTransitionTime);
			}
			else 
			{
				//do nothing here.
			}
			break;
		
		case PlayerAnimationState.E_TURNLEFTBALANCE:
			if (!animation.IsPlaying (turnLeftBalance) && m_playAnimationOnce) 
			{
				m_playAnimationOnce = false;
				thisAnimation.CrossFade (turnLeftBalance);
			}
			else
			{          //do nothing here.
			}
			break;
		
		case PlayerAnimationState.E_TURNRIGHTBALANCE:
			if(!animation.IsPlaying(turnRightBalance) && m_playAnimationOnce)
			{
				m_playAnimationOnce = false;
				thisAnimation.CrossFade(turnRightBalance);
			}
			else
			{
				//do nothing here.
			}
			break;
		case PlayerAnimationState.E_TRIP:
			if(!animation.IsPlaying(trip))
			{
				if(m_playAnimationOnce)
				{
					m_playAnimationOnce = false;
					thisAnimation.CrossFade(trip);
				}
				else
				{
					ChangeAnimationState(PlayerAnimationState.E_RUN);
				}
			}
			break;

		// The first frame starts the fall clip with Play, which does not fade. On each later frame
		// while the clip is playing, GameManager.gameOver is called: Wall when the current
		// platform is a left or right turn, otherwise Pit.
		case PlayerAnimationState.E_FALL:
			if (!animation.IsPlaying (fall)) {
				if (m_playAnimationOnce) {

						m_playAnimationOnce = false;
						thisAnimation.Play (fall);
				} 
			} else {
				if(PlayerController.instance.platformObject.leftTurn || PlayerController.instance.platformObject.rightTurn)
				{
					GameManager.instance.gameOver(GameOverType.Wall);
				}
				else
				{ 
					GameManager.instance.gameOver(GameOverType.Pit);
				}
			}
			break;

		case PlayerAnimationState.E_FLIP:
			if(!animation.IsPlaying(ScientistFlip))
			{
				if(m_playAnimationOnce)
				{
					m_playAnimationOnce = false;
					// Stops every clip, so the flip fades in from no playing clip.
					animation.Stop();
					thisAnimation.CrossFade(ScientistFlip);
				}
				else
				{
					
					ChangeAnimationState(PlayerAnimationState.E_RUN);
				}
			}
			break;

		// Chains DINOSLIDE to FLIP, and FLIP then returns to RUN.
		case PlayerAnimationState.E_DINOSLIDE:
			if(!animation.IsPlaying(DinoSlide))
			{
				if(m_playAnimationOnce)
				{
					m_playAnimationOnce = false;
					thisAnimation.CrossFade(DinoSlide);
				}
				else
				{
					ChangeAnimationState(PlayerAnimationState.E_FLIP);
				}
			}
			break;

		case PlayerAnimationState.E_SKYDIVING:
			if(!animation.IsPlaying(SkyDiving))
			{
				if(m_playAnimationOnce)
				{
					m_playAnimationOnce = false;
					thisAnimation.CrossFade(SkyDiving);
				}
				else
				{
					ChangeAnimationState(PlayerAnimationState.E_RUN);
				}
			}
			break;

		// Chains SKYDIVINGLEFT to SKYDIVING, then to RUN.
		case PlayerAnimationState.E_SKYDIVINGLEFT:
			if(!animation.IsPlaying(SkyDivingLeft))
			{
				if(m_playAnimationOnce)
				{
					m_playAnimationOnce = false;
					thisAnimation.CrossFade(SkyDivingLeft);
				}
				else
				{
					ChangeAnimationState(PlayerAnimationState.E_SKYDIVING);
				}
			}
			break;

		// The caught clip plays, at 1.5x speed, only when selected character 0 is chosen. For any
		// other character nothing starts, so the next frame finds no clip and sets E_NONE, where
		// the switch does nothing.
		case PlayerAnimationState.E_SCIENTISTCAUGHT:
			if(!animation.IsPlaying("ScientistCaught"))
			{
				if(m_playAnimationOnce)
				{
					m_playAnimationOnce = false;
					if(GameInfo.Instance().getSelectedCharacter() == 0)
					{
						thisAnimation["ScientistCaught"].speed = 1.5f;
						thisAnimation.CrossFade("ScientistCaught");

					}
				}
				else
				{
					ChangeAnimationState(PlayerAnimationState.E_NONE);
				}
			}
			break;



		}
	}
	 /// <summary>
	 /// Same lookup as Start, but without setting the instance or the state.
	 /// </summary>
	 public void init()
	{
		thisAnimation = GetComponent ("Animation") as Animation;
	}

	/// <summary>
	/// Paired with the removal in OnDisable so a disabled player does not receive pause events;
	/// both need GameManager.instance to exist.
	/// </summary>
	public void OnEnable()
	{
		GameManager.instance.onPauseGame += onPauseGame;
	}

	public void OnDisable()
	{
		GameManager.instance.onPauseGame -= onPauseGame;
	}
	public void run()
	{
		// Passes playOnce false; the run case ignores the flag and restarts the run clip whenever
		// it is not playing.
		ChangeAnimationState (PlayerAnimationState.E_RUN,false);
	}

	public void strafe(bool right)
	{
		if (right) 
		{

		} else
		{

		}
	}

	public void jump()
	{
		// With integer arguments the upper bound is excluded, so r is 0 or 1 and each jump clip is
		// picked about half the time. The chaser starts its jump at the same moment.
		int r = Random.Range (0, 2);

		ChaseController.instance.changeAnimationState(ChaseController.AnimStates.E_BTTJUMP);

		if (r == 0)
		{
			ChangeAnimationState (PlayerAnimationState.E_JUMP);
		} 
		else
		{
			ChangeAnimationState (PlayerAnimationState.E_JUMP2);
		}
	}

	public void slide()
	{
		// Same 0-or-1 choice between forward and backward slide, with the chaser set to run.
		int r = Random.Range (0, 2);

		ChaseController.instance.bttRun();

		if (r == 0)
		{
			ChangeAnimationState (PlayerAnimationState.E_FORWARDSLIDE);
		} 
		else
		{
			ChangeAnimationState (PlayerAnimationState.E_BACKWARDSLIDE);
		}
	}

	public void attack()
	{

	}

	/// <summary>
	/// Stops every clip but keeps m_animState. The next Update may start a clip again, for example
	/// run or idle.
	/// </summary>
	public void stopAnim()
	{
		animation.Stop ();
	}

	public void idle()
	{
		ChangeAnimationState (PlayerAnimationState.E_IDLE);
	}
	public void TurnLeft()
	{
		ChangeAnimationState (PlayerAnimationState.E_LEFTTURN);
	}
	public void TurnLeftBalance()
	{
		ChangeAnimationState (PlayerAnimationState.E_TURNLEFTBALANCE);
	}
	public void TurnRight()
	{
		ChangeAnimationState (PlayerAnimationState.E_RIGHTTURN);
	}
	public void TurnRightBalance()
	{
		ChangeAnimationState (PlayerAnimationState.E_TURNRIGHTBALANCE);
	}
	public void Fall()
	{
		ChangeAnimationState (PlayerAnimationState.E_FALL);
	}
	public void Trip()
	{
		ChangeAnimationState (PlayerAnimationState.E_TRIP);
	
	}
	public void reset()
	{
		ChangeAnimationState (PlayerAnimationState.E_IDLE);
		setReadyForSlide(false);
	}
	/// <summary>
	/// Stops stumbling, records the revival point at the player's position with the camera's
	/// height, and disables gestures and camera movement before the death animation is chosen.
	/// </summary>
	public void gameOver(GameOverType gameOverType)
	{
		PlayerController.instance.stopStumbleCoroutine ();

		Revival.instance.m_positionofRevival = this.transform.position;
		Revival.instance.m_positionofRevival.y = CameraMovement.instance.transform.position.y;
		InputController.instance.setGestureEnabled(false);
		CameraMovement.instance.m_currCameraState = CameraMovement.CAMERA_STATE.NONE;
		// For these causes, a chaser on screen is moved in and plays its grab while the player
		// keeps its current state. Otherwise the player plays backward death and the chaser stops.
		// Pit and Waterfall change no state here.
		if(gameOverType != GameOverType.Pit && gameOverType != GameOverType.Waterfall && gameOverType != GameOverType.Trex) 
		{
			if(ChaseController.instance.isAgentinScreen())
			{
				ChaseController.instance.setBttDist(3, 50, true);
				ChaseController.instance.playBttGrab();
			}
			else
			{
				ChangeAnimationState(PlayerAnimationState.E_BACKWARDDEATH);
				ChaseController.instance.changeAnimationState(ChaseController.AnimStates.E_BTTSTOP);
			}
		}
		if(gameOverType == GameOverType.Trex)
		{
			ChangeAnimationState(PlayerAnimationState.E_BACKWARDDEATH);
			ChaseController.instance.changeAnimationState(ChaseController.AnimStates.E_BTTSTOP);
		}
		// Started by name, so StopCoroutine("GameOverScreen") can cancel it.
		StartCoroutine ("GameOverScreen");
		Revival.instance.pausebutton.SetActive (false);

		DataManager.instance.f_Collision = true;
	}

	IEnumerator GameOverScreen ()
	{
		// After the two-second delay, a multiplayer round still playing is ended as a loss: the
		// game is paused and the score is sent. With no multiplayer session, the single-player
		// screen is shown. Any other multiplayer state gets neither.
		yield return new WaitForSeconds (2f);

		if (PowerUpController.instance.getActivePowerUp () != PowerType.E_NONE) {
			PowerUpController.instance.deactivatePowerUp ();
		}

		if(Multiplayer.Instance.e_GameState == Multiplayer.E_GameState.E_Playing)
		{
			Multiplayer.Instance.e_GameState = Multiplayer.E_GameState.E_Finished;
			Multiplayer.Instance.mIsWinner = false;
			GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_MULTIPLAYERGAMEOVER; 
			GameManager.instance.pauseGame (true);
			PowerUpController.instance.deactivatePowerUp ();
			Multiplayer.Instance.SendScore(true);
		}
		else if (Multiplayer.Instance.e_GameState == Multiplayer .E_GameState.E_None)
		{
			GameManager.instance.GameOverScreen();
		}
	}
	public void onPauseGame(bool paused)
	{
		// Resuming sets every clip to speed 1, which drops custom speeds such as the 1.5 caught
		// speed. The run clip gets its own speed back from Update.
		float newSpeed = paused? 0 : 1;

		foreach(AnimationState animState in thisAnimation)
		{
			animState.speed = newSpeed;
		}
	}

	public bool isAnimPlaying(string animName)
	{
		if(animation.IsPlaying(animName))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only records the request; nothing plays until the next Update reads the state and flag.
	/// </summary>
	public void ChangeAnimationState(PlayerAnimationState state_, bool playOnce = true, object unused = null)
	{
		m_animState = state_;
		m_playAnimationOnce = playOnce;
	}

	public PlayerAnimationState getAnimationState()
	{
		return m_animState ;
	}

	/// <summary>
	/// Cleared by reset and read back through getReadyForSlide.
	/// </summary>
	public void setReadyForSlide(bool flag)
	{
		m_isReadyForSlide = flag;
	}

	public bool getReadyForSlide()
	{
		return m_isReadyForSlide ;
	}

	public bool getIsRivival()
	{
		return m_isRivival;
	}
}
