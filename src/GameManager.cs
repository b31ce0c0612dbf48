using UnityEngine;
using System.Collections;

/// <summary>
/// Runs a game: start, pause, death and the way back to the lab. It must wake before the player
/// character, whose animation subscribes to onPauseGame when it is enabled.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager instance;
	public static int levelcoin = 0;

	public delegate void PauseHandler(bool paused);
	public event PauseHandler onPauseGame;

	public GameObject LabCam;
	public GameObject m_CameraDirection;
	public GameObject[] m_grabCharacters;

	public bool m_isGameOver;
	public bool collideonce;
	public bool godMode;
	public bool m_Notification;
	public bool m_CheckingShop;

	bool m_gamePaused;
	bool m_gameActive;
	bool m_chaserRunning;
	bool m_onMainMenu;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		FlurryManager.Instance().init();
		SectionManager.Instance().init();
		spawnCharacter();
	}

	void Update()
	{
		// The device's back key asks before leaving the game, except in a running game.
		if(Input.GetKeyDown(KeyCode.Escape) && (!m_gameActive || m_gamePaused) && GUIStateManager.instance.PopUpState == GUIStateManager.E_POPUP_STATE.E_NONE)
		{
			GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_EXIT;
		}
	}

	/// <summary>
	/// MainMenu stays on for its replay LateUpdate, so its menu-entry work (OnEnable) is run here
	/// each time the main menu comes back.
	/// </summary>
	void LateUpdate()
	{
		bool onMainMenu = GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_MAINMENU;
		if(onMainMenu && !m_onMainMenu)
		{
			MainMenu.instance.enabled = false;
			MainMenu.instance.enabled = true;
		}
		m_onMainMenu = onMainMenu;
	}

	public void pauseGame(bool pause)
	{
		if(m_gamePaused == pause)
			return;
		m_gamePaused = pause;
		if(onPauseGame != null)
			onPauseGame(pause);
	}

	public bool isGamePaused()
	{
		return m_gamePaused;
	}

	public bool isGameActive()
	{
		return m_gameActive;
	}

	/// <summary>
	/// A new run (fromRestart false) starts the chaser once; a revival (true) goes on with the
	/// same run and restores the health bar.
	/// </summary>
	public void startGame(bool fromRestart)
	{
		m_gameActive = true;
		m_isGameOver = false;
		collideonce = false;
		if(!fromRestart)
		{
			if(m_chaserRunning)
				ChaseController.instance.reset();
			ChaseController.instance.startGame();
			m_chaserRunning = true;
			SectionManager.Instance().updateSectionProgressBar();
			// The lab's exit has led into the run: its state machine rests until the way back
			// (else its E_LabExit would start the run again every frame).
			LabManager.instance.ChangeLabCameraState(LabManager.LAB_STATE.NONE);
		}
		else if(ProgressBar.Instance != null)
		{
			ProgressBar.Instance.HealthAfterRevival();
		}
		PlayerController.instance.startRun(!fromRestart);
		InputController.instance.setGestureEnabled(true);
	}

	/// <summary>
	/// Acts once per death, however often it is called.
	/// </summary>
	public void gameOver(GameOverType gameOverType, bool waitForFrame = false)
	{
		if(m_isGameOver)
			return;
		m_isGameOver = true;
		ChaseController.instance.gameOver(gameOverType);
		if(waitForFrame)
			StartCoroutine(gameOverNextFrame(gameOverType));
		else
			PlayerAnimation.instance.gameOver(gameOverType);
	}

	IEnumerator gameOverNextFrame(GameOverType gameOverType)
	{
		yield return null;
		PlayerAnimation.instance.gameOver(gameOverType);
	}

	/// <summary>
	/// Scores the run, keeps a new best, saves, and offers the revival.
	/// </summary>
	public void GameOverScreen()
	{
		GameInfo.Instance().setScore(GameInfo.Instance().getCoins(), DataManager.instance.getDistance());
		if(GameInfo.Instance().getScore() > GameInfo.Instance().getHighScore())
		{
			GameInfo.Instance().setHighScore(GameInfo.Instance().getScore());
			DataManager.instance.m_HighScoreAnimation = true;
		}
		GameInfo.Instance().saveData();
		Revival.instance.ChangeGamePlayState(Revival.GamePlayState.E_Death);
		GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_REVIVAL;
	}

	/// <summary>
	/// Ends the run as the pause menu's menu button does and loads toward the main menu.
	/// </summary>
	public void OnMainMenuClick()
	{
		endRun();
		GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_LOADING;
		GUIStateManager.instance.setNextState(GUIStateManager.E_GUI_STATE.E_MAINMENU);
		if(AssetBundleManager.Instance().useAssetBundle())
		{
			AssetBundleManager.Instance().loadAssetBundle(GameInfo.Instance().getEra(), SectionManager.E_Section.E_Section0);
		}
	}

	/// <summary>
	/// After a load toward a menu screen: back to the lab, whose intro opens the menu.
	/// </summary>
	public void OnMenuLabCallback()
	{
		m_gameActive = false;
		Revival.instance.ChangeGamePlayState(Revival.GamePlayState.E_NONE);
		AssetBundleManager.Instance().m_follow.SetActive(false);
		LabManager.instance.MainCamera.SetActive(false);
		LabManager.instance.ChangeLabCameraState(LabManager.LAB_STATE.E_LabEntry);
		IngameObjectiveController.Instance.Reset();
	}

	/// <summary>
	/// After a replay's load: the per-run resets, then MainMenu starts the run.
	/// </summary>
	public void OnReplayCallBack()
	{
		DataManager.instance.setDistance(0);
		DataManager.instance.setAchievementDistance(0);
		DataManager.instance.SetCollisionCount(0);
		DataManager.instance.resetBttDistance();
		DataManager.instance.crystalSpawnDist = 0;
		GameInfo.Instance().setScore(0, 0);
		GameInfo.Instance().setCrystal(0);
		AssetBundleManager.Instance().m_follow.SetActive(true);
		InfiniteObjectGenerator.instance.spawnObjectRun(true);
		ChaseController.instance.setAgentinScreen(true);
		SoundManager.instance.playEraBG();
		GameInfo.Instance().gamePlayCount += 1;
		IngameObjectiveController.Instance.Reset();
		MainMenu.m_replayFlag = true;
	}

	public void OnMultiplayerReturn()
	{
		endRun();
		OnMenuLabCallback();
	}

	/// <summary>
	/// The match was lost in the lab before its run began: the frozen lab exit is put back.
	/// </summary>
	public void OnMultiplayerLabReturn()
	{
		LabManager.instance.LabReset();
		OnMenuLabCallback();
	}

	/// <summary>
	/// A notification's OK: the run still on screen (game over) is torn down, none for the main
	/// menu's new-era notice, and the era reloaded, so the loading screen completes.
	/// </summary>
	public void resetEraAfterNotification()
	{
		if(m_gameActive)
			endRun();
		AssetBundleManager.Instance().loadAssetBundle(GameInfo.Instance().getEra(), SectionManager.E_Section.E_Section0);
	}

	/// <summary>
	/// Puts the selected character in as the player and hides the others.
	/// </summary>
	public void spawnCharacter()
	{
		int selected = GameInfo.Instance().getSelectedCharacter();
		foreach(Transform child in PlayerController.instance.transform)
		{
			if(child.GetComponent<PlayerAnimation>() != null)
				Destroy(child.gameObject);
		}
		GameObject character = (GameObject)Instantiate(StaticData.instance.getCharacterPrefab(selected));
		character.transform.parent = PlayerController.instance.transform;
		character.transform.localPosition = Vector3.zero;
		character.transform.localRotation = Quaternion.identity;
		character.layer = LayerMask.NameToLayer("Player");
		PlayerAnimation.instance = character.GetComponent<PlayerAnimation>();
		PlayerController.instance.setCharacter(character);
	}

	/// <summary>
	/// The teardown the pause and game-over menus do before leaving a run.
	/// </summary>
	void endRun()
	{
		InGameUi.resumeflag = false;
		PowerUpController.instance.deactivatePowerUp();
		AssetBundleManager.Instance().m_follow.SetActive(false);
		CameraMovement.instance.reset();
		PlayerController.instance.reset();
		InfiniteObjectGenerator.instance.reset();
		InfiniteObjectManager.instance.clearChildObjects();
		InfiniteObjectHistory.instance.saveObjectsReset();
		InfiniteSetManager.Instance().reset();
		GameInfo.Instance().setCountForRevival(0);
		InputController.instance.groundFlag = false;
		PlayerController.instance.jumpHeight = 21f;
		Revival.instance.reset();
		SoundManager.instance.pauseBg();
		m_gameActive = false;
	}
}
