/*
 * Runs death, revival and temporary invulnerability as a per-frame state machine over
 * m_gamePlayState, which other scripts set through ChangeGamePlayState or the public field. Death
 * records the distance and pauses. In the tutorial the run then rewinds and replays from 70
 * distance units back; otherwise the player restarts at the revival position and plays in god mode
 * for m_timeForGodMode seconds. enterOnce marks the one-time setup frame of a step. m_turnflag
 * together with objct requests an automatic turn at a turn platform while god mode runs.
 */
using UnityEngine;

public class Revival : MonoBehaviour {

	public enum GamePlayState
	{
		E_NONE = 0,
		E_Play,
		E_Pause,
		E_Transition,
		E_Countdown,
		E_Death,
		E_GodMode,
	}
	
	public Vector3 m_positionofRevival;
	public Revival.GamePlayState  m_gamePlayState ;
	public bool m_godModeFlag;
	public bool m_turnflag;
	public static Revival instance;
	public GameObject objct;
	public int m_distanceRecord;
	private float timer;
	public GameObject pausebutton;
	public bool enterOnce;
	public bool AnimFlag;	//To Play Animation
	public bool m_ResetTutorialText;
	public bool m_isAutoRevival;		// To Handle auto revivla based on Animation and InGameUi script
	/// <summary>
	/// Shared with PowerUpController, which uses it as the god-mode power duration; the countdown
	/// sets it back to 3.
	/// </summary>
	public float m_timeForGodMode = 3;

	void Awake(){
		instance = this;
		// Starts in E_NONE, which Update ignores.
		m_gamePlayState = GamePlayState.E_NONE;
	}

	// Use this for initialization
	void Start () {

		enterOnce = false;
	}

	// Update is called once per frame
	void Update () {

		switch(m_gamePlayState)
		{
			case GamePlayState.E_Play:
				break;

			case GamePlayState.E_Pause:
				// Pause is reapplied every frame while in this state.
				GameManager.instance.pauseGame (true);
				break;

			case GamePlayState.E_Transition:
				if(GameInfo.Instance().getTutorial()== 1)
				{
					// Death has already lowered distance by 70 and set enterOnce, so the first frame
					// resumes here and the run rewinds until distance is back at the recorded death
					// point; the else branch then lowers distance by 70 again and plays on.
					if(m_distanceRecord > DataManager.instance.getDistance())
					{
						if(enterOnce)
						{
							if(AssetBundleManager.Instance().isDebug)
								MyDebug.Log("@@@@@@@@@@@Once Transition");
							enterOnce = false;
							GameManager.instance.pauseGame (false);
							GameManager.instance.startGame (true);
							// Player and camera target move to the revival point's x and z but
							// keep the camera target's height.
							PlayerController.instance.transform.position = new Vector3(m_positionofRevival.x , CameraMovement.instance.target.position.y , m_positionofRevival.z);
							CameraMovement.instance.target.position = new Vector3(m_positionofRevival.x , CameraMovement.instance.target.position.y , m_positionofRevival.z);
							PlayerController.instance.getCapsuleCollider().center = new Vector3(0f,1.63f,0.24f);
							PlayerController.instance.getCapsuleCollider().direction=1;
							GameManager.instance.m_CameraDirection.transform.position = new Vector3(PlayerController.instance.transform.position.x, PlayerController.instance.transform.position.y+0.8f, PlayerController.instance.transform.position.z);
							
							CameraMovement.instance.setCameraState(CameraMovement.CAMERA_STATE.E_GAMEPLAY);
							// Move direction is flipped here for the rewind and back in the else
							// branch, which also undoes this platform speed increment.
							InfiniteObjectGenerator.instance.moveDirection = -InfiniteObjectGenerator.instance.moveDirection;
							SpeedVariation.platform_Speed ++;
						}
					}
					else
					{
						if(AssetBundleManager.Instance().isDebug)
							MyDebug.Log("Transition Else");

						//Do Black Screen fade
						CameraFade.instance.setFadeSpeed(6f);
						CameraFade.instance.fadeOut(true);

						enterOnce = false;
						GameManager.instance.pauseGame (true);
						DataManager.instance.setDistance(DataManager.instance.getDistance()-70);
						timer = 0f;
						InGameUi.instance.afterAutoRevival ();
						InfiniteObjectGenerator.instance.moveDirection = -InfiniteObjectGenerator.instance.moveDirection;
						TutorialTextScript.instance.resetTutorialText();
						
						SpeedVariation.platform_Speed --;
						PlayerController.instance.changeSlots(SlotPosition.Center);
						PlayerController.instance.checkForCurvedPlatform();
						PlayerAnimation.instance.ChangeAnimationState(PlayerAnimation.PlayerAnimationState.E_RUN, true, null);
						PlayerAnimation.instance.setReadyForSlide(false);
						PlayerController.instance.setCanTurn(false);
					}
				}
				else
				{
					// Outside the tutorial, the revived player stays in god mode until distance
					// passes the death record by 40: a death at 500 keeps this branch running
					// until distance reaches 540.
					if(m_distanceRecord+40 > DataManager.instance.getDistance())
					{
						if(enterOnce)
						{
							if(AssetBundleManager.Instance().isDebug)
								MyDebug.Log("revival @@@@@@@@@@@Once Transition");
							
							enterOnce = false;
							GameManager.instance.pauseGame (false);
							GameManager.instance.startGame (true);
							PlayerController.instance.transform.position = new Vector3(m_positionofRevival.x , CameraMovement.instance.target.position.y , m_positionofRevival.z);
							// The camera target and direction object are moved as well only when
							// the current platform is a turn.
							if(PlayerController.instance.platformObject.rightTurn ||PlayerController.instance.platformObject.leftTurn)
							{
								CameraMovement.instance.target.position = new Vector3(m_positionofRevival.x , CameraMovement.instance.target.position.y , m_positionofRevival.z);
								GameManager.instance.m_CameraDirection.transform.position = new Vector3(PlayerController.instance.transform.position.x, PlayerController.instance.transform.position.y+0.8f, PlayerController.instance.transform.position.z);
							}
							PlayerController.instance.getCapsuleCollider().center = new Vector3(0f,1.63f,0.24f);
							PlayerController.instance.getCapsuleCollider().direction=1;
							CameraMovement.instance.setCameraState(CameraMovement.CAMERA_STATE.E_GAMEPLAY);
						}
						// The first frame here only raises the flag. Later frames count timer up
						// to m_timeForGodMode and then clear it.
						if(!m_godModeFlag)
						{
							if(AssetBundleManager.Instance().isDebug)
								MyDebug.Log("GodModeFlag True");
							m_godModeFlag = true;
						}			
						else
						{
							timer += Time.deltaTime ;
							if (timer >= m_timeForGodMode)
							{
								m_godModeFlag = false;
								timer = 0f;
								RevivalLoading._clipTopRight = new Vector2(1,1);
							}
							if(m_turnflag )
							{
								// Turns the way the platform in objct allows. When it allows both,
								// Random.Range(0,2) returns 0 or 1, giving a left or right turn
								// with equal odds.
								if(objct != null && objct.GetComponent<PlatformObject>() != null)
								{
									if(objct.GetComponent<PlatformObject>().leftTurn && !objct.GetComponent<PlatformObject>().rightTurn)
									{
										if(AssetBundleManager.Instance().isDebug)
											MyDebug.Log("leftTurn");
										PlayerController.instance.turn(false , false);
									}
									else if(objct.GetComponent<PlatformObject>().rightTurn && !objct.GetComponent<PlatformObject>().leftTurn)
									{
										if(AssetBundleManager.Instance().isDebug)
											MyDebug.Log("rightTurn");
										PlayerController.instance.turn(true , false);
									}
									else if(objct.GetComponent<PlatformObject>().leftTurn && objct.GetComponent<PlatformObject>().rightTurn)
									{
										int rand = Random.Range(0,2);
										if(rand == 0)
										{
											PlayerController.instance.turn(false , false);
										}
										else
										{
											PlayerController.instance.turn(true , false);
										}
									}
								}
								// Set even when objct has no PlatformObject, and m_turnflag is
								// cleared, so each request is handled once.
								TurnTrigger.hasTurned = true;
								m_turnflag = false;
							}
						}
					}
					else
					{
						if(AssetBundleManager.Instance().isDebug)
							MyDebug.Log("revival Transition Else");
						// Past the window the run is paused behind a fade and any power-up is
						// dropped. enterOnce is set so that the later GodMode state restarts play
						// once.
						PlayerController.instance.activateGodEffect();
						CameraFade.instance.setFadeSpeed(6f);
						CameraFade.instance.fadeOut(true);

						enterOnce = true;
						GameManager.instance.pauseGame (true);
						m_godModeFlag = true;
						timer = 0f;
						if(PowerUpController.instance.getActivePowerUp() != PowerType.E_None)
						{
							PowerUpController.instance.deactivatePowerUp();
						}
						m_gamePlayState = GamePlayState.E_Countdown;
					}
				}
				break;
		
			case GamePlayState.E_Death:
				if(AssetBundleManager.Instance().isDebug)
					MyDebug.Log("Revival Script DeathTrigger");
				// enterOnce keeps the distance record and the 70-unit rewind from being taken
				// again on later frames of E_Death.
				if(!enterOnce)
				{
					m_distanceRecord = DataManager.instance.getDistance();
					if(GameInfo.Instance().getTutorial() == 1)
					{
						if(AssetBundleManager.Instance().isDebug)
							MyDebug.Log(" set dist :: "+(DataManager.instance.getDistance()- 70));
						m_isAutoRevival = true;

						// Example: dying at 500 sets distance to 430 here, and achievement
						// distance is set 70 below the distance read back after this call.
						DataManager.instance.setDistance(DataManager.instance.getDistance()- 70);

						DataManager.instance.setAchievementDistance(DataManager.instance.getDistance() - 70);
					}
					else
					{
						// Outside the tutorial, god mode is armed at once for the revival.
						m_godModeFlag = true;
					}
					GameManager.instance.pauseGame (true);
					timer = 0f;
					enterOnce = true;
				}
				break;
		
			// Nothing in this switch leaves Countdown; another script has to set the next state.
			case GamePlayState.E_Countdown:
				CameraMovement.instance.m_currCameraState = CameraMovement.CAMERA_STATE.NONE;
				pausebutton.SetActive(false);
				if(m_godModeFlag)
				{
					// AnimFlag plays Run once; every other countdown frame stops the player
					// animation.
					if(AnimFlag)
					{
						AnimFlag = false;
						PlayerAnimation.instance.animation.Play("Run");
					}
					else
					{
						PlayerAnimation.instance.animation.Stop();
					}
					// Set back to 3 s on every countdown frame while the flag is up.
					m_timeForGodMode = 3f;
				}
				break;
		
			case GamePlayState.E_GodMode:
				// On the first GodMode frame after the countdown: resume play, show the pause
				// button, and stand the capsule collider back along the Y axis.
				if(enterOnce)
				{											
					if(AssetBundleManager.Instance().isDebug)
						MyDebug.Log("@@@@@@@@@@@Once Godmode");
					pausebutton.SetActive(true);
					enterOnce = false;
					GameManager.instance.pauseGame (false);
					GameManager.instance.startGame (true);
					CameraMovement.instance.setCameraState(CameraMovement.CAMERA_STATE.E_GAMEPLAY);

					PlayerController.instance.getCapsuleCollider().direction=1;
					PlayerController.instance.getCapsuleCollider().center = new Vector3(0f,1.63f,0.24f);
				}
				// Once timer has cleared the flag, the next frame returns to normal play.
				if(!m_godModeFlag)
				{
					if(AssetBundleManager.Instance().isDebug)
						MyDebug.Log("GodModeFlag Godmode True");
					m_gamePlayState = GamePlayState.E_Play;
				}			
				else
				{
					timer += Time.deltaTime ;
					if (timer >= m_timeForGodMode)
					{
						m_godModeFlag = false;
						timer = 0f;
						RevivalLoading._clipTopRight = new Vector2(1,1);
					}
					if(m_turnflag )
					{
						if(AssetBundleManager.Instance().isDebug)
							MyDebug.Log("TurnTrigger Godmode");
						if(objct != null && objct.GetComponent<PlatformObject>() != null)
						{
							if(objct.GetComponent<PlatformObject>().leftTurn && !objct.GetComponent<PlatformObject>().rightTurn)
							{
								if(AssetBundleManager.Instance().isDebug)
									MyDebug.Log("leftTurn");
								PlayerController.instance.turn(false , false);
							}
							else if(objct.GetComponent<PlatformObject>().rightTurn && !objct.GetComponent<PlatformObject>().leftTurn)
							{
								if(AssetBundleManager.Instance().isDebug)
									MyDebug.Log("rightTurn");
								PlayerController.instance.turn(true , false);
							}
							else if(objct.GetComponent<PlatformObject>().leftTurn && objct.GetComponent<PlatformObject>().rightTurn)
							{
								int rand = Random.Range(0,2);
								if(rand == 0)
								{
									PlayerController.instance.turn(false , false);
								}
								else
								{
									PlayerController.instance.turn(true , false);
								}
							}
						}
						TurnTrigger.hasTurned = true;

						m_turnflag = false;
					}
				}
				break;
		}
	}

	/// <summary>
	/// The next Update acts on the new state.
	/// </summary>
	public void ChangeGamePlayState(GamePlayState state_)
	{
		m_gamePlayState = state_;
	}
	
	/// <summary>
	/// Works through the static instance, which Awake sets to the most recently awakened Revival.
	/// </summary>
	public void reset()
	{
		objct = null;
		m_godModeFlag = false;
		PlayerController.instance.setCanTurn(false);
		Revival.instance.m_gamePlayState = Revival.GamePlayState.E_NONE;
	}
}
