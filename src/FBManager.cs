/*
 * Singleton wrapper around the Facebook Unity SDK that initializes it, logs in, posts a score feed
 * story and fetches profile fields. A successful login branches on the current GUI state. The main
 * menu and settings grant a one-time login coin reward guarded by a saved flag, and settings also
 * requests profile data. Game over goes straight to posting the feed. The feed description is
 * rebuilt on each post, and its callback grants a separate one-time share reward.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class FBManager : MonoBehaviour
{
    private static FBManager instance;
    public bool IncludeFeedProperties;
    protected int buttonHeight = 60;
    /// <summary>
    /// Read from Screen.width when the component is created, so later resolution changes are not
    /// reflected.
    /// </summary>
    protected int mainWindowWidth = Screen.width - 30;
    protected int mainWindowFullWidth = Screen.width;
    protected string lastResponse = string.Empty;
    public string FeedToId = string.Empty;
    public string FeedLink = "https://www.facebook.com/TimeRunnerTheGame";
    public string FeedLinkName = "Time Runner";
    public string FeedLinkCaption = "Click here to follow my progress!";
    public string FeedLinkDescription = string.Empty;
    public string FeedPicture = "http://timerunner.example/timerunner/Icon_New.png";
    public string FeedMediaSource = string.Empty;
    public string FeedActionName = string.Empty;
    public string FeedActionLink = string.Empty;
    public string FeedReference = string.Empty;
    /// <summary>
    /// Sent with the feed only when IncludeFeedProperties is set; this class never adds entries to
    /// it.
    /// </summary>
    private Dictionary<string, string[]> FeedProperties = new Dictionary<string, string[]>();

    private FBManager()
    {
    }

    /// <summary>
    /// Lazily creates a new GameObject carrying the component on first call and returns the same
    /// cached instance afterwards; it does not look for an instance already placed in a scene.
    /// </summary>
    public static FBManager Instance()
    {
        if (instance == null)
        {
            instance = new GameObject("FBManager").AddComponent<FBManager>();
        }
        return instance;
    }

    public void init()
    {
            CallFBInit();
    }

    protected bool Button(string label)
    {
        return GUILayout.Button(label, new GUILayoutOption[] { GUILayout.MinHeight(this.buttonHeight), GUILayout.MaxWidth(this.mainWindowWidth) });
    }

    public void CallFBInit()
    {
        // The IsInitialized guard means repeated calls do not initialize the SDK again;
        // OnInitComplete and OnHideUnity are passed as its callbacks.
        if (!FB.IsInitialized)
        {
            FB.Init(new InitDelegate(this.OnInitComplete), new HideUnityDelegate(this.OnHideUnity), null);
        }
    }

    private void OnInitComplete()
    {
        if (AssetBundleManager.Instance().isDebug)
        {
            MyDebug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
        if (AssetBundleManager.Instance().isDebug)
        {
            MyDebug.Log("Is game showing? " + isGameShown);
        }
    }

    public void CallFBLogin()
    {
			if (!FB.IsLoggedIn)
			{
					// Asks for publishing, email and birthday permissions. When a session already
					// exists no login runs and LoginCallback is not called, so the reward and
					// state-specific follow-ups are skipped.
					FB.Login("publish_actions,email,user_birthday",LoginCallback);
	        }

        if( AssetBundleManager.Instance().isDebug )
        {
            MyDebug.Log( "fcbk" );    
        }
    }

    private void LoginCallback(FBResult result)
    {
		// Errors and cancellations only log; every branch after them needs a live session.
		if(result.Error != null)
		{
			MyDebug.Log("Error Response " + result);
		}
		else if (!FB.IsLoggedIn)
		{
			if( AssetBundleManager.Instance().isDebug )
			{
				MyDebug.Log("Login cancelled by Player" + result);
			}
		}
	   
        else 
        {
            // The GUI state at callback time picks the follow-up; in any state other than main
            // menu, game over and settings nothing more happens.
            if( GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_MAINMENU )
            {
                // The saved flag makes the 5000-coin login reward one-time across both the main
                // menu and settings paths.
                if( !GameInfo.Instance().isReceivedRewardOnLogin() )
                {
                    GameInfo.Instance().setTotalCoins( 5000 );

                    GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_SHARE_SUCCESS;

                    GameInfo.Instance().receivedRewardOnLogin( true );
                }


                Application.OpenURL("https://m.facebook.com/appcenter/zalmeno-timerunner?fbs=1601&preview=1&locale=en_US");
            }
            else if( GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_GAMEOVER )
            {
                CallFBFeed();
            }

            else if( GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_SETTINGS )
            {
            
                RequestForFacebookInfo();

                if( !GameInfo.Instance().isReceivedRewardOnLogin() )
                {
                    GameInfo.Instance().setTotalCoins( 5000 );

                    GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_SHARE_SUCCESS;

                    GameInfo.Instance().receivedRewardOnLogin( true );
                }
            }
        }
    }

    public void CallFBLogout()
    {
        FB.Logout();
    }

    public void CallFBFeed()
    {
        Dictionary<string, string[]> feedProperties = null;
        if (IncludeFeedProperties)
        {
            feedProperties = FeedProperties;
        }

        if (GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_MULTIPLAYERGAMEOVER) 
        {
            if (Multiplayer.Instance.mIsWinner) 
            {
                FeedLinkDescription = "I just beat " + Multiplayer.Instance.mOpponentName + " by " + Multiplayer.Instance.mScoreDifference + " in a multiplayer battle. Come lets play Time Runner.";
            } 
            else 
            {
                FeedLinkDescription = "I just lost to " + Multiplayer.Instance.mOpponentName + " by " + Multiplayer.Instance.mScoreDifference + " in a multiplayer battle. Come lets play Time Runner.";
            }
        } 
        else 
        {
            FeedLinkDescription = "I ran about " + DataManager.instance.getDistance() + " meters and scored " + GameInfo.Instance().getScore() + " score. Try and outrun me if you can.";
        }
        FB.Feed(
            toId: FeedToId,
            link: FeedLink,
            linkName: FeedLinkName,
            linkCaption: FeedLinkCaption,
            linkDescription: FeedLinkDescription,
            picture: FeedPicture,
            mediaSource: FeedMediaSource,
            actionName: FeedActionName,
            actionLink: FeedActionLink,
            reference: FeedReference,
            properties: feedProperties,
            callback: Callback
        );
    }


    protected void Callback(FBResult result)
    {

		// Errors end silently. A non-empty result text counts as a completed post, and the share
		// reward is granted once and only while the game-over screen is showing, so posts from the
		// multiplayer screen earn nothing.
		if(!String.IsNullOrEmpty(result.Error))
		{
			return;
		}
		else if (!String.IsNullOrEmpty(result.Text))
		{
			if(!GameInfo.Instance().isReceivedRewardOnShare() && GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_GAMEOVER )
			{
				GameInfo.Instance().receivedRewardOnShare(true);
				GameInfo.Instance().setTotalCoins(5000);
				
				GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_SHARE_SUCCESS;
			}
		}
    }
    private void RequestForFacebookInfo()
    {

        MyDebug.Log("RequestForFacebookInfo: " +FB.UserId);
             
        // Graph API request for the signed-in user's id, name, email, gender and birthday; the
        // response goes to FBInfoCallback.
        FB.API("me?fields=id,name,email,gender,birthday", HttpMethod.GET, FBInfoCallback);
    }
    void FBInfoCallback(FBResult result )//id, name, email, gender, birthday
    {
        if( result.Error != null )
        {
            MyDebug.Log("FBInfoCallback Error: " + result.Error );
            return;
        }
        
        MyDebug.Log("FBInfoCallback Success: " + result.Text );
        
        // The raw response text is handed to UserInfo as a string without being parsed here.
        UserInfo.Instance.SubmitUserFacebookInfo( result.Text );
    }

}
