/*
 * Drives the game-over screen: each frame it copies the run's coins, score, distance, total coins,
 * diamonds and multiplier from GameInfo and DataManager into text meshes, and it handles the
 * screen's buttons. Start records where the three frames sit, so Resetpannel can put them back
 * after PannelTransition has tweened them away. replayclick returns the player, camera, generators
 * and power-ups to a start-of-run state, then sets the GUI to loading with replay queued as the
 * next state. Loading.CallbackLoadingComplete later turns that queued state into
 * GameManager.OnReplayCallBack.
 */
using UnityEngine;
using System.Collections;

public class Gameover : MonoBehaviour
{
	public tk2dTextMesh m_DiamondCount;
	public tk2dTextMesh m_TotalCoinCount;
	public tk2dTextMesh m_CoinCount;
	public tk2dTextMesh m_DistanceCount;
	public tk2dTextMesh m_ScoreCount;
    public tk2dTextMesh m_MultiplierCount;
	
	public GameObject m_Topframe;
	public GameObject m_LeftFrame;
	public GameObject m_RightFrame;
	Vector3 m_TopFramePos;
	Vector3 m_LeftFramePos;
	Vector3 m_RightframePos;

	Vector3 m_MainMenuFramePos;
	
	
	public tk2dTextMesh m_Replay;
	public tk2dTextMesh m_Share;
	public tk2dTextMesh m_Shop;
	public tk2dTextMesh m_Coin;
	public tk2dTextMesh m_Distance;
	public tk2dTextMesh m_Score;
	public tk2dTextMesh m_Menu;
    public tk2dTextMesh m_Multiplier;

	public GameObject m_Notification;

	public tk2dSpriteAnimator m_highscoreAnim;
	public static Gameover instance = null;
	
	void Start ()
	{
		// Captured once here; if Resetpannel ran before Start it would move the frames to the zero
		// vector.
		m_TopFramePos = m_Topframe.transform.position;
		m_LeftFramePos = m_LeftFrame.transform.position;
		m_RightframePos = m_RightFrame.transform.position;
	}
	void Awake()
	{
		instance = this;
	}
	void Update()
	{
		// Refreshed every frame rather than on change, so the labels follow values that other
		// scripts change while the screen is up.
		m_CoinCount.text = GameInfo.Instance().getCoins().ToString();
		m_ScoreCount.text = GameInfo.Instance().getScore().ToString();
		m_DistanceCount.text = DataManager.instance.getDistance().ToString() + " m";
		
		m_TotalCoinCount.text = GameInfo.Instance().getTotalCoins().ToString();
		m_DiamondCount.text = GameInfo.Instance().getDiamond().ToString();
        m_MultiplierCount.text = GameInfo.Instance().getMultiplier().ToString();
	}
	
	public void OnMainMenuClick()
	{
		GameManager.instance.OnMainMenuClick();
	}

	void replayclick()
	{
		GameInfo.Instance().setCountForRevival(0);
		InGameUi.resumeflag = false;
		PowerUpController.instance.deactivatePowerUp();
		
		AssetBundleManager.Instance().m_follow.SetActive(false);
        CameraMovement.instance.reset();
		PlayerController.instance.reset();
		InfiniteObjectGenerator.instance.reset();
		InfiniteObjectManager.instance.clearChildObjects();
		InfiniteObjectHistory.instance.saveObjectsReset();
		// Section 0 of the current era is reloaded only when asset bundles are in use; otherwise
		// the loaded content stays as it is.
		if (AssetBundleManager.Instance().useAssetBundle()) 
		{
			AssetBundleManager.Instance().loadAssetBundle(GameInfo.Instance().getEra(), 
			                                              SectionManager.E_Section.E_Section0);
		}
		// Loading is shown now with E_REPLAY queued; when loading ends,
		// Loading.CallbackLoadingComplete sees E_REPLAY, calls GameManager.OnReplayCallBack and
		// clears the queued state.
		GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_LOADING;
		GUIStateManager.instance.setNextState(GUIStateManager.E_GUI_STATE.E_REPLAY);
		InfiniteSetManager.Instance().reset();

		InputController.instance.groundFlag = false;
		PlayerController.instance.jumpHeight = 21; 
		Revival.instance.reset();
        SoundManager.instance.pauseBg();
	}
	
	public void PannelTransition()
	{
		if (AssetBundleManager.Instance().isDebug)
		{
			MyDebug.Log("HSco :: " + GameInfo.Instance().getHighScore());
		}
		iTweenEvent.GetEvent(m_Topframe, "TopFrameMoveTo").Play();
		iTweenEvent.GetEvent(m_LeftFrame, "LeftFrameMoveTo").Play();
		iTweenEvent.GetEvent(m_RightFrame, "RightFrameMoveTo").Play();
	}

	public void Resetpannel()
	{
		m_Topframe.transform.position = m_TopFramePos;
		m_LeftFrame.transform.position = m_LeftFramePos;
		m_RightFrame.transform.position = m_RightframePos;		
	}
	public void MenuFrameTransition()
	{
        // Nothing happens unless DataManager flagged a new high score. The share popup is
        // scheduled only if the share reward is not yet received and the player is signed in to
        // Facebook or Google Play Game Services.
        if (DataManager.instance.m_HighScoreAnimation)
        {
            SoundManager.instance.playeSfxSound("highscore", 1.0f, false);
            m_highscoreAnim.gameObject.SetActive(true);
            m_highscoreAnim.GetComponent<tk2dSpriteAnimator>().Play();

            if (!GameInfo.Instance().isReceivedRewardOnShare())
            {
                if (FB.IsLoggedIn || GooglePlayGameServices.Instance.Authenticated)
                {
                    StartCoroutine(showSharingPopup(2.0f));
                }
            }
        }
	}	

    IEnumerator showSharingPopup(float _time)
    {
        // The state is checked again after the wait, so leaving the game-over screen within those
        // two seconds cancels the popup.
        yield return new WaitForSeconds(_time);
        if (GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_GAMEOVER)
        {
            GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_SHARING;
        }
    }

	public void HighScoreframeTransition()
	{
	}

	public void PlayAnimation()
	{
	}
	void OnShopClick()
	{
		SoundManager.instance.playBg();
		// An active notification marker sends the player to the power-up screen with
		// PowerUp.m_powerUpFlag set; otherwise the plain shop opens, the same choice
		// MainMenu.shop_Button_Click makes.
		if (m_Notification.activeSelf)
		{
			GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_POWERUP;
			PowerUp.m_powerUpFlag = true;
		}
		else
		{
			GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_SHOP;
		}
		
	}	
	void OnEnable()
	{
        // Distance buckets: 10000 or less logs the first label, 10001 to 99999 the second, and
        // 100000 or more logs nothing; for example 50000 takes the second branch.
        if (DataManager.instance.getDistance() <= 10000)
        {
            FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_GAME_ENTER, FlurryManager.GAME_ENTER_PARAMETER_DISTANCE, "Played Distace is <= 10000");
        }
        else if (DataManager.instance.getDistance() < 100000)
        {
            FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_GAME_ENTER, FlurryManager.GAME_ENTER_PARAMETER_DISTANCE, "Played Distace is > 10000 & < 100000");
        }

		if(AddsController.instance.showAds)
				AddsController.instance.showBottomBannerAd();
				
		
		 // Hidden on every enable; MenuFrameTransition turns it back on only for a new high score.
		 m_highscoreAnim.gameObject.SetActive(false);
        GameManager.instance.m_Notification = true;
		GameManager.instance.m_CheckingShop = true;

		
		
		// Thresholds are tried in order and only the first match sets a popup, so at most one
		// notification appears per game over.
		if (GameInfo.Instance().gamePlayCount == GameInfo.Instance().eraNotification)
		{
		        GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_ERANOTIFICATION;
		}
		else if (GameInfo.Instance().gamePlayCount == GameInfo.Instance().characterNotification)
		{
		        GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_CHARACTERNOTIFICATION;
		}
		else if (GameInfo.Instance().gamePlayCount == GameInfo.Instance().powerupNotification)
		{
		        GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_POWERUPNOTIFICATION;
		}
        else if (GameInfo.Instance().gamePlayCount == GameInfo.Instance().multiplayerNotification)
        {
            GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_MULTIPLAYERNOTIFICATION;
        }
	}
	void OnDisable()
	{
		AddsController.instance.AdMobHide();
	}

	/// <summary>
	/// Raises the sharing popup directly, without the sign-in and reward checks used by
	/// MenuFrameTransition.
	/// </summary>
	void Share()
	{
		GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_SHARING;
	}
}
