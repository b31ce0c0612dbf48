/*
 * Runs the settings slide-out. Every frame it mirrors the coin and diamond totals and the Facebook
 * and Google Play sign-in states into its labels. Its handlers toggle sign-in, background music,
 * sound effects and the tutorial. Each toggle reads the current value from GameInfo, flips it,
 * updates the matching icon and logs an analytics event, and the audio and tutorial toggles also
 * save GameInfo. A bottom banner is shown in OnEnable and hidden in OnDisable, and the icons are
 * set from the saved values on enable.
 */
using UnityEngine;
using GooglePlayGames;

public class SlidingButton : MonoBehaviour
{
    public static SlidingButton instance = null;

    public tk2dTextMesh      m_CoinText;
    public tk2dTextMesh      m_DiamondText;
    public GameObject        Tutorial;
    public GameObject        Sound;
    public GameObject        Music;
    public tk2dTextMesh      m_fbLogin;
    public tk2dTextMesh      m_googleLogin;
    public GameObject        m_TextForGoogleLogin;

    void Awake()
    {   
        instance = this;
    }

	void Start ()
	{
	}

	void Update ()
	{
        m_CoinText.text = GameInfo.Instance().getTotalCoins().ToString();
        m_DiamondText.text = GameInfo.Instance().getDiamond().ToString();
        // Labels are polled rather than set on events, so a sign-in that finishes asynchronously
        // shows up within a frame.
        if (FB.IsLoggedIn)
        {
            m_fbLogin.text = "Logout";
        }
        else
        {
            m_fbLogin.text = "Login";
        }
        if (Social.localUser.authenticated)
        {
            m_googleLogin.text = "Logout";
            // The Google sign-in hint is visible only while the user is not authenticated.
            m_TextForGoogleLogin.SetActive(false);
        }
        else
        {
            m_googleLogin.text = "Login";
            m_TextForGoogleLogin.SetActive(true);
        }
	}

	void OnRestoreClick () {
		GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_COMINGSOON;
	}
	
	void OnCreditClick () {
		GUIStateManager.instance.GUIState   = GUIStateManager.E_GUI_STATE.E_CREDITS;
	}

    void FacebookLogin()
    {
		// Both sign-in handlers do nothing offline except raise the no-internet popup.
		if(Application.internetReachability != NetworkReachability.NotReachable){
			if(AssetBundleManager.Instance().isDebug)
			{
				MyDebug.Log("Facebook");
			}
	        // Login and logout share one button; which one runs depends on FB.IsLoggedIn at click
	        // time.
	        if (!FB.IsLoggedIn)
	        {
				FBManager.Instance().CallFBLogin ();
				FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_SOCIAL,FlurryManager.SOCIAL_PARAMETER_FACEBOOK,"FB_Login_Through_Settings_Menu-up");
			
	        }
	        else
	        {
				FBManager.Instance().CallFBLogout ();
				FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_SOCIAL,FlurryManager.SOCIAL_PARAMETER_FACEBOOK,"FB_Logoff_Through_Settings_Menu");
	        }
		}else{
			GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NO_INTERNET;
		}
    }

    void GoogleLogin()
    {
		if(Application.internetReachability != NetworkReachability.NotReachable){
			if(AssetBundleManager.Instance().isDebug)
			{
				MyDebug.Log("Google");
			}
	        // An unauthenticated user starts sign-in. The else branch casts Social.Active to
	        // PlayGamesPlatform, which throws InvalidCastException unless that platform is the
	        // active one.
	        if (!Social.localUser.authenticated)
	        {
				FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_SOCIAL,FlurryManager.SOCIAL_PARAMETER_GOOGLEPLUS,"G+_Login_Through_Settings_Menu");
	            // Authenticate reports through this callback, possibly later. On failure the
	            // callback does nothing, so the label stays "Login".
	            Social.localUser.Authenticate((bool success) =>
	            {
	                if (success)
	                {
	                    // The reward flag makes the coin bonus a one-time grant; later sign-ins
	                    // only update the label, analytics and isGLoggedIn.
	                    if (!GameInfo.Instance().isReceivedRewardOnLogin())
	                    {
	                        // setTotalCoins adds the 5000 to the coin total.
	                        GameInfo.Instance().setTotalCoins(5000);
	                        GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_SHARE_SUCCESS;
	                        GameInfo.Instance().receivedRewardOnLogin(true);
	                    }
	                    m_googleLogin.text = "Logout";
						FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_SOCIAL,FlurryManager.SOCIAL_PARAMETER_GOOGLEPLUS,"G+_Login_Success");
						GameInfo.Instance().isGLoggedIn = true;
	                }
	            });
	        }
	        else
	        {
	            ((PlayGamesPlatform) Social.Active).SignOut();
		        GameInfo.Instance().isGLoggedIn = false;
				FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_SOCIAL,FlurryManager.SOCIAL_PARAMETER_GOOGLEPLUS,"G_Logoff_Through_Settings_Menu");
	        }
		}else{
			GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NO_INTERNET;
		}
    }

	void OnMenuClick () {
		AddsController.instance.AdMobHide();
		GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NONE;
		GUIStateManager.instance.GUIState   = GUIStateManager.E_GUI_STATE.E_MAINMENU;
	}

    void OnEnable () {
        // Paired with the AdMobHide call in OnDisable, so the banner is up only while this menu is
        // enabled.
        AddsController.instance.showBottomBannerAd();
		if(AssetBundleManager.Instance().isDebug)
		{
			MyDebug.Log("sound & music");
			MyDebug.Log(" sfx :: "+GameInfo.Instance().getSfxOn());
			MyDebug.Log(" bg  :: "+GameInfo.Instance().getBgOn());
		}
		// The Sound object shows the "_02" sprite when background music is on, and the Music
		// object shows it when sound effects are on; otherwise each shows "_01".
		if (GameInfo.Instance().getBgOn())
		{
			Sound.GetComponent<tk2dSprite>().SetSprite(Sound.GetComponent<tk2dSprite>().GetSpriteIdByName("SoundIcon_02"));
		}
		else
		{
			Sound.GetComponent<tk2dSprite>().SetSprite(Sound.GetComponent<tk2dSprite>().GetSpriteIdByName("SoundIcon_01"));
		}
		if (GameInfo.Instance().getSfxOn())
		{	
			Music.GetComponent<tk2dSprite>().SetSprite(Sound.GetComponent<tk2dSprite>().GetSpriteIdByName("Musicicon_02"));
		}
		else
		{
			Music.GetComponent<tk2dSprite>().SetSprite(Sound.GetComponent<tk2dSprite>().GetSpriteIdByName("Musicicon_01"));
		}

		// A tutorial value of 1 means on; any other value shows the off icon.
		if (GameInfo.Instance().getTutorial() == 1)
		{
			Tutorial.GetComponent<tk2dSprite>().SetSprite(Tutorial.GetComponent<tk2dSprite>().GetSpriteIdByName("Tutorial on"));
		}
		else
		{
			Tutorial.GetComponent<tk2dSprite>().SetSprite(Tutorial.GetComponent<tk2dSprite>().GetSpriteIdByName("Tutorial off"));
		}
    }
    void OnDisable () {
        AddsController.instance.AdMobHide();
    }

	public void OnSoundClick()
	{
		// Turning background music off pauses the track and turning it on plays it; the new
		// setting is saved either way.
		if (GameInfo.Instance().getBgOn())
		{	
			Sound.GetComponent<tk2dSprite>().SetSprite(Sound.GetComponent<tk2dSprite>().GetSpriteIdByName("SoundIcon_01"));
			GameInfo.Instance().setBgOn(false);
			FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_GAME_ENTER,FlurryManager.GAME_ENTER_PARAMETER_MUSIC,"Off");

			SoundManager.instance.pauseBg();
		}
		else
		{
			Sound.GetComponent<tk2dSprite>().SetSprite(Sound.GetComponent<tk2dSprite>().GetSpriteIdByName("SoundIcon_02"));
			GameInfo.Instance().setBgOn(true);
			FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_GAME_ENTER,FlurryManager.GAME_ENTER_PARAMETER_MUSIC,"On");

			SoundManager.instance.playBg();
		}
		GameInfo.Instance ().saveData ();
	}
	
	public void OnMusicClick()
	{
		// This toggles only the sound-effects flag and its icon; unlike OnSoundClick, it makes no
		// SoundManager call.
		if (GameInfo.Instance().getSfxOn())
		{	
			Music.GetComponent<tk2dSprite>().SetSprite(Sound.GetComponent<tk2dSprite>().GetSpriteIdByName("Musicicon_01"));
			GameInfo.Instance().setSfxOn(false);
			FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_GAME_ENTER,FlurryManager.GAME_ENTER_PARAMETER_SFX,"Off");
		}
		else
		{
			Music.GetComponent<tk2dSprite>().SetSprite(Sound.GetComponent<tk2dSprite>().GetSpriteIdByName("Musicicon_02"));
			GameInfo.Instance().setSfxOn(true);
			FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_GAME_ENTER,FlurryManager.GAME_ENTER_PARAMETER_SFX,"On");
		}
		GameInfo.Instance ().saveData ();
	}

	void OnTutorialClick()
	{
		// Flips the tutorial flag between 1 and 0; any value other than 1 counts as off and
		// becomes 1.
		if(GameInfo.Instance ().getTutorial () == 1)
		{

			Tutorial.GetComponent<tk2dSprite>().SetSprite(Tutorial.GetComponent<tk2dSprite>().GetSpriteIdByName("Tutorial off"));
			GameInfo.Instance ().setTutorial (0);
			FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_GAME_ENTER,FlurryManager.GAME_ENTER_PARAMETER_TUTORIAL,"Off");
		}
		else
		{
			Tutorial.GetComponent<tk2dSprite>().SetSprite(Tutorial.GetComponent<tk2dSprite>().GetSpriteIdByName("Tutorial on"));
			GameInfo.Instance ().setTutorial (1);
			FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_GAME_ENTER,FlurryManager.GAME_ENTER_PARAMETER_TUTORIAL,"On");		
		}
		GameInfo.Instance ().saveData ();
	}
}
