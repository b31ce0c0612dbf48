/*
 * Multiplayer menu panel. Its button handlers start a quick match or open the invite screen or
 * inbox through Multiplayer, and log analytics events. Each first checks network reachability and
 * shows the no-internet popup when there is none. While enabled, Update mirrors
 * Multiplayer.m_Notify onto the notification badge every frame. OnEnable also shows a banner ad
 * when ads are on and displays the total coins.
 */
using UnityEngine;

public class MultiplayerUI : MonoBehaviour {

	public tk2dTextMesh m_CoinText;
	public GameObject m_MultiplayerNotification;
	bool isEnabled = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(isEnabled)
		{
		    updateNotification();
		}
	}
	
	void QuickMatch()
	{
		// The click event is logged before the network check; the game-enter event is logged only
		// after CreateQuickGame is called.
		FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_MULTIPLAYER,FlurryManager.MULTIPLAYER_PARAMETER_QUICK_MATCH,"On Click");
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			
			if(AssetBundleManager.Instance().isDebug)
				MyDebug.Log("##### Quick Match #####");
			
			Multiplayer.Instance.CreateQuickGame();
			FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_MULTIPLAYER,FlurryManager.MULTIPLAYER_PARAMETER_GAME_ENTER,"By Quick Match");
		}
		else
		{
			GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NO_INTERNET;
		}
	}
	
	void InviteFriends()
	{
		FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_MULTIPLAYER,FlurryManager.MULTIPLAYER_PARAMETER_OUTBOX,"On Click");
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			
			if(AssetBundleManager.Instance().isDebug)
				MyDebug.Log("##### Invite #####");
			
			Multiplayer.Instance.CreateWithInvitationScreen();
		}
		else
		{
			GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NO_INTERNET;
		}
	}
	
	void Inbox()
	{
		// The flag is cleared and the badge hidden before the network check, so opening the inbox
		// clears it even offline.
		Multiplayer.Instance.m_Notify = false;
		updateNotification();
		
		FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_MULTIPLAYER,FlurryManager.MULTIPLAYER_PARAMETER_INBOX,"On Click");
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			if(AssetBundleManager.Instance().isDebug)
				MyDebug.Log("##### Inbox #####");
			
			Multiplayer.Instance.AcceptFromInbox();
		}
		else
		{
			GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NO_INTERNET;
		}
	}
	
	/// <summary>
	/// Hides the AdMob banner, returns to the main menu and resets the multiplayer state to none.
	/// </summary>
	void menuClick()
	{
		AddsController.instance.AdMobHide();
		GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_MAINMENU;
		
		Multiplayer.Instance.e_GameState = Multiplayer.E_GameState.E_None;
	}
	
	void OnEnable()
	{
		// Lets Update keep the badge in sync only while this panel is active.
		isEnabled = true;
		updateNotification();
		
		if(AddsController.instance.showAds)
		{
			AddsController.instance.showBottomBannerAd();
		}
		
		m_CoinText.text = (GameInfo.Instance().getTotalCoins() ).ToString();
		
	}
	
	void OnDisable()
	{
		isEnabled = false;
	}
	
	
	public void updateNotification()
	{
		MyDebug.Log("MultiplayerUI::updateNotification");
		m_MultiplayerNotification.SetActive(Multiplayer.Instance.m_Notify);
	}
	
	
	/// <summary>
	/// Needs Play Games to be the active social platform, since Social.Active is cast to
	/// PlayGamesPlatform.
	/// </summary>
	void ShowMultiplayerLeaderboard()
	{
		if(Application.internetReachability !=  NetworkReachability.NotReachable)
		{	
			((GooglePlayGames.PlayGamesPlatform) Social.Active).ShowLeaderboardUI("LEADERBOARD_ID");
		}
		else
		{
			GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NO_INTERNET;
		}
	}
	
}
