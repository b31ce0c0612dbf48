/*
 * Wraps Google Play Games sign-in behind a lazily created singleton. Activate has to run first: it
 * hands the Play Games client the invitation handler from Multiplayer, makes Play Games the active
 * Social platform and sets its debug logging. Login then picks a completion callback by the screen
 * it was called from. The splash callback only logs and asks for user info, while the main menu
 * callback routes the GUI and grants a one-time coin reward. Authenticated reads the active social
 * platform's local user.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine.SocialPlatforms;

public class GooglePlayGameServices
{
	private static GooglePlayGameServices instance = null;
	public static GooglePlayGameServices Instance
	{
		get
		{
			if ( instance == null )
			{
				instance = new GooglePlayGameServices();
			}
			return instance;
		}
	}
	public void Activate(bool debugLogEnabled)
	{
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
			.WithInvitationDelegate(Multiplayer. Instance.OnInvitationReceived)
			.Build();

		// The configuration carrying the invitation delegate has to be installed before Activate,
		// or the platform would not receive it.
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.Activate();
		PlayGamesPlatform.DebugLogEnabled = debugLogEnabled;
	}

	public enum E_Login
	{
		E_AtSplash = 0,
		E_AtMain,
		E_AtGameOver,
	};

	System.Action<bool> OnSplashScreenLogin = ( success ) => 
	{
		if (success)
		{
			MyDebug.Log("user id is: " + Social.localUser.id);
			GooglePlusPlugin.requestForUserInfo();
		}
		else 
		{
		}
	};
	
	System.Action<bool> OnMainMenuLogin = ( success ) => 
	{
		if (success)
		{
			MyDebug.Log("user id is: " + Social.localUser.id);
			// PreviousPopUp names the prompt that asked for sign-in, so the user resumes that
			// action; any other prompt counts as a request to enter multiplayer.
			if(GUIStateManager.instance.PreviousPopUp() == GUIStateManager.E_POPUP_STATE.E_GOOGLE_LOGIN_ACHIEVEMENT)
			{
				MainMenu.instance.OnAchievementClick();
			}
			else if(GUIStateManager.instance.PreviousPopUp() == GUIStateManager.E_POPUP_STATE.E_GOOGLE_LOGIN_LEADERBOARD)
			{
				MainMenu.instance.OnLeaderboardClick();
			}
			else
			{
				Multiplayer.Instance.e_GameState = Multiplayer.E_GameState.E_Connected;
				GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_MUTLIPLAYER;
			}
			GameInfo.Instance().isGLoggedIn = true;
			// Only one grant is made: the flag set after it makes later logins skip straight to
			// closing the popup.
			if(!GameInfo.Instance().isReceivedRewardOnLogin())
			{
				GameInfo.Instance().setTotalCoins(5000);
				GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_SHARE_SUCCESS ;
				GameInfo.Instance().receivedRewardOnLogin(true);
			}
			else
			{

				GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NONE;
			}
		}
		else 
		{
			// A failed sign-in leaves the GUI state unchanged and only shows the failure popup.
			GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_GOOGLELOGINFAIL;
		}
	};
	public void Login( E_Login e_Login )
	{
		// When already authenticated, a menu login goes straight on to its menu action.
		if ( Authenticated )
		{
			if ( e_Login == E_Login.E_AtMain )
				OnMainMenuLogin( true );
			return;
		}
		
		// E_AtGameOver has no branch, so an unauthenticated login from game over starts no
		// authentication.
		if ( e_Login == E_Login.E_AtSplash )
		{
			Social.localUser.Authenticate( OnSplashScreenLogin );
			
		}
		else if ( e_Login == E_Login.E_AtMain )
		{
			Social.localUser.Authenticate( OnMainMenuLogin );
		}


	}

	public bool Authenticated
	{
		get
		{
			return Social.Active.localUser.authenticated;
		}
	}
}
