/*
 * Runs the main menu: each frame it shows total coins, diamonds and high score, and its click
 * handlers open the shop, era selection, settings, objectives, multiplayer, achievements,
 * leaderboards and social pages, mostly by setting GUIStateManager's GUIState or PopUpState.
 * OnEnable rolls for ads, slides in the special-offer timer and raises at most one pending
 * notification. play_Button_Click starts a run by sending the lab camera to its exit state, and
 * LateUpdate starts a replay once another script sets the static m_replayFlag. Most online
 * features check network reachability first and show a no-internet popup when offline.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	
	public static MainMenu instance;
	
	public bool m_CurrentEraFlag = false;
	public tk2dTextMesh m_CoinText;
	public tk2dTextMesh m_DiamondText;
	public tk2dTextMesh m_ScoreText;
    public static bool m_replayFlag = false;
	
	int currentSprite;
	public GameObject m_Notification;
	public GameObject m_SelectedEra;	
	
	// Special Offers Timer 
	public tk2dTextMesh m_TextMeshTimer;
	public GameObject m_MenuTimer;
	bool isEnabled;
	
	public tk2dSprite m_SpecialOffer;	
	
	// Multiplayer Notification
	public GameObject m_MultiplayerNotification_MAIN;

    bool showInterstialAd = true;
	void Awake()
	{
		instance = this;	
		AddsController.instance.CB_cacheInterstitial();
	}
	
	void Start()
	{
		FBManager.Instance().CallFBInit();
	}
	
	void OnEnable() 
	{		
		isEnabled = true;
        AddsController.instance.AdMobHide();

        if(AddsController.instance.showAds)
        {
            // With ads on, a roll below 0.2 (about one enable in five) calls AdColonyV4VC;
            // showInterstialAd flips on every such enable.
            float roll = UnityEngine.Random.value;
            showInterstialAd = !showInterstialAd;
            MyDebug.Log(" @@@@@ Inside Main MEnu OnEnable() : showInterstialAd   " + showInterstialAd);
            if (roll < 0.2f)
                AddsController.instance.AdColonyV4VC();
        }

		// An active offer tweens the timer in; otherwise the timer is moved to a fixed local
		// position.
		if(SpecialOfferManager.Instance().m_OfferActive)
		{
			MenuTimerTransitionIn();
		}
		else
		{
			m_MenuTimer.transform.localPosition = new Vector3(700,-1200,5);
		}
		
		
		// A pending multiplayer notification takes priority over the new-era one. Signed-out
		// players get the sign-in popup and signed-in players go straight to multiplayer, and
		// either way the flag is consumed so it fires once.
		if (GUIStateManager.instance.m_multiplayerNotification)
		{
			if (!GameInfo.Instance().isGLoggedIn)
			{
				GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_MULTONMENUNOTIFICATION;
			}
			else
			{
				GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_MUTLIPLAYER;
			}
			GUIStateManager.instance.m_multiplayerNotification = false;
		}
		else if(AssetBundleManager.Instance().m_lastEraAdded)
		{
			GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NEWERANOTIFICATION;
			AssetBundleManager.Instance().m_lastEraAdded = false;
		}
	}
	void OnDisable()
	{
		isEnabled = false;	
	}

	void Update()
	{
		if ( isEnabled )
		    updateNotification();
		m_CoinText.text = GameInfo.Instance().getTotalCoins().ToString();
		m_DiamondText.text = GameInfo.Instance().getDiamond().ToString();
		m_ScoreText.text = GameInfo.Instance().getHighScore().ToString();
		if( SpecialOfferManager.Instance().m_OfferActive )
		{
			// The countdown text is updated only while an offer is active.
			m_TextMeshTimer.text = SpecialOfferManager.Instance().getRemainingTime();
		}

	}
	
	public void init()
	{
		// Shows the icon for the saved era, then copies EraSelection.currentSprite onto the
		// selected-era sprite.
		EraSelection.instance.EnableIcon(GameInfo.Instance().getEra());
		m_SelectedEra.GetComponent<tk2dSprite>().SetSprite(EraSelection.currentSprite);
	}
		
	void LateUpdate()
	{
        // Handled once per request: the flag is cleared at the end, so a replay asked for by
        // another script starts on the next LateUpdate with level and run coins at 0.
        if (m_replayFlag)
        {	
	        GameManager.levelcoin = 0;
	        GameInfo.Instance().setCoins(0);
	        GameManager.instance.pauseGame(false);
	        GameManager.instance.startGame(false);
	        GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_INGAME_HUD;
	        CameraMovement.instance.target.parent.rigidbody.useGravity = true;
	        Revival.instance.m_gamePlayState = Revival.GamePlayState.E_Play;
	        ProgressBar.Instance.init();
            m_replayFlag = false;
        }
	}
	
	public void play_Button_Click()
	{
		  SoundManager.instance.playBgSound("LabExit",1.0f);
		// A run starts only when more than five platforms exist; with five or fewer, the player is
		// asked to download content instead.
		if(InfiniteObjectManager.instance.platforms.Count > 5)
		{
			if(LabManager.instance != null)
			{
				// On the first tutorial pass, a tutorial value of 1 in the futuristic era shows
				// the ignore-tutorial prompt instead of leaving the lab, and clearing and saving
				// isFirstTimeTutorial makes this happen once. Every other case exits the lab at
				// once, and a null LabManager.instance starts nothing.
				if(GameInfo.Instance().isFirstTimeTutorial)
				{
					if(GameInfo.Instance().getTutorial() ==1 && GameInfo.Instance().getEra() == SectionManager.E_Era.E_FUTURISTIC_ERA)
					{
						GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_IGNORE_TUTORIAL;
						GameInfo.Instance().isFirstTimeTutorial = false;
						GameInfo.Instance().saveData();
					}
					else
					{
						LabManager.instance.ChangeLabCameraState(LabManager.LAB_STATE.E_LabExit);
					}
				}
				else
				{
					LabManager.instance.ChangeLabCameraState(LabManager.LAB_STATE.E_LabExit);		
				}			
			}
			
		}
		else
		{
			GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_WANTTODOWNLOAD;
		}
		
		GameInfo.Instance().saveData();
		//if the tutorial is false the objective should show 
		if (GameInfo.Instance().getTutorial()==0) 
		{
			GameInfo.Instance().canShowObjective=true;
		}
		else
		{
			GameInfo.Instance().canShowObjective=false;
		}
	}
	
	void shop_Button_Click()
	{
		if(AddsController.instance.showAds)
				AddsController.instance.showBottomBannerAd();
		GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NONE;
		// As in Gameover.OnShopClick, an active notification leads to the power-up screen instead
		// of the shop.
		if(m_Notification.activeSelf)
		{
			GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_POWERUP;
			PowerUp.m_powerUpFlag = true;
		}
		else
		{
			GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_SHOP;
		}
		
		FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_SHOP, FlurryManager.SHOP_PARAMETER_CLICK_ON_SHOP_BUTTON, "On Enter");
	}
    
    void Years_Click()
    {
        if (AddsController.instance.showAds)
            AddsController.instance.showBottomBannerAd();
        GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_NONE;
        GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_ERASELECTION;

		FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_SHOP, FlurryManager.YEARS_PARAMETER_CLICK_ON_YEAR_BUTTON, "On Enter");
    }

	public void updateNotification()
	{
		MyDebug.Log("MainMenu::updateNotification");
		// Mirrors Multiplayer's notify flag onto the menu badge; Update calls this every enabled
		// frame, so the debug line is logged every frame.
		m_MultiplayerNotification_MAIN.SetActive(Multiplayer.Instance.m_Notify);
	}
     void Multiplayer_Click()
    {
		 if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			// The era's section 0 is loaded whenever the device is online, before and regardless
			// of authentication.
			SectionManager.Instance().loadEra(GameInfo.Instance().getEra(), SectionManager.E_Section.E_Section0);
	        if(GooglePlayGameServices.Instance.Authenticated)
	        {
				if(AddsController.instance.showAds)
				AddsController.instance.showBottomBannerAd();
				GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_MUTLIPLAYER;
				// Signed-in players enter multiplayer already in the connected game state.
				Multiplayer.Instance.e_GameState = Multiplayer.E_GameState.E_Connected;
	        }
	        else
	        {
				GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_MULTONMENUNOTIFICATION;
	        }
		}
		 else
		 {
			 GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NO_INTERNET;
		 }
    }
	
	void OnSettingclick()
	{
		GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NONE;
		GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_SETTINGS;
		FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_GAME_ENTER, FlurryManager.GAME_ENTER_PARAMETER_CLICK_ON_SETTINGS_BUTTON, "On Enter");
		SoundManager.instance.resetSfx();
	}
	
	public void OnAchievementClick()
	{
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			// With a null local user, nothing is shown and no popup appears.
			if(Social.localUser != null)
			{
				if (Social.localUser.authenticated)
				{
					Social.ShowAchievementsUI();
				}
				else
				{
					GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_GOOGLE_LOGIN_ACHIEVEMENT;
				}
			}
		}
		 else
		 {
			 GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NO_INTERNET;
		 }
	}
	
	public void OnLeaderboardClick()
	{
		 if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			if(Social.localUser != null)
			{
			if (Social.localUser.authenticated)
			{
				Social.ShowLeaderboardUI();
				FlurryManager.Instance().FlurryLogEvent(FlurryManager.EVENT_LEADERBOARDS);

			}
			else
			{
				GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_GOOGLE_LOGIN_LEADERBOARD;

			}
			}
		 }
		 else
		 {
			 GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NO_INTERNET;
		 }
	}

	
	
	
	
	// Menu Timer
	public void MenuTimerTransitionIn()
	{
		// Offers whose category contains "Diamond" get the diamond sprite; all other offers get
		// the coin sprite.
		if (SpecialOfferManager.Instance().GetOffers().m_Category.Contains("Diamond"))
		{
			m_SpecialOffer.SetSprite(m_SpecialOffer.GetSpriteIdByName("Diamonds"));
		}
		else
		{
			m_SpecialOffer.SetSprite(m_SpecialOffer.GetSpriteIdByName("Coins_02"));
		}
		iTweenEvent.GetEvent(m_MenuTimer, "TimerMoveTo").Play();
	}
	public void MenuTimerClick()
	{
		// Opens the offer popup and slides the timer back out.
		GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_SPECIAL_OFFER;
		MenuTimerTransitionOut();
	}
	public void MenuTimerTransitionOut()
	{
		iTweenEvent.GetEvent(m_MenuTimer, "TimerMoveFrom").Play();
	}
	
	
	//Facebook
	void onFacebookClick()
	{
		 if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			if (AssetBundleManager.Instance().isDebug)
			{
				 MyDebug.Log("Facebook");
			}
				Application.OpenURL("https://www.facebook.com/ExampleGamePage");
				FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_SOCIAL, FlurryManager.SOCIAL_PARAMETER_FACEBOOK, "FB_Page_Like_Through_MainMenu");
		}
		 else
		 {
			 GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NO_INTERNET;
		 }
	}
	
	//Google
	void OnGoogleClick()
	{
		 if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			if (AssetBundleManager.Instance().isDebug)
			{
				 MyDebug.Log("Google");
			}
			// Signed-in players just open the page. Otherwise authentication starts, and a failure
			// does nothing. A success grants the login reward only if it has not been received,
			// then opens the page and sets isGLoggedIn.
			if(Social.localUser.authenticated)
			{
				Application.OpenURL("https://plus.google.com/000000000000000000000/about");
			}
			else
			{
				// Signing in while opening the page grants a one-time login reward; setTotalCoins
				// adds the 5000 to the total.
				Social.localUser.Authenticate((bool success) =>
				{
					if(success)
					{
						if (!GameInfo.Instance().isReceivedRewardOnLogin())
						{
							GameInfo.Instance().setTotalCoins(5000);
							GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_SHARE_SUCCESS;
							GameInfo.Instance().receivedRewardOnLogin(true);
						}
		                Application.OpenURL("https://plus.google.com/000000000000000000000/about");
		                GameInfo.Instance().isGLoggedIn = true;
					}
	            });
			}
		 }
		 else
		 {
			 GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NO_INTERNET;
		 }
	}
	
	void OnObjectivesClick()
	{
		GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NONE;
		GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_OBJECTIVE;
		FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_OBJECTIVES, FlurryManager.OBJECTIVES_PARAMETER_CLICK_ON_BUTTON, "On Click");		
	}
	
	void AddDiamondTrick()
	{	
		// Works only when m_useCheatCodes is set, adding 5000 to the current diamond count.
		if (AssetBundleManager.Instance().m_useCheatCodes)
		{
			GameInfo.Instance().setDiamond(GameInfo.Instance().getDiamond() + 5000);
		}
	}
	
	void AddCoinTrick()
	{	
		if (AssetBundleManager.Instance().m_useCheatCodes)
		{
			// Passes 5000 to setTotalCoins, the same call the login reward uses.
			GameInfo.Instance().setTotalCoins(5000);	
		}
	}
}
