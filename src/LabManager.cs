/*
 * Drives the lab scene shown before each run as a state machine polled in Update. Entry shows the
 * lab, spawns the selected character, starts the entry camera animation and a sign-in attempt.
 * Main menu then waits for that animation to end and opens the multiplayer or main menu GUI
 * according to the Multiplayer state. Exit is set from outside through ChangeLabCameraState. It
 * either plays the first-time cutscene or runs the exit animations, and both paths end in
 * startGame, which clears per-run counters and hands control to the game. NONE leaves Update idle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LabManager : MonoBehaviour 
{
	public static LabManager instance;
	public GameObject Lab;
	public GameObject LabBtt;
	public GameObject Follow;
	public GameObject MainCamera;

	public string LabCamEntry = string.Empty;
	public string LabCamExit = string.Empty;

	public string LabBTTAgentRun = string.Empty;

	public string LabCharIdle = string.Empty;
	public string LabCharRun = string.Empty;


	public enum LAB_STATE
	{
		NONE = 0,
		E_LabEntry,
		E_LabMainMenu,
		E_LabExit,
	}
	/// <summary>
	/// Seconds of cutscene time; PlayVideoCoroutine overwrites it with the measured movie length
	/// and clears it to 0 at the end.
	/// </summary>
	public float timerForCutscene;

	 /// <summary>
	 /// Starting at E_LabEntry makes the first Update run the entry setup.
	 /// </summary>
	 LAB_STATE m_LabState = LAB_STATE.E_LabEntry;

	/// <summary>
	/// Indexed by character number; spwanLabCharacter and the saved selection use the same index.
	/// </summary>
	public List<GameObject> m_character = new List<GameObject>();

	/// <summary>
	/// Null until spwanLabCharacter runs, and the exit animations and LabReset read it.
	/// </summary>
	GameObject ActiveCharacter;

	void Awake()
	{
		instance = this;
	}
	// Use this for initialization
	void Start () 
	{
		SoundManager.instance.playeSfxSound("Lab intro3", 1.0f, false);
	}

	void Enable()
	{

	}

	public bool isPlayingCutscene = false;
	// Update is called once per frame
	void Update() {
		// The timer only advances while the cutscene flag is set. PlayVideoCoroutine sets it to the
		// real time the movie ran and reads it to log the cutscene as skipped or watched.
		if (isPlayingCutscene)
		{
			timerForCutscene += Time.deltaTime;
		}
		switch (m_LabState)
		{
			// Runs for one frame only, because it moves the state to main menu before the frame
			// ends.
			case LAB_STATE.E_LabEntry:
			{
				Lab.SetActive(true);
				spwanLabCharacter(GameInfo.Instance().getSelectedCharacter());
				Lab.GetComponent<Animation>().Play(LabCamEntry);
				GameManager.instance.LabCam.SetActive(true);
				ChangeLabCameraState(LAB_STATE.E_LabMainMenu);
				GooglePlayGameServices.Instance.Login(GooglePlayGameServices.E_Login.E_AtSplash);
			}
			break;
			case LAB_STATE.E_LabMainMenu:
			{
				// Waits frame by frame until the entry camera animation has finished before
				// showing any menu.
				if(!Lab.GetComponent<Animation>().IsPlaying(LabCamEntry))
				{
					LabBtt.SetActive(false);

					if(Multiplayer.Instance.e_GameState == Multiplayer.E_GameState.E_Invited )
					{
						MyDebug.Log("********** Accepting Invitation (Main Menu) **********");
						GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_WAITINGFORPLAYER;
						GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_MUTLIPLAYER;
						Multiplayer.Instance.e_GameState = Multiplayer.E_GameState.E_SettingUp;
						Multiplayer.Instance.AcceptInvitation(Multiplayer.Instance.Invitation.InvitationId);
					}
					else if(Multiplayer.Instance.e_GameState == Multiplayer.E_GameState.E_SettingUp)
					{
						MyDebug.Log("********** check Finding New Opponent(main menu) **********");
						// A game already in E_SettingUp goes straight into a new quick-match
						// search instead of the menu.
						Multiplayer.Instance.CreateQuickGame();
						FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_MULTIPLAYER,FlurryManager.MULTIPLAYER_PARAMETER_GAME_ENTER,"Through Game Over");
					}
					else if(Multiplayer.Instance.e_GameState == Multiplayer.E_GameState.E_Connected)
					{
						GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_MUTLIPLAYER;
					}
					else
					{
						GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_MAINMENU;
					}
					SoundManager.instance.playBgSound("TR Main Menu",0.5f);
					// Idling the state makes this menu setup run once.
					ChangeLabCameraState(LAB_STATE.NONE);
				}
			}
			break;
			
			case LAB_STATE.E_LabExit:
			{
				// The cutscene plays only in single player, only if the saved flag says it was
				// never played, and never while one is already running.
				if(Multiplayer.Instance.e_GameState == Multiplayer.E_GameState.E_Invalid && GameInfo.Instance().isComicCutScenePlayed() == 0 && isPlayingCutscene == false)
				{
					if(AssetBundleManager.Instance().isDebug)
					{
						MyDebug.Log("Start Video");
					}

					isPlayingCutscene = true;
					SoundManager.instance.stopBg();
			
					StartCoroutine(PlayVideoCoroutine());
					GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_NONE;
			
					// Idling the state stops Update from starting the coroutine again; the
					// coroutine itself calls startGame.
					m_LabState = LAB_STATE.NONE;
				}
				else
				{
					// LabBtt was hidden on the way into the main menu, so its inactive state marks
					// exit animations that have not started yet and keeps them from restarting
					// each frame.
					if(!LabBtt.activeSelf)
					{
						LabBtt.SetActive(true);
						LabBtt.GetComponent<Animation>()[LabBTTAgentRun].speed = 1.0f;
						LabBtt.GetComponent<Animation>().Play(LabBTTAgentRun);
						ActiveCharacter.GetComponent<Animation>()[LabCharRun].speed = 1.0f;
						ActiveCharacter.GetComponent<Animation>().Play(LabCharRun);
						Lab.GetComponent<Animation>()[LabCamExit].speed = 1.0f;
						Lab.GetComponent<Animation>().Play(LabCamExit);
						GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_NONE;
					}
					// Checked every frame until the exit camera animation ends, then the run
					// starts.
					if(!Lab.GetComponent<Animation>().IsPlaying(LabCamExit))
					{
						startGame();
					}
				}

			}
			break;
		}
	}

	/// <summary>
	/// Freezes the three exit animations where they are by setting speed to zero and idles the
	/// state machine; the exit branch sets speed back to 1 when it plays them again.
	/// </summary>
	public void StopLabAnimation()
	{
		LabBtt.GetComponent<Animation>()[LabBTTAgentRun].speed = 0.0f;
		ActiveCharacter.GetComponent<Animation>()[LabCharRun].speed = 0.0f;
		Lab.GetComponent<Animation>()[LabCamExit].speed = 0.0f;
		ChangeLabCameraState(LAB_STATE.NONE);
	}

	IEnumerator PlayVideoCoroutine()
	{
		if(AssetBundleManager.Instance().isDebug)
		{
			MyDebug.Log("Play Video");
		}

		// The movie holds the player, so frames and their time stand still while it plays; its
		// length is measured on the real clock.
		float movieStart = Time.realtimeSinceStartup;
		Handheld.PlayFullScreenMovie("TimeRunner_Cutscene.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFill);
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		timerForCutscene = Time.realtimeSinceStartup - movieStart;
		// Under 30 seconds of real time is logged as skipped; a tap after 12 s gives 12 < 30, so
		// "Skipped".
		if(timerForCutscene < 30.0f)
		{
			if(AssetBundleManager.Instance().isDebug)
			{
				MyDebug.Log(" ########## is cutscene skipped ############### ");
			}
			FlurryManager.Instance().FlurryLogEventWithParams (FlurryManager.EVENT_GAME_ENTER,FlurryManager.GAME_ENTER_PARAMETER_CUTSCENE,"Skipped");
		}
		else
		{
			if(AssetBundleManager.Instance().isDebug)
			{
				MyDebug.Log(" ########## is cutscene completed ############### ");
			}
			FlurryManager.Instance().FlurryLogEventWithParams (FlurryManager.EVENT_GAME_ENTER,FlurryManager.GAME_ENTER_PARAMETER_CUTSCENE,"Fully watched");

		}
		
		if(AssetBundleManager.Instance().isDebug)
		{
			MyDebug.Log("Video playback completed.");
		}
		
		if(AssetBundleManager.Instance().isDebug)
		{
			MyDebug.Log("Video playback completed."+Revival.instance.m_gamePlayState+"\tGUI:"+GUIStateManager.instance.GUIState);
		}
		
		Revival.instance.m_gamePlayState = Revival.GamePlayState.E_Play;
		
		// Saving 1 keeps the exit branch from playing the cutscene on later runs.
		GameInfo.Instance().setComicCutScenePlayed(1);
		// startGame runs 0.1 s after the movie, with the cutscene flag still set until it clears
		// it.
		yield return new WaitForSeconds(0.1f);
		startGame();
		MyDebug.Log("set played cutscene  :: "+GameInfo.Instance().isComicCutScenePlayed());		
		
		timerForCutscene = 0.0f;
	}

	public void ChangeLabCameraState(LAB_STATE _state)
	{
		m_LabState = _state;
	}

	/// <summary>
	/// Hides the previous character, shows m_character[no] and saves no as the selection; no must
	/// be a valid list index.
	/// </summary>
	public void spwanLabCharacter(int no)
	{
		if(ActiveCharacter != null)
		{
			ActiveCharacter.SetActive(false);
		}
		m_character[no].SetActive(true);
		ActiveCharacter = m_character[no];
		GameInfo.Instance().setSelectedCharacter(no);
		
	}

	public void startGame()
	{
		// Logs the era being played as the event's parameter name.
		FlurryManager.Instance().FlurryLogEventWithParams (FlurryManager.EVENT_YEARS, "" + GameInfo.Instance().getEra(),"Played");
		CurrentCharacter(GameInfo.Instance().getSelectedCharacter());
		Follow.SetActive(true);
		MainCamera.SetActive(true);
		Lab.SetActive(false);

		// Clears distance, score, checkpoint, collisions and coin and crystal counts so each run
		// starts from zero.
		DataManager.instance.setDistance(0);
		GameInfo.Instance().setScore(0,0);

		DataManager.instance.checkPoint = 0;
		DataManager.instance.SetCollisionCount(0);
		GameManager.levelcoin = 0;
		GameInfo.Instance().setCoins(0);
		EraSelection.instance.ResetAchievementCoinsDistance();

		GameInfo.Instance().setCrystal(0);
		// Routes into the tutorial section only when the tutorial flag is 1, the game is not
		// already in it, the era is futuristic and there is no multiplayer game. Any other era or
		// a multiplayer game clears the flag instead. A futuristic single-player run with the flag
		// at 0 leaves it unchanged.
		if(GameInfo.Instance().getTutorial() == 1 
		   && SectionManager.Instance().m_currSection != SectionManager.E_Section.E_Tutorial
		   && GameInfo.Instance().getEra() ==SectionManager.E_Era.E_FUTURISTIC_ERA
		   && Multiplayer.Instance.e_GameState == Multiplayer.E_GameState.E_Invalid)
		{
			SectionManager.Instance().setTransition(SectionManager.E_Section.E_Tutorial);

		}
		else if(GameInfo.Instance().getEra() != SectionManager.E_Era.E_FUTURISTIC_ERA
		        || Multiplayer.Instance.e_GameState != Multiplayer.E_GameState.E_Invalid)
		{
			GameInfo.Instance().setTutorial(0);
		}
		InfiniteObjectGenerator.instance.spawnObjectRun(true);
		GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NONE;
		Revival.instance.m_gamePlayState = Revival.GamePlayState.E_Play;
		ChaseController.instance.setAgentinScreen(true);
		DataManager.instance.resetBttDistance();

		// A multiplayer game that is ready moves to playing with the multiplayer HUD and the ad
		// hidden; every other run gets the normal HUD.
		if(Multiplayer.Instance.e_GameState == Multiplayer.E_GameState.E_Ready2Play)
		{
			AddsController.instance.AdMobHide();
			Multiplayer.Instance.e_GameState = Multiplayer.E_GameState.E_Playing;
			GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_MULTIPLAYERHUD;
		}
		else 
		{
			GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_INGAME_HUD;
			// The pause button stays hidden during the tutorial section.
			if(SectionManager.Instance().m_currSection != SectionManager.E_Section.E_Tutorial)
			{
				Revival.instance.pausebutton.SetActive(true);
			}


		}
		GameManager.instance.startGame(false);
		GameManager.instance.pauseGame(false);
		CameraFade.instance.setFadeSpeed(2.0f);
		CameraFade.instance.fadeIn(true);
		SoundManager.instance.playEraBG();
		Achievements.Instance().reset();

		if(RevivalLoading.instance != null)
		{
			RevivalLoading.instance.m_showVideoAd = true;
			RevivalLoading.instance.m_revivalVideoAdCounter = 0;
		}
		isPlayingCutscene = false;
		// The skybox array is indexed by the era's enum value, so it needs one entry per era.
		RenderSettings.skybox = AssetBundleManager.Instance().m_skybox[(int)GameInfo.Instance().getEra()];
		CameraMovement.instance.rotationDamping = 6.0f;
		DataManager.instance.crystalSpawnDist = 0.0f;
		GameInfo.Instance().gamePlayCount += 1;

		if(GUIStateManager.instance.m_chaseMeter.activeSelf == true)
		{
			ChaseMeter.instance.changeBlinkState(ChaseMeter.blinkStates.E_Both);
		}
		if(GameInfo.Instance().canShowObjective)
		{
			IngameObjectiveController.Instance.startObjectiveWork();
		}

	}
	/// <summary>
	/// Parks the scene for another visit: the entry camera clip on this object is frozen at a fixed
	/// time, the character goes back to idle from the start, and the agent clip is frozen and
	/// hidden.
	/// </summary>
	public void LabReset()
	{
		Animation labAnimation = gameObject.GetComponent<Animation>();
		labAnimation["LabEntryCam"].time = 190.0f;
		labAnimation["LabEntryCam"].speed = 0.0f;
		labAnimation.Play("LabEntryCam");

		ActiveCharacter.GetComponent<Animation>()[LabCharIdle].time = 0.0f;
		ActiveCharacter.GetComponent<Animation>().Play(LabCharIdle);

		LabBtt.GetComponent<Animation>()[LabBTTAgentRun].time = 340.0f;
		LabBtt.GetComponent<Animation>()[LabBTTAgentRun].speed = 0.0f;
		LabBtt.GetComponent<Animation>().Play(LabBTTAgentRun);		
		LabBtt.SetActive(false);
	}
	
	public LabManager.LAB_STATE getState()
	{
		return m_LabState;
	}

	/// <summary>
	/// Logs which character the run uses; indices outside 0 to 3 log nothing.
	/// </summary>
	public void CurrentCharacter(int  activeCharacter)
	{
		switch(activeCharacter)
		{
		case 0:
		{
			FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_SHOP,FlurryManager.SHOP_PARAMETER_CHARACTERS,"Ran with Mad Scintist Character");
			break;
		}
		case 1:
		{
			FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_SHOP,FlurryManager.SHOP_PARAMETER_CHARACTERS,"Ran with Lady Scintist Character");
			break;
		}
		case 2:
		{
			FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_SHOP,FlurryManager.SHOP_PARAMETER_CHARACTERS,"Ran with BadMan Scintist Character");
			break;
		}
		case 3:
		{
			FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_SHOP,FlurryManager.SHOP_PARAMETER_CHARACTERS,"Ran with Simple Scintist Character");
			break;
		}
		default:
		{
			break;
		}
		}
	}
}
