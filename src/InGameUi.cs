/*
 * Runs the in-game HUD: each frame it writes distance and coins into text meshes, and while
 * Revival is in its countdown state it advances a timer that shows the timeobject digits and
 * beeps, then after four seconds resumes play. PauseGame stops sound, may show a banner ad and
 * moves Revival and the GUI into pause, while afterAutoRevival resumes without a countdown.
 */
using UnityEngine;

public class InGameUi : MonoBehaviour 
{
	public static InGameUi instance = null;
	public GameObject CheckPointFrame;
	public tk2dTextMesh m_distanceTextMesh;
	public tk2dTextMesh m_coinTextMesh;
	public bool flag = false;

	public tk2dTextMesh m_CheckPointDistance;

	public bool isDone = false;
	public float timer = 0;
	float countDownTimer = 0;

	public static bool resumeflag = false;
	public GameObject[] timeobject;
	
	int spriteId;
	public int ActiveCount;

	public bool m_isStartAnimFromPause = false;
	public bool m_stateFromPause = false;

	//Tutorial
	public GameObject m_crystalTutorial;
	public GameObject m_unllockYrsTutorial;
	public GameObject m_ChaseMeterStartText;
	public GameObject m_ChaseMeterEndText;
	public GameObject m_tutorialChaseMeterArrow;
	public void Awake()
	{
		instance = this;
	}
	void Start() 
	{
	}

	void Update() 
	{
		if (Revival.instance.m_gamePlayState == Revival.GamePlayState.E_Countdown)
		{
			CameraMovement.instance.isShaking = false;
			countDownTimer += Time.deltaTime;
			// The cast truncates toward zero: 0.5 s gives 3, 1.5 s gives 2, 3.5 s gives 0, and 4.1
			// s still gives 0 because -0.1 truncates to 0. timeobject needs entries 0 to 3.
			int digit = ((int)(4.0f - countDownTimer));
			ActiveCount = digit;

			switch(digit)
				{
					case 0:
					{
						// The beep plays only on the frame this digit turns on, since the object
						// is already active afterwards; each digit hides the one above it.
						if(!timeobject[digit].activeSelf && GameInfo.Instance().getSfxOn())
						{
							SoundManager.instance.playeSfxSound("countdown_beep",0.5f,false);
						}						timeobject[digit].SetActive(true);
						timeobject[digit+1].SetActive(false);
					}
					break;
					case 1:
					{
						if(!timeobject[digit].activeSelf && GameInfo.Instance().getSfxOn())
						{
							SoundManager.instance.playeSfxSound("countdown_beep",0.5f,false);
						}						timeobject[digit].SetActive(true);
						timeobject[digit+1].SetActive(false);
					}
					break;
					case 2:
					{
						if(!timeobject[digit].activeSelf && GameInfo.Instance().getSfxOn())
						{
							SoundManager.instance.playeSfxSound("countdown_beep",0.5f,false);
						}						timeobject[digit].SetActive(true);
						timeobject[digit+1].SetActive(false);
					}
					break;
					case 3:
					{
						// Digit 3 starts the fade instead of beeping and has no higher digit to
						// hide.
						CameraFade.instance.fadeOut(true);
						timeobject[digit].SetActive(true);
					}
					break;
				}
		


			// Ends the countdown once and resets the timer; a tutorial value of 1 resumes in
			// E_Play, and any other value resumes in E_GodMode.
			if(countDownTimer >= 4)
			{		
				if(m_stateFromPause)
				{
					m_stateFromPause = false;
					m_isStartAnimFromPause = true;
				}
				timeobject[0].SetActive(false);
				countDownTimer = 0;

				// When Revival asked for god mode, the power-up is activated only if not already
				// active, and the player is stumbled either way.
				if(Revival.instance.m_godModeFlag)
				{
					if(!PowerUpController.instance.isPowerUpActive(PowerType.E_GodMode))
					{
						PowerUpController.instance.activatePowerUp(PowerType.E_GodMode);
					}
					PlayerController.instance.StumblePlayer();
				}

                if(GameInfo.Instance().getTutorial() == 1)
                    Revival.instance.ChangeGamePlayState(Revival.GamePlayState.E_Play);
                else
                    Revival.instance.ChangeGamePlayState(Revival.GamePlayState.E_GodMode);

				GameManager.instance.pauseGame(false);
                CameraMovement.instance.m_currCameraState = CameraMovement.CAMERA_STATE.E_GAMEPLAY;
                Revival.instance.pausebutton.SetActive(true); 
                SoundManager.instance.unPauseEraBg();
                SoundManager.instance.playSfx();
                IngameObjectiveController.Instance.Resume();
			}
		}
		m_distanceTextMesh.text = DataManager.instance.getDistance().ToString() + " M";
		m_coinTextMesh.text = GameInfo.Instance().getCoins().ToString();
	}

	public void afterAutoRevival()
	{
		Revival.instance.ChangeGamePlayState(Revival.GamePlayState.E_Play);
		GameManager.instance.pauseGame(false);
		CameraMovement.instance.m_currCameraState = CameraMovement.CAMERA_STATE.E_GAMEPLAY;
		SoundManager.instance.unPauseEraBg();
		SoundManager.instance.playSfx();
		m_distanceTextMesh.text = DataManager.instance.getDistance().ToString() + " M";
		m_coinTextMesh.text = GameInfo.Instance().getCoins().ToString();
	}

	public void PauseGame()
	{
        // While an objective has this flag set, pause requests are ignored entirely.
        if (IngameObjectiveController.m_SkipPauseForObjective)
            return;
        IngameObjectiveController.Instance.Pause();
		// Integer Range gives 1 to 99: the 49 even values show the top banner, the 17 odd
		// multiples of 3 (3, 9, ..., 99) show the bottom one, and the other 33 show none.
		int sequence = UnityEngine.Random.Range(1, 100);
		if(sequence % 2 == 0)
		{
			AddsController.instance.showTopBannerAd();
		}
		else if(sequence % 3 == 0)
		{
			AddsController.instance.showBottomBannerAd();
		}

		if(Tutorial.instance != null)
		{
			Tutorial.instance.resettutorial();
		}
		
		CameraMovement.instance.isShaking = false;		
		// Pausing after game over sets PlayerAnimation's death flag.
		if (GameManager.instance.m_isGameOver == true)
		{
			PlayerAnimation.m_deathFlag = true;						
		}
		resumeflag = false;
		SoundManager.instance.pauseBg();
		SoundManager.instance.pauseAllSfx();
        Revival.instance.ChangeGamePlayState(Revival.GamePlayState.E_Pause);
		GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_PAUSE;
	}

	public void SetcountDownTimer()
	{
		// Restarts the countdown from the beginning, so Update shows digit 3 again.
		countDownTimer = 0;
	}
}
