/*
 * Central ad hub kept as a static singleton. Start configures AdColony, Chartboost, an AdMob
 * banner and a MoPub interstitial request, then thin public wrappers let other scripts and the
 * debug UI load, show and hide each network's ads. The AdMob banner and its request are created in
 * Start and reused by the load, show and hide wrappers. AdColony results arrive through callbacks
 * registered in Start, which reward the player according to the current GUI state.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.EventSystems;

public class AddsController : MonoBehaviour {
	/// <summary>
	/// Set in Awake; a later instance overwrites the earlier one, so only the most recent
	/// controller is reachable here.
	/// </summary>
	public static AddsController instance;

	public GameObject AddsUI;
	/// <summary>
	/// Passed to AddsUI.SetActive in Start, so the debug button panel is visible only when this is
	/// true.
	/// </summary>
	public bool m_isDebugUI=false;


	public GameObject AddMobPlugin;
	public GameObject MoPubPlugin;
	public GameObject MoPubUI;

	private GameObject adMob;
	private GameObject moPub;
	private GameObject moPubUI;

	private AdRequest m_request;
	private BannerView m_adMobBanner;
    public bool showAds = true;

	public string CB_AppId = "CHARTBOOST_APP_ID";
	public string CB_AppSignature = "CHARTBOOST_APP_SIGNATURE";

	public string AdMobBanner_Id = "";


	//AddColony data
	public string AddColonyAppVersion = "1.0";
	public string AddColonyAppId = "ADCOLONY_APP_ID";
	public string AddColonyZoneId = "ADCOLONY_ZONE_ID";

	// MoPub data
	public string MoPub_bannerAdUnitId = "MOPUB_BANNER_AD_UNIT_ID";
	public string MoPub_interstitialAdUnitId = "MOPUB_INTERSTITIAL_AD_UNIT_ID";


	/// <summary>
	/// Running total of AdColony reward amounts, added in UpdateCurrencyText whether or not the
	/// reward succeeded.
	/// </summary>
	public int currencyAmount = 0;

	void Awake () 
	{
		instance = this;
	}

	// Use this for initialization
	void Start () 
	{

		// Must run before AdColony.Configure because it overwrites the app and zone ids, so
		// inspector values for those two fields are never the ones configured.
		ConfigureZoneString ();
		AdColony.Configure (AddColonyAppVersion, AddColonyAppId, AddColonyZoneId);
		AdColony.OnAdAvailabilityChange = OnAdAvailabilityChange;

		AdColony.OnV4VCResult = UpdateCurrencyText;

		AddsUI.SetActive (m_isDebugUI);

		Chartboost.CBBinding.init (CB_AppId,CB_AppSignature);
		// The banner is created and loaded, then hidden at once, so it stays hidden until
		// AdMobShow is called.
		initiateAdMob ();
		AdMobHide ();

		MoPubRequestInterstitalAd ();
	}


	public void initiateAdMob( bool _isDebug = false)
	{

		
		// Each call builds a new banner and replaces the field; the request is kept so AdMobLoad
		// can reuse it.
		m_adMobBanner = new BannerView(AdMobBanner_Id, AdSize.Banner, AdPosition.Bottom);
		
		// Create an empty ad request.
		m_request = new AdRequest.Builder().Build();
		
		// Load the banner with the request.
		m_adMobBanner.LoadAd(m_request);
		
		MyDebug.Log("::Rallelix AdBanner Called");

	}


	public void AdMobLoad()
	{
		MyDebug.Log ("Admob Load Ad : " + GUIStateManager.instance.GUIState);
		// Reuses the request built in initiateAdMob, so initiateAdMob must have run first.
		m_adMobBanner.LoadAd (m_request);
	}

	public void AdMobShow()
	{
        m_adMobBanner.Show();
        FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_ADS, FlurryManager.ADS_PARAMETER_BANNER_ADS, "Displayed");
        MyDebug.Log(" @@@@@@@@ Admob Ad Displayed  ");
	}

	public void AdMobHide()
	{
		if (AssetBundleManager.Instance().isDebug) {
			MyDebug.Log ("Admob Hide Ad : " + GUIStateManager.instance.GUIState);
		}

		m_adMobBanner.Hide ();
	}

	/// <summary>
	/// Top and bottom variants both call AdMobShow; the banner's position was fixed to the bottom
	/// when it was created.
	/// </summary>
	public void showTopBannerAd()
	{
		AdMobShow ();
	}

	public void showBottomBannerAd()
	{
		AdMobShow ();
	}


	public void AdColonyV4VC()
	{
		PerformButtonPressLogic ();
	}

	public void ConfigureZoneString()
	{
		
		AddColonyAppId = "ADCOLONY_CONFIGURED_APP_ID";
		AddColonyZoneId = "ADCOLONY_CONFIGURED_ZONE_ID";

	}

	#region AddVideo

	public void OnAdAvailabilityChange (bool available, string zoneIdChanged)
	{
		// The equal message is logged only when the zone is available and matches; an unavailable
		// matching zone still logs the not-equal message.
		if (available == true && AddColonyZoneId == zoneIdChanged)
		{
			MyDebug.Log(""+AddColonyZoneId + " == " + zoneIdChanged);
		}
		else
		{
			MyDebug.Log(AddColonyZoneId + " != " + zoneIdChanged);
		}
	}
		
	public void UpdateCurrencyText (bool success, string currencyName, int currencyAwarded)
	{
		
		
		MyDebug.Log ("OnV4VCResult WAS JUST TRIGGERED.");
		MyDebug.Log ("Was Successful: " + success);
		MyDebug.Log ("--------------------------------");

		// A successful reward during revival goes to RevivalLoading; any other success adds
		// exactly one diamond, ignoring currencyAwarded, and opens the reward popup.
		if (success == true && GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_REVIVAL ) 
		{
			RevivalLoading.instance.videoAdSuccess ();		
		}
        else if (success)
        {
            GameInfo.Instance().setDiamond(GameInfo.Instance().getDiamond() + 1);
            GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_VIDEOADREWARD;
           
        }

        currencyAmount +=currencyAwarded;
  

	}


	public bool isVideoAdAvailable()
	{
		return AdColony.IsVideoAvailable(AddColonyZoneId);
	}

	public void PerformButtonPressLogic () 
	{
		
		if (AdColony.IsVideoAvailable(AddColonyZoneId) == true) 
		{
			MyDebug.Log (name + "@@@@@@@@ triggered playing a video ad.");

			// In revival the video plays at once; elsewhere only the popup state changes and no
			// video is started here.
			if (GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_REVIVAL) {
				AdColony.ShowV4VC (false, AddColonyZoneId);	
			} else {
				GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_VIDEOAD;
			}


		} 
		else 
		{
			MyDebug.Log (name + " @@@@@@@@@ tried to trigger playing an ad, but the video is not available yet.");
		}
	}


	public void ShowVideoAd()
	{
		AdColony.ShowV4VC(false, AddColonyZoneId);		
	}

	#endregion

	#region MO_pub_add
	public void callMoPub()
	{
		// Each call instantiates fresh copies of both prefabs, replacing the references held in
		// the fields.
		moPub = (GameObject)Instantiate (MoPubPlugin);
		moPubUI = (GameObject)Instantiate (MoPubUI);
	}

	public void MoPubCreateBanner()
	{
		MoPubAndroid.createBanner (MoPub_bannerAdUnitId, MoPubAdPlacement.BottomCenter);
	}

	public void MoPubShowBanner()
	{
        // Passing false to hideBanner makes the banner visible.
        MoPubAndroid.hideBanner(false);
        FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_ADS, FlurryManager.ADS_PARAMETER_BANNER_ADS, "Displayed");
	}

	public void MoPubHideBanner()
	{
        MoPubAndroid.hideBanner(true);
		
	}

	public void MoPubDestroyBanner()
	{
		MoPubAndroid.destroyBanner ();
	}

	public void MoPubRequestInterstitalAd()
	{
		MoPubAndroid.requestInterstitalAd (MoPub_interstitialAdUnitId);
	}

	public void MoPubShowInterstitalAd()
	{
        MoPubAndroid.showInterstitalAd ();
        FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_ADS, FlurryManager.ADS_PARAMETER_INTERSTITIAL_ADS, "Displayed");
	}

	#endregion

    #region Chartboost Ad
    public bool CB_hasCachedInterstitial()
    {
        // Every Chartboost interstitial call uses the same Default location, so this reports on
        // what CB_cacheInterstitial stored.
        return Chartboost.CBBinding.hasCachedInterstitial("Default");
    }

    public void CB_cacheInterstitial()
    {
        Chartboost.CBBinding.cacheInterstitial("Default");
    }

    public void CB_showInterstitial()
    {
        Chartboost.CBBinding.showInterstitial("Default");
        FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_ADS, FlurryManager.ADS_PARAMETER_INTERSTITIAL_ADS, "Displayed");
    }

    public void CB_cacheMoreApps()
    {
        Chartboost.CBBinding.cacheMoreApps();
    }

    public void CB_showMoreApps()
    {
        Chartboost.CBBinding.showMoreApps();
    }
    #endregion
}
