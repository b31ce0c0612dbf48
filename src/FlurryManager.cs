/*
 * Plain non-MonoBehaviour singleton that starts a Flurry analytics session through the Android
 * plugin and logs named events with at most one parameter. Callers pass the public static strings
 * in as event and parameter names. init must run first: it picks a platform-specific key from
 * AssetBundleManager, starts the session, turns on plugin logging and builds the facebook
 * dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlurryManager {
	private static FlurryManager instance;

	private Dictionary<string,string> facebook;

	/// <summary>
	/// Top-level event names, passed to FlurryLogEvent or as the first argument of
	/// FlurryLogEventWithParams.
	/// </summary>
	public static string EVENT_SOCIAL 				= "Social_Events";
	public static string EVENT_GAME_ENTER			= "Game_Enter";
	public static string EVENT_REVIVAL				= "Revival";
	public static string EVENT_ADS					= "Ads";
	public static string EVENT_SHOP					= "Shop";
	public static string EVENT_ACHIEVEMENTS			= "Achievements";
	public static string EVENT_LEADERBOARDS			= "Leaderboards";
	public static string EVENT_YEARS				= "Years";
	public static string EVENT_OBJECTIVES			= "Objectives";
	public static string EVENT_MULTIPLAYER			= "Multiplayer";
	public static string EVENT_DISTANCE			= "Distance";


	/// <summary>
	/// Parameter names grouped by the event they belong to. Some strings repeat across groups, such
	/// as "Google+" and "Facebook", and ACHIEVEMENTS_PARAMETER equals the Achievements event name.
	/// </summary>
	public static string SOCIAL_PARAMETER_FACEBOOK	= "Facebook";
	public static string SOCIAL_PARAMETER_GOOGLEPLUS= "Google+";

	//Game Enter
	public static string GAME_ENTER_PARAMETER_TUTORIAL		= "Tutorial";
	public static string GAME_ENTER_PARAMETER_CUTSCENE		= "Cutscene";
	public static string GAME_ENTER_PARAMETER_MUSIC			= "Music";
	public static string GAME_ENTER_PARAMETER_SFX			= "SFX";
	public static string GAME_ENTER_PARAMETER_CLICK_ON_SETTINGS_BUTTON= "Click On Settings Button";
	public static string GAME_ENTER_PARAMETER_DISTANCE      =  "Distance"; 

	//Revival
	public static string REVIVAL_PARAMETER_FIRST			= "First";
	public static string REVIVAL_PARAMETER_SECOND			= "Second";
	public static string REVIVAL_PARAMETER_COUNTREVIVAL		= "Count the number revivals";

	//Ads
	public static string ADS_PARAMETER_BANNER_ADS			= "Banner Ads";
	public static string ADS_PARAMETER_INTERSTITIAL_ADS     = "Interstitial Ads";
	public static string ADS_PARAMETER_VIDEO_ADS			= "Video Ads";
	//Shop
	public static string SHOP_PARAMETER_CHARACTERS			= "Characters";
	public static string SHOP_PARAMETER_POWERUPS			= "Powerups";
	public static string SHOP_PARAMETER_COINS				= "Coins";
	public static string SHOP_PARAMETER_DIAMONDS			= "Diamonds";
	public static string SHOP_PARAMETER_DISCOUNT_ON_COINS	= "Discount Active On Coins";
	public static string SHOP_PARAMETER_DISCOUNT_ON_DIAMONDS= "Discount Active On Diamonds";
	public static string SHOP_PARAMETER_CLICK_ON_SHOP_BUTTON= "Click On Shop Button";
	//Achievements
	public static string ACHIEVEMENTS_PARAMETER				= "Achievements";
	//Years
	public static string YEARS_PARAMETER_CLICK_ON_YEAR_BUTTON	= "Click On Era Selection Button";
	//Objectives
	public static string OBJECTIVES_PARAMETER_CLICK_ON_BUTTON	= "Click On Objective Button";

	//Multiplayer
	public static string MULTIPLAYER_PARAMETER_CLICK_ON_MULTIPLAYER_BUTTON	= "Click On Multiplayer Button";
	public static string MULTIPLAYER_PARAMETER_QUICK_MATCH					= "Quick Match";
	public static string MULTIPLAYER_PARAMETER_INBOX						= "Inbox";
	public static string MULTIPLAYER_PARAMETER_OUTBOX						= "Outbox";
	public static string MULTIPLAYER_PARAMETER_FIND_NEW_OPPONENT_CLICK		= "Find New Opponent Button Click";
	public static string MULTIPLAYER_PARAMETER_WAITING_FOR_OPPONENT			= "Waiting for Opponent";
	public static string MULTIPLAYER_PARAMETER_SOCIAL_GOOGLE				= "Google+";
	public static string MULTIPLAYER_PARAMETER_SOCIAL_FACEBOOK				= "Facebook";
	public static string MULTIPLAYER_PARAMETER_GAME_ENTER					= "Game Played";

	
	private string FlurryId = string.Empty;
	public FlurryManager () 
	{
	}
	
	/// <summary>
	/// Lazy singleton without locking; the first call creates the instance and later calls return
	/// it.
	/// </summary>
	public static FlurryManager Instance()
	{
		if( instance == null )
		{
			instance = new FlurryManager();
		}
		return instance;
	}
	
	public void init()
	{
	    if(AssetBundleManager.Instance().m_platform==AssetBundleManager.Platform.E_GoogleStore)
		{	
			FlurryId = "YOUR_FLURRY_API_KEY_GOOGLE";	
		}
		else if(AssetBundleManager.Instance().m_platform==AssetBundleManager.Platform.E_SamsungStore)
		{
			FlurryId = "YOUR_FLURRY_API_KEY_SAMSUNG";
		}
		else if(AssetBundleManager.Instance().m_platform == AssetBundleManager.Platform.E_iosStore)
		{
            FlurryId = "YOUR_FLURRY_API_KEY_IOS";
		}
		// All three store branches start the session and log through FlurryAndroid, the iOS store
		// included.
		StartFlurrySession(FlurryId);
		setFlurryLogEnable();

		// Created fresh on each init, so calling init again does not run into Add's duplicate-key
		// exception.
		facebook = new Dictionary<string, string>();
		facebook.Add("Facebook","FB_Login_Through_Settings_Menu-up");
	}
	
	public void StartFlurrySession(string Id)
	{
		FlurryAndroid.onStartSession(Id, false, true);
	}

	public void FlurryLogEvent(string flurryEvent)
	{
		FlurryAndroid.logEvent(flurryEvent);
	}

	public void FlurryLogEventWithParams(string flurryEvent, string paramName, string paramValue) 
	{
		// Each call builds a new one-entry dictionary, e.g. (EVENT_SHOP, SHOP_PARAMETER_COINS,
		// "100") logs Shop with Coins=100.
		Dictionary<string, string> parameter = new Dictionary<string, string>();
		parameter.Add(paramName,paramValue);
		FlurryAndroid.logEvent(flurryEvent, parameter);
	}

	public void setFlurryLogEnable()
	{
		FlurryAndroid.setLogEnabled(true);
	}

}
