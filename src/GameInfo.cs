using System;
using UnityEngine;
public class GameInfo
{
    /// <summary>
    /// Achievement coins are held only in memory.
    /// </summary>
    int m_CoinsForAchievement = 0;

    //HUD Variable
    int m_score = 0;			// This Player Score
    /// <summary>
    /// The multiplayer score is read in loadData. saveData writes no MultiplayerScore key.
    /// </summary>
    int m_MultiplayerScore = 0;
    public enum MainState {
		NONE                = 0,
		MAIN_MENU           = 1,    
		INGAME_MENU         = 2
	};
    public enum SubMenuState{
		NONE                = 0,
		SETTINGS            = 1,
		CHARACTERS          = 2,
		POWERUPS            = 3,
        IAP                 = 4

	};

	int m_multiplier = 0;       // This Player Multiplier
	int m_scoreMultiplier = 0;	// Just used to multiply any score
	/// <summary>
	/// Coins here are per run. The account total is m_totalCoins, which setTotalCoins adds to.
	/// </summary>
	int m_coins = 0;            // Coins that are collected in this game
    int m_highScore = 0;        // Player's highest score
	int m_language = 0;         // Language preferences
    int m_totalCoins = 0;       // Total coins collected in player's account

    MainState m_mainState;		// variable for states of Game in Mainmenu states
	SubMenuState m_subMenuState;// variable for states of SubMenu

    int m_assetBundleStatus = 0;
    //=========================================================================================== Player Variables
    //standardCollectables Variables
    //FE
    int m_FEmicrochip = 0;
    int m_FErobotEye = 0;
    int m_FErobotHand = 0;
    int m_FErobotHead = 0;
    int m_FEwheel = 0;

    //JE
    int m_JEbone = 0;
    int m_JEclaws = 0;
    int m_JEegg = 0;
    int m_JEfootPrints = 0;
    int m_JEtooth = 0;

    //NE
    int m_NEpoliceBadge = 0;
    int m_NEpoliceBat = 0;
    int m_NEpoliceCap = 0;
    int m_NEpoliceHandCuffs = 0;
    int m_NEpoliceStar = 0;

    //RE
    int m_REbodyArmor = 0;
    int m_REromanHelmet = 0;
    int m_REromanShield = 0;
    int m_REsandal = 0;
    int m_REsword = 0;

    //SE
    int m_SEdwarfAxe = 0;
    int m_SEdwarfCrossBow = 0;
    int m_SEdwarfHammar = 0;
    int m_SEdwarfHelmet = 0;
    int m_SEdwarfShield = 0;

    //PremiumCollectables Variables
    int m_diamonds = 0;
    /// <summary>
    /// Crystals are not loaded or saved, so they reset to 0 each session.
    /// </summary>
    int m_Crystals = 0;
	int m_tutorial = 0;         //Tutorial Status
    /// <summary>
    /// The revival count lives only in memory and is not persisted by saveData.
    /// </summary>
    int m_CountForRevival = 0; //Number of time player died in between to check for continue playing or not;
    //Upgrade Variables

    float m_MagnetUpgrade = 0;          // upgrade level for magnet variable
    float m_BulletUpgrade = 0;
    float m_InvisibleCloakUpgrade = 0;
    float m_HealthPackUpgrade = 0;
    float m_DoubleCoinUpgrade = 0;
    float m_CrystalShieldUpgrade = 0;

    //Duration of the Boosters in the game
    float m_invincibleDuration = 0,m_magnetDuration = 0,m_speedDuration = 0;
    float m_healthDuration = 0,m_doubleCoinDuration = 0, m_crystalDuration = 0;
    //Cost of the Boosters in the game
    float m_invincibleCost = 0,m_magnetCost = 0,m_speedCost = 0;
    float m_healthCost = 0,m_doubleCoinCost = 0, m_crystalCost = 0;

    SectionManager.E_Era m_Era;	// Era's
    bool m_RomanUnlock = false;	// Roman Era unlock
    bool m_FuturisticUnlock = false;	// Futuristic Era unlock
    bool m_SwartalUnlock = false;	// Swartal Era unlock
    bool m_NewYorkUnlock = false;	// NewYork Era unlock
    /// <summary>
    /// There is one slot per era, indexed by the era enum value (0 to 4).
    /// </summary>
    int[] m_eraStatus = new int[5];

    /// <summary>
    /// There are four character slots, stored under CharacterPurchased0 to CharacterPurchased3.
    /// </summary>
    int[] m_charStatus = new int[4];    // Purchase status of each character
	int m_cutScenePlayed = 0;			// Whether Cutscenes played or not
	/// <summary>
	/// These entries are matched by substring against SystemInfo.deviceModel in IsItTargetDevice.
	/// They are used only when the gift switch is on and the store is the Samsung store.
	/// </summary>
	string[] m_TargetDevModelNos = {"SCH-J999","SGH-N382",
										"SM-N9100", "SM-N9106V", "SM-N9106W", "SM-N9109V", "SM-N9109W", "SM-N910A", "SM-N910C", "SM-N910CQ", "SM-N910D", "SM-N910F", "SM-N910G", "SM-N910H", "SM-N910J", "SM-N910K", "SM-N910L", "SM-N910P", "SM-N910R4", "SM-N910S", "SM-N910T", "SM-N910U", "SM-N910V", "SM-N910W8", "SM-N910X", "SM-N910XC", 
										"SM-N916K", "SM-N916L", "SM-N916S", 
										"SC-01G", "SCL24", "SM-N9150", "SM-N915A", "SM-N915D", "SM-N915F", "SM-N915FY", "SM-N915G", "SM-N915J", "SM-N915K", "SM-N915L", "SM-N915P", "SM-N915R4", "SM-N915S", "SM-N915T", "SM-N915V", "SM-N915W8", "SM-N915X", 
										"SM-G920AZ", "SM-G925R6", "SM-G925R7", "SM-G920R6", "SM-G920R7", "SM-G920T1", "SM-G925Z", 
										"SM-G920I", "SM-G920FD", "SM-G920F", "SM-G920FD", "SM-G920F", "SM-G9208", "SM-G920FD", "SM-G920I", "SM-G9200", "SM-G925K", "SM-G920K", "SM-G925L", "SM-G920L", "SM-G920S", 
										"SM-G925I", "SM-G925F", "SM-G9250", "SM-G925I", "SM-G925J", "SM-G920D", "SM-G9200", "SM-G925D", "SM-G925I", "SM-G920I", "SM-G925I", "SM-G925F", "SM-G9208", "SM-G9209", "SM-G9250", "SM-G925S", 
										"SM-G920A", "SM-G925R4", "SM-G920R4", "SM-G925P", "SM-G920P", "SM-G925V", "SM-G920W8", "SM-G925W8", "SM-G920V", "SM-G925T", "SM-G920T", "SM-G925A", "SM-G920F", "SM-G925F", 
										"SM-T357A", "SM-P550", "SM-P550", "SM-P557", "SM-T350", "SM-T557", "SM-T550", "SM-P555", "SM-T355", "SM-T555", "SM-P355Y", "SM-T555Y", "SM-T355Y", "SM-P355M", "SM-T355Y", "SM-P555Y", "SM-P555M", "SM-T550", "SM-P550", "SM-P555S", "SM-P555L", "SM-P555K", "SM-P350", "SM-T350", "SM-T355C", "SM-P355C", "SM-P555C", "SM-T555C", "SM-T350", "SM-T550", "SM-T350", "SM-T550", "SM-P550", "SM-P350", "SM-P355", "SM-T555", "SM-P555", "SM-T355"
										};
	/// <summary>
	/// The notification counts start at these values on every launch, because loadData and saveData
	/// never touch them.
	/// </summary>
	int m_eraNotificationCount = 3;
	int m_characterNotificationCount = 6;
	int m_powerupNotificationCount = 4;
	int m_multiplayerNotificationCount = 10;
	
	bool m_isBgOn = true, m_isSfxOn = true;	// Background and Sound toggle Var
	bool m_isAppCreditCollected = false;    // App Credit Collected or not.
    bool m_isReceivedRewardOnShare = false;	// Whether User Recivewd Reward on Faceboo share.
    bool m_isReceivedRewardOnLogin = false; // Whether User Recivewd Reward on first GooglePlay Login.
    /// <summary>
    /// The character int is saved and loaded on its own and is kept separate from the per-slot
    /// purchase array.
    /// </summary>
    int m_characterInt = 0;                             // it will record who all the character is purchased;
    int m_selectedCharacter = 0;                        // Current character player is playing with
	int mMultiplayerWinCount = 0;					//multiplayerwin count
	string m_lastUpdateVersion;
	bool m_isFirstTimeTutorial = false;					// bool to enable the first time availability of tutorial overlay
    string m_currVersion;
    bool m_isFirstLaunch = false;                       // bool to enable the first time launch
    bool m_isGLoggedIn = false;                        // google login flag
    bool m_lastEraAdded = false;
    bool m_isMainMenuOverLay = false, m_isAwarded = false;
    
    int m_gamePlayeCounter = 0;
    bool m_canShowObjective = false;

    /// <summary>
    /// singleton class to access the game infomation.
    /// </summary>
    static GameInfo m_instance = null;
    void Start() {
    }
    /// <summary>
    /// Singleton class to access game states 
    /// </summary>
    public static GameInfo Instance() {
		// The instance is created on first use and never replaced, so every caller shares one set
		// of values. loadData must run before the getters return stored progress.
		if (m_instance == null) {
			m_instance = new GameInfo();
		}
		return m_instance;
	}
    /// <summary>
    /// Checks for network availabilit 
    /// </summary>
    public bool CheckForNetwork(bool show = false) {
		// Only NotReachable counts as offline. Carrier and local-network reachability both return
		// true.
		if(Application.internetReachability == NetworkReachability.NotReachable){
			show = true;
			if(show){
				// NoNetworkAvailable only logs, so there is nothing for the player to see here.
				NoNetworkAvailable();
			}
			return false;
		}
		return true;
	}
    /// <summary>
    /// Message displayed when no network
    /// </summary>
    public void NoNetworkAvailable() {
		MyDebug.Log (" No network Availabe ");
	}
	
    /// <summary>
    /// Loads the data.
    /// </summary>
    /// 
    public void loadData() {
        if(AssetBundleManager.Instance().isDebug)
            MyDebug.Log("Load Data@@@@@@@@@@@@@@@@@@@@@@");
		//========================================================== HUD Variables

		if (!TimeRunner.PlayerPrefs.HasKey("Score")) {
			TimeRunner.PlayerPrefs.SetInt("Score", 0);
		}
		// Every key below follows one pattern: write the default if the key is missing, then read
		// it back. A first launch therefore leaves a full set of defaults in preferences.
		m_score = TimeRunner.PlayerPrefs.GetInt("Score");

        if (!TimeRunner.PlayerPrefs.HasKey("MultiplayerScore"))
        {
            TimeRunner.PlayerPrefs.SetInt("MultiplayerScore", 0);
        }
        m_MultiplayerScore = TimeRunner.PlayerPrefs.GetInt("MultiplayerScore");

		if (!TimeRunner.PlayerPrefs.HasKey("Multiplier")) {
			// The default multiplier is 10.
			TimeRunner.PlayerPrefs.SetInt("Multiplier", 10);
		}
		m_multiplier = TimeRunner.PlayerPrefs.GetInt("Multiplier");

		//========================================================== Player Variables FE

		if (!TimeRunner.PlayerPrefs.HasKey("MicroChip")) {
			TimeRunner.PlayerPrefs.SetInt("MicroChip", 0);
		}
		m_FEmicrochip = TimeRunner.PlayerPrefs.GetInt("MicroChip");

		if (!TimeRunner.PlayerPrefs.HasKey("RobotEye")) {
			TimeRunner.PlayerPrefs.SetInt("RobotEye", 0);
		}
		m_FErobotEye = TimeRunner.PlayerPrefs.GetInt("RobotEye");

		if (!TimeRunner.PlayerPrefs.HasKey("RobotHand")) {
			TimeRunner.PlayerPrefs.SetInt("RobotHand", 0);
		}
		m_FErobotHand = TimeRunner.PlayerPrefs.GetInt("RobotHand");

		if (!TimeRunner.PlayerPrefs.HasKey("RobotHead")) {
			TimeRunner.PlayerPrefs.SetInt("RobotHead", 0);
		}
		m_FErobotHead = TimeRunner.PlayerPrefs.GetInt("RobotHead");

		if (!TimeRunner.PlayerPrefs.HasKey("Wheel")) {
			TimeRunner.PlayerPrefs.SetInt("Wheel", 0);
		}
		m_FEwheel = TimeRunner.PlayerPrefs.GetInt ("Wheel");
		
		//========================================================== Player Variables JE

		if (!TimeRunner.PlayerPrefs.HasKey("Bone")) {
			TimeRunner.PlayerPrefs.SetInt("Bone", 0);
		}
		m_JEbone = TimeRunner.PlayerPrefs.GetInt("Bone");

		if (!TimeRunner.PlayerPrefs.HasKey("Claws")) {
			TimeRunner.PlayerPrefs.SetInt("Claws", 0);
		}
		m_JEclaws = TimeRunner.PlayerPrefs.GetInt("Claws");

		if (!TimeRunner.PlayerPrefs.HasKey("Egg")) {
			TimeRunner.PlayerPrefs.SetInt("Egg", 0);
		}
		m_JEegg = TimeRunner.PlayerPrefs.GetInt("Egg");

		if (!TimeRunner.PlayerPrefs.HasKey("FootPrints")) {
			TimeRunner.PlayerPrefs.SetInt("FootPrints", 0);
		}
		m_JEfootPrints = TimeRunner.PlayerPrefs.GetInt("FootPrints");

		if (!TimeRunner.PlayerPrefs.HasKey("Tooth")) {
			TimeRunner.PlayerPrefs.SetInt("Tooth", 0);
		}
		m_JEtooth = TimeRunner.PlayerPrefs.GetInt("Tooth");
		
		
		//========================================================== Player Variables NE

		if (!TimeRunner.PlayerPrefs.HasKey("PoliceBadge")) {
			TimeRunner.PlayerPrefs.SetInt("PoliceBadge", 0);
		}
		m_NEpoliceBadge = TimeRunner.PlayerPrefs.GetInt("PoliceBadge");

		if (!TimeRunner.PlayerPrefs.HasKey("PoliceBat")) {
			TimeRunner.PlayerPrefs.SetInt("PoliceBat", 0);
		}
		m_NEpoliceBat = TimeRunner.PlayerPrefs.GetInt("PoliceBat");

		if (!TimeRunner.PlayerPrefs.HasKey("PoliceCap")) {
			TimeRunner.PlayerPrefs.SetInt("PoliceCap", 0);
		}
		m_NEpoliceCap = TimeRunner.PlayerPrefs.GetInt("PoliceCap");

		if (!TimeRunner.PlayerPrefs.HasKey("PoliceHandCuffs")) {
			TimeRunner.PlayerPrefs.SetInt("PoliceHandCuffs", 0);
		}
		m_NEpoliceHandCuffs = TimeRunner.PlayerPrefs.GetInt("PoliceHandCuffs");

		if (!TimeRunner.PlayerPrefs.HasKey("PoliceStar")) {
			TimeRunner.PlayerPrefs.SetInt("PoliceStar", 0);
		}
		m_NEpoliceStar = TimeRunner.PlayerPrefs.GetInt("PoliceStar");

		
		//========================================================== Player Variables RE

		if (!TimeRunner.PlayerPrefs.HasKey("BodyArmor")) {
			TimeRunner.PlayerPrefs.SetInt("BodyArmor", 0);
		}
		m_REbodyArmor = TimeRunner.PlayerPrefs.GetInt("BodyArmor");

		if (!TimeRunner.PlayerPrefs.HasKey("RomanHelmet")) {
			TimeRunner.PlayerPrefs.SetInt("RomanHelmet", 0);
		}
		m_REromanHelmet = TimeRunner.PlayerPrefs.GetInt("RomanHelmet");

		if (!TimeRunner.PlayerPrefs.HasKey("RomanShield")) {
			TimeRunner.PlayerPrefs.SetInt("RomanShield", 0);
		}
		m_REromanShield = TimeRunner.PlayerPrefs.GetInt("RomanShield");

		if (!TimeRunner.PlayerPrefs.HasKey("Sandal")) {
			TimeRunner.PlayerPrefs.SetInt("Sandal", 0);
		}
		m_REsandal = TimeRunner.PlayerPrefs.GetInt("Sandal");

		if (!TimeRunner.PlayerPrefs.HasKey("Sword")) {
			TimeRunner.PlayerPrefs.SetInt("Sword", 0);
		}
		m_REsword = TimeRunner.PlayerPrefs.GetInt("Sword");

		//========================================================== Player Variables SE

		if (!TimeRunner.PlayerPrefs.HasKey("DwarfAxe")) {
			TimeRunner.PlayerPrefs.SetInt("DwarfAxe", 0);
		}
		m_SEdwarfAxe = TimeRunner.PlayerPrefs.GetInt("DwarfAxe");

		if (!TimeRunner.PlayerPrefs.HasKey("DwarfCrossBow")) {
			TimeRunner.PlayerPrefs.SetInt("DwarfCrossBow", 0);
		}
		m_SEdwarfCrossBow = TimeRunner.PlayerPrefs.GetInt("DwarfCrossBow");

		if (!TimeRunner.PlayerPrefs.HasKey("DwarfHammar")) {
			TimeRunner.PlayerPrefs.SetInt("DwarfHammar", 0);
		}
		m_SEdwarfHammar = TimeRunner.PlayerPrefs.GetInt("DwarfHammar");

		if (!TimeRunner.PlayerPrefs.HasKey("DwarfHelmet")) {
			TimeRunner.PlayerPrefs.SetInt("DwarfHelmet", 0);
		}
		m_SEdwarfHelmet = TimeRunner.PlayerPrefs.GetInt("DwarfHelmet");

		if (!TimeRunner.PlayerPrefs.HasKey("DwarfShield")) {
			TimeRunner.PlayerPrefs.SetInt("DwarfShield", 0);
		}
		m_SEdwarfShield = TimeRunner.PlayerPrefs.GetInt("DwarfShield");

		//========================================================== Premium Variables
		
		if (!TimeRunner.PlayerPrefs.HasKey("Diamonds")) {
			TimeRunner.PlayerPrefs.SetInt("Diamonds", 0);
		}
		m_diamonds = TimeRunner.PlayerPrefs.GetInt("Diamonds");

		//========================================================== Player Variables
		
		if (!TimeRunner.PlayerPrefs.HasKey("TotalCoin")) {
			TimeRunner.PlayerPrefs.SetInt("TotalCoin", 0);
		}
		m_totalCoins = TimeRunner.PlayerPrefs.GetInt("TotalCoin");

		if (!TimeRunner.PlayerPrefs.HasKey("HighScore")) {
			TimeRunner.PlayerPrefs.SetInt("HighScore", 0);
		}
		m_highScore = TimeRunner.PlayerPrefs.GetInt("HighScore");

		if (!TimeRunner.PlayerPrefs.HasKey("Language")) {
			TimeRunner.PlayerPrefs.SetInt("Language", 0);
		}
		m_language = TimeRunner.PlayerPrefs.GetInt("Language");

        if (!TimeRunner.PlayerPrefs.HasKey("AssetBundle")) {
            TimeRunner.PlayerPrefs.SetInt("AssetBundle", 0);
        }
        m_assetBundleStatus = TimeRunner.PlayerPrefs.GetInt("AssetBundle");

		if (!TimeRunner.PlayerPrefs.HasKey("ScoreMultiplier")) {
			// The default score multiplier is also 10. setScore scales every score by it, so a
			// stored 0 would make every score 0.
			TimeRunner.PlayerPrefs.SetInt("ScoreMultiplier", 10);
		}
		m_scoreMultiplier = TimeRunner.PlayerPrefs.GetInt("ScoreMultiplier");

		if (!TimeRunner.PlayerPrefs.HasKey("Tutorial")) {
			// The tutorial status starts at 1 on a fresh install.
			TimeRunner.PlayerPrefs.SetInt("Tutorial", 1);
		}
		m_tutorial = TimeRunner.PlayerPrefs.GetInt("Tutorial");
		
		//========================================================== Upgrade Variables
		
		if (!TimeRunner.PlayerPrefs.HasKey("MagnetBar")) {
			TimeRunner.PlayerPrefs.SetFloat("MagnetBar", 0);
		}
		m_MagnetUpgrade = TimeRunner.PlayerPrefs.GetFloat("MagnetBar");

		if (!TimeRunner.PlayerPrefs.HasKey("DoubleCoinBar")) {
			TimeRunner.PlayerPrefs.SetFloat("DoubleCoinBar", 0);
		}
		m_DoubleCoinUpgrade = TimeRunner.PlayerPrefs.GetFloat("DoubleCoinBar");

		if (!TimeRunner.PlayerPrefs.HasKey("InvisibleCloakBar")) {
			TimeRunner.PlayerPrefs.SetFloat("InvisibleCloakBar", 0);
		}
		m_InvisibleCloakUpgrade = TimeRunner.PlayerPrefs.GetFloat("InvisibleCloakBar");

		if (!TimeRunner.PlayerPrefs.HasKey("CrystalShieldBar")) {
			TimeRunner.PlayerPrefs.SetFloat("CrystalShieldBar", 0);
		}
		m_CrystalShieldUpgrade = TimeRunner.PlayerPrefs.GetFloat("CrystalShieldBar");

		if (!TimeRunner.PlayerPrefs.HasKey("HealthPackBar")) {
			TimeRunner.PlayerPrefs.SetFloat("HealthPackBar", 0);
		}
		m_HealthPackUpgrade = TimeRunner.PlayerPrefs.GetFloat("HealthPackBar");

		if (!TimeRunner.PlayerPrefs.HasKey("BulletSpeedingBar")) {
			TimeRunner.PlayerPrefs.SetFloat("BulletSpeedingBar", 0);
		}
		m_BulletUpgrade = TimeRunner.PlayerPrefs.GetFloat("BulletSpeedingBar");

		//========================================================== Duration Variables

		if (!TimeRunner.PlayerPrefs.HasKey("SpeedingBullet")) {
			// Booster durations default to 6, except the health pack, which defaults to 25 below.
			TimeRunner.PlayerPrefs.SetFloat("SpeedingBullet", 6);
		}
		m_speedDuration = TimeRunner.PlayerPrefs.GetFloat("SpeedingBullet");

		if (!TimeRunner.PlayerPrefs.HasKey("CrystalShield")) {
			TimeRunner.PlayerPrefs.SetFloat("CrystalShield", 6);
		}
		m_crystalDuration = TimeRunner.PlayerPrefs.GetFloat("CrystalShield");

		if (!TimeRunner.PlayerPrefs.HasKey("Magnet")) {
			TimeRunner.PlayerPrefs.SetFloat("Magnet", 6);
		}
		m_magnetDuration = TimeRunner.PlayerPrefs.GetFloat("Magnet");

		if (!TimeRunner.PlayerPrefs.HasKey("HealthPack")) {
			TimeRunner.PlayerPrefs.SetFloat("HealthPack", 25);
		}
		m_healthDuration = TimeRunner.PlayerPrefs.GetFloat("HealthPack");

		if (!TimeRunner.PlayerPrefs.HasKey("Invincible")) {
			TimeRunner.PlayerPrefs.SetFloat("Invincible", 6);
		}
		m_invincibleDuration = TimeRunner.PlayerPrefs.GetFloat("Invincible");

		if (!TimeRunner.PlayerPrefs.HasKey("DoubleCoin")) {
			TimeRunner.PlayerPrefs.SetFloat("DoubleCoin", 6);
		}
		m_doubleCoinDuration = TimeRunner.PlayerPrefs.GetFloat("DoubleCoin");

		//========================================================== Cost Variables

		if (!TimeRunner.PlayerPrefs.HasKey("SpeedingCost")) {
			// These are the default booster costs, stored as floats. Once written, a later change
			// to these numbers does not reach existing installs, because the stored value wins.
			TimeRunner.PlayerPrefs.SetFloat("SpeedingCost", 3000);
		}
		m_speedCost = TimeRunner.PlayerPrefs.GetFloat("SpeedingCost");

		if (!TimeRunner.PlayerPrefs.HasKey("CrystalCost")) {
			TimeRunner.PlayerPrefs.SetFloat("CrystalCost", 3500);
		}
		m_crystalCost = TimeRunner.PlayerPrefs.GetFloat("CrystalCost");

		if (!TimeRunner.PlayerPrefs.HasKey("MagnetCost")) {
			TimeRunner.PlayerPrefs.SetFloat("MagnetCost", 5000);
		}
		m_magnetCost = TimeRunner.PlayerPrefs.GetFloat("MagnetCost");

		if (!TimeRunner.PlayerPrefs.HasKey("HealthPackCost")) {
			TimeRunner.PlayerPrefs.SetFloat("HealthPackCost", 400);
		}
		m_healthCost = TimeRunner.PlayerPrefs.GetFloat("HealthPackCost");

		if (!TimeRunner.PlayerPrefs.HasKey("InvincibleCost")) {
			TimeRunner.PlayerPrefs.SetFloat("InvincibleCost", 2500);
		}
		m_invincibleCost = TimeRunner.PlayerPrefs.GetFloat("InvincibleCost");

		if (!TimeRunner.PlayerPrefs.HasKey("DoubleCoinCost")) {
			TimeRunner.PlayerPrefs.SetFloat("DoubleCoinCost", 3000);
		}
		m_doubleCoinCost = TimeRunner.PlayerPrefs.GetFloat("DoubleCoinCost");

		//========================================================== Era Variables

		if (!TimeRunner.PlayerPrefs.HasKey("ERA")) {
			TimeRunner.PlayerPrefs.SetInt("ERA", 2);
		}
		// On first launch the era defaults to 2. The stored int is cast straight to the enum, so
		// any stored number is accepted without a range check.
		m_Era = (SectionManager.E_Era)TimeRunner.PlayerPrefs.GetInt("ERA");

		if (!TimeRunner.PlayerPrefs.HasKey("RomanUnlock")) {
			TimeRunner.PlayerPrefs.SetBool("RomanUnlock", false);
		}
		m_RomanUnlock = TimeRunner.PlayerPrefs.GetBool("RomanUnlock");

		if (!TimeRunner.PlayerPrefs.HasKey("FuturisticUnlock")) {
			TimeRunner.PlayerPrefs.SetBool("FuturisticUnlock", false);
		}
		m_FuturisticUnlock = TimeRunner.PlayerPrefs.GetBool("FuturisticUnlock");

		if (!TimeRunner.PlayerPrefs.HasKey("NewYorkUnlock")) {
			TimeRunner.PlayerPrefs.SetBool("NewYorkUnlock", false);
		}
		m_NewYorkUnlock = TimeRunner.PlayerPrefs.GetBool("NewYorkUnlock");

		if (!TimeRunner.PlayerPrefs.HasKey("SwartalUnlock")) {
			TimeRunner.PlayerPrefs.SetBool("SwartalUnlock", false);
		}
		m_SwartalUnlock = TimeRunner.PlayerPrefs.GetBool("SwartalUnlock");

        // After the stored Roman unlock is read, it is overwritten with false in memory. A
        // following saveData then stores false.
        setUnlockRomanEra(false);

        // Era status must load after the era fields, so the Era_ keys exist before any getter
        // reads them.
        loadEraStatus();
		
		//========================================================== Character Variables
		
		if (!TimeRunner.PlayerPrefs.HasKey("CharacterInt")) {
			TimeRunner.PlayerPrefs.SetInt("CharacterInt", 0);
		}
		m_characterInt = TimeRunner.PlayerPrefs.GetInt("CharacterInt");

		if (!TimeRunner.PlayerPrefs.HasKey("SelectedCharacter")) {
			TimeRunner.PlayerPrefs.SetInt("SelectedCharacter", 0);
		}
		m_selectedCharacter = TimeRunner.PlayerPrefs.GetInt("SelectedCharacter");

		//========================================================== Cutscene Variables

		if (!TimeRunner.PlayerPrefs.HasKey("PlayComicCutscene")) {
			TimeRunner.PlayerPrefs.SetInt("PlayComicCutscene", 0);
		}
		m_cutScenePlayed = TimeRunner.PlayerPrefs.GetInt("PlayComicCutscene");
		
		//========================================================== Sounds Variablees

		if (!TimeRunner.PlayerPrefs.HasKey("BgSound")) {
			TimeRunner.PlayerPrefs.SetBool("BgSound", true);
		}
		m_isBgOn = TimeRunner.PlayerPrefs.GetBool("BgSound");

		if (!TimeRunner.PlayerPrefs.HasKey("SfxSound")) {
			TimeRunner.PlayerPrefs.SetBool("SfxSound", true);
		}
		m_isSfxOn = TimeRunner.PlayerPrefs.GetBool("SfxSound");

		//===========================================================App Credits value
		if (!TimeRunner.PlayerPrefs.HasKey("isAppCreditCollected")) {
			TimeRunner.PlayerPrefs.SetBool("isAppCreditCollected", false);
		}
		m_isAppCreditCollected = TimeRunner.PlayerPrefs.GetBool("isAppCreditCollected");

		//========================================================== Facebook Variables
		
		if (!TimeRunner.PlayerPrefs.HasKey("RewardsOnShare")) {
			TimeRunner.PlayerPrefs.SetBool("RewardsOnShare", false);
		}
		m_isReceivedRewardOnShare = TimeRunner.PlayerPrefs.GetBool("RewardsOnShare");

		//========================================================== Google Play Login Reward
		if (!TimeRunner.PlayerPrefs.HasKey("RewardsOnLogin")) {
			TimeRunner.PlayerPrefs.SetBool("RewardsOnLogin", false);
		}
		m_isReceivedRewardOnLogin = TimeRunner.PlayerPrefs.GetBool("RewardsOnLogin");

		//========================================================== Multiplayer Win Count
		if (!TimeRunner.PlayerPrefs.HasKey("MultiplayerWinCount")) {
			TimeRunner.PlayerPrefs.SetInt("MultiplayerWinCount", 0);
		}
		mMultiplayerWinCount = TimeRunner.PlayerPrefs.GetInt("MultiplayerWinCount");

        if (!TimeRunner.PlayerPrefs.HasKey("LastUpdateVersion"))
        {
            // The last update version starts as the text "001" and is compared as a string by
            // whoever reads it.
            TimeRunner.PlayerPrefs.SetString("LastUpdateVersion", "001");
        }
        m_lastUpdateVersion = TimeRunner.PlayerPrefs.GetString("LastUpdateVersion");

        //FirstLaunch
        if (!TimeRunner.PlayerPrefs.HasKey("FirstLaunch"))
        {
            TimeRunner.PlayerPrefs.SetBool("FirstLaunch", true);
        }
        m_isFirstLaunch = TimeRunner.PlayerPrefs.GetBool("FirstLaunch");

        if(!TimeRunner.PlayerPrefs.HasKey("CurrentVersion")) {
            // The current version is seeded only when missing. An install that already has the key
            // keeps its stored text until setCurrentVersion and saveData run.
            TimeRunner.PlayerPrefs.SetString("CurrentVersion", "1.3");
        }
        m_currVersion = TimeRunner.PlayerPrefs.GetString("CurrentVersion");

        //FirstTimeTutorial
        if (!TimeRunner.PlayerPrefs.HasKey("FirstTimeTutorial"))
        {
            TimeRunner.PlayerPrefs.SetBool("FirstTimeTutorial", true);
        }
        m_isFirstTimeTutorial = TimeRunner.PlayerPrefs.GetBool("FirstTimeTutorial");

        //Google Play Login
        if (!TimeRunner.PlayerPrefs.HasKey("IsGLoggedIn"))
        {
            TimeRunner.PlayerPrefs.SetBool("IsGLoggedIn", false);
        }
        m_isGLoggedIn = TimeRunner.PlayerPrefs.GetBool("IsGLoggedIn");

        //GamePlayCount
        if (!TimeRunner.PlayerPrefs.HasKey("GamePlayeCount"))
        {
            TimeRunner.PlayerPrefs.SetInt("GamePlayeCount", 0);
        }
        m_gamePlayeCounter = TimeRunner.PlayerPrefs.GetInt("GamePlayeCount");

        //MainmenuOverLay
        if (!TimeRunner.PlayerPrefs.HasKey("MenuOverlay"))
        {
            // The menu overlay starts enabled, while the awarded flag below starts false.
            TimeRunner.PlayerPrefs.SetBool("MenuOverlay", true);
        }
        m_isMainMenuOverLay = TimeRunner.PlayerPrefs.GetBool("MenuOverlay");

        //Award
        if (!TimeRunner.PlayerPrefs.HasKey("Awarded"))
        {
            TimeRunner.PlayerPrefs.SetBool("Awarded", false);
        }
        m_isAwarded = TimeRunner.PlayerPrefs.GetBool("Awarded");
    }
	
    /// <summary>
    /// Saves the data.
    /// </summary>
    public void saveData() {
		
		//========================================================== Player Variables FE

		TimeRunner.PlayerPrefs.SetInt("MicroChip", m_FEmicrochip);
		TimeRunner.PlayerPrefs.SetInt("RobotEye", m_FErobotEye);
		TimeRunner.PlayerPrefs.SetInt("RobotHand", m_FErobotHand);
		TimeRunner.PlayerPrefs.SetInt("RobotHead", m_FErobotHead);
		TimeRunner.PlayerPrefs.SetInt("Wheel", m_FEwheel);

		//========================================================== Player Variables JE

		TimeRunner.PlayerPrefs.SetInt("Bone", m_JEbone);
		TimeRunner.PlayerPrefs.SetInt("Claws", m_JEclaws);
		TimeRunner.PlayerPrefs.SetInt("Egg", m_JEegg);
		TimeRunner.PlayerPrefs.SetInt("FootPrints", m_JEfootPrints);
		TimeRunner.PlayerPrefs.SetInt("Tooth", m_JEtooth);

		//========================================================== Player Variables NE

		TimeRunner.PlayerPrefs.SetInt("PoliceBadge", m_NEpoliceBadge);
		TimeRunner.PlayerPrefs.SetInt("PoliceBat", m_NEpoliceBat);
		TimeRunner.PlayerPrefs.SetInt("PoliceCap", m_NEpoliceCap);
		TimeRunner.PlayerPrefs.SetInt("PoliceHandCuffs", m_NEpoliceHandCuffs);
		TimeRunner.PlayerPrefs.SetInt("PoliceStar", m_NEpoliceStar);
		
		//========================================================== Player Variables RE

		TimeRunner.PlayerPrefs.SetInt("BodyArmor", m_REbodyArmor);
		TimeRunner.PlayerPrefs.SetInt("RomanHelmet", m_REromanHelmet);
		TimeRunner.PlayerPrefs.SetInt("RomanShield", m_REromanShield);
		TimeRunner.PlayerPrefs.SetInt("Sandal", m_REsandal);
		TimeRunner.PlayerPrefs.SetInt("Sword", m_REsword);

		//========================================================== Player Variables SE

		TimeRunner.PlayerPrefs.SetInt("DwarfAxe", m_SEdwarfAxe);
		TimeRunner.PlayerPrefs.SetInt("DwarfCrossBow", m_SEdwarfCrossBow);
		TimeRunner.PlayerPrefs.SetInt("DwarfHammar", m_SEdwarfHammar);
		TimeRunner.PlayerPrefs.SetInt("DwarfHelmet", m_SEdwarfHelmet);
		TimeRunner.PlayerPrefs.SetInt("DwarfShield", m_SEdwarfShield);

		//========================================================== Premium Variables

		TimeRunner.PlayerPrefs.SetInt("Diamonds", m_diamonds);

		//========================================================== HUD Variables

		TimeRunner.PlayerPrefs.SetInt("Score", m_score);
		// The multiplier is stored, while the score multiplier set by setScoreMultiplier is only
		// loaded, not written here.
		TimeRunner.PlayerPrefs.SetInt("Multiplier", m_multiplier);

		//========================================================== Player Variables
	
		TimeRunner.PlayerPrefs.SetInt("TotalCoin", m_totalCoins);
		TimeRunner.PlayerPrefs.SetInt("HighScore", m_highScore);
		TimeRunner.PlayerPrefs.SetInt("Language", m_language);
		TimeRunner.PlayerPrefs.SetInt("AssetBundle", m_assetBundleStatus);
		TimeRunner.PlayerPrefs.SetInt("Tutorial", m_tutorial);

		//========================================================== Upgrade Variables

		TimeRunner.PlayerPrefs.SetFloat("MagnetBar", m_MagnetUpgrade);
		TimeRunner.PlayerPrefs.SetFloat("DoubleCoinBar", m_DoubleCoinUpgrade);
		TimeRunner.PlayerPrefs.SetFloat("InvisibleCloakBar", m_InvisibleCloakUpgrade);
		TimeRunner.PlayerPrefs.SetFloat("CrystalShieldBar", m_CrystalShieldUpgrade);
		TimeRunner.PlayerPrefs.SetFloat("HealthPackBar", m_HealthPackUpgrade);
		TimeRunner.PlayerPrefs.SetFloat("BulletSpeedingBar", m_BulletUpgrade);

		//========================================================== Duration Variables
		
		TimeRunner.PlayerPrefs.SetFloat("SpeedingBullet", m_speedDuration);
		TimeRunner.PlayerPrefs.SetFloat("HealthPack", m_healthDuration);
		TimeRunner.PlayerPrefs.SetFloat("Magnet", m_magnetDuration);
		TimeRunner.PlayerPrefs.SetFloat("DoubleCoin", m_doubleCoinDuration);
		TimeRunner.PlayerPrefs.SetFloat("Invincible", m_invincibleDuration);
		TimeRunner.PlayerPrefs.SetFloat("CrystalShield", m_crystalDuration);

		//========================================================== Cost Variables

		TimeRunner.PlayerPrefs.SetFloat("SpeedingCost", m_speedCost);
		TimeRunner.PlayerPrefs.SetFloat("HealthPackCost", m_healthCost);
		TimeRunner.PlayerPrefs.SetFloat("MagnetCost", m_magnetCost);
		TimeRunner.PlayerPrefs.SetFloat("DoubleCoinCost", m_doubleCoinCost);
		TimeRunner.PlayerPrefs.SetFloat("InvincibleCost", m_invincibleCost);
		TimeRunner.PlayerPrefs.SetFloat("CrystalCost", m_crystalCost);

		//========================================================== Era Variables

		TimeRunner.PlayerPrefs.SetBool("RomanUnlock", m_RomanUnlock);
		TimeRunner.PlayerPrefs.SetBool("FuturisticUnlock", m_FuturisticUnlock);
		TimeRunner.PlayerPrefs.SetBool("NewYorkUnlock", m_NewYorkUnlock);
		TimeRunner.PlayerPrefs.SetBool("SwartalUnlock", m_SwartalUnlock);
		// The era is stored as its int value to match the cast used when loading.
		TimeRunner.PlayerPrefs.SetInt("ERA", (int)m_Era);

		//========================================================== Character Variables
		
		TimeRunner.PlayerPrefs.SetInt("CharacterInt", m_characterInt);
		TimeRunner.PlayerPrefs.SetInt("SelectedCharacter", m_selectedCharacter);

		//========================================================== Cutscene Variables

		TimeRunner.PlayerPrefs.SetInt("PlayComicCutscene", m_cutScenePlayed);
		
		//=========================================================== App Credit values
		TimeRunner.PlayerPrefs.SetBool("isAppCreditCollected", m_isAppCreditCollected);

		//========================================================== Sounds Variablees

		TimeRunner.PlayerPrefs.SetBool("BgSound", m_isBgOn);
		TimeRunner.PlayerPrefs.SetBool("SfxSound", m_isSfxOn);

		//========================================================== Facebook Share Reward
		TimeRunner.PlayerPrefs.SetBool("RewardsOnShare", m_isReceivedRewardOnShare);

		//========================================================== Google Play Login Reward
		TimeRunner.PlayerPrefs.SetBool("RewardsOnLogin", m_isReceivedRewardOnLogin);

		//========================================================== Multiplayer Win Count
		TimeRunner.PlayerPrefs.SetInt("MultiplayerWinCount", mMultiplayerWinCount);

        //Last Update Version
		TimeRunner.PlayerPrefs.SetString("LastUpdateVersion", m_lastUpdateVersion);

        //FirstLaunch
        TimeRunner.PlayerPrefs.SetBool("FirstLaunch", m_isFirstLaunch);

        //Current Version
        TimeRunner.PlayerPrefs.SetString("CurrentVersion", m_currVersion);

        //First Time Tutorial
        TimeRunner.PlayerPrefs.SetBool("FirstTimeTutorial", m_isFirstTimeTutorial);

        //Google Play Login
        TimeRunner.PlayerPrefs.SetBool("IsGLoggedIn", m_isGLoggedIn);

        //GamePlayCount
        TimeRunner.PlayerPrefs.SetInt("GamePlayeCount", m_gamePlayeCounter);

        //MainmenuOverLay
        TimeRunner.PlayerPrefs.SetBool("MenuOverlay", m_isMainMenuOverLay);

        //Award
        TimeRunner.PlayerPrefs.SetBool("Awarded", m_isAwarded);

        //Save EraStatus
        setEraStatus();

        // The flush comes after the era status loop so that every key set above, including Era_0
        // to Era_4, is committed together.
        TimeRunner.PlayerPrefs.Flush();
	}
	
	//===================================================================================== Character Functions

    /// <summary>
    /// Whether Character has been purchased or not.
    /// </summary>
	public bool isCharPurchased(int id) {
		// All four purchase keys are read on every call, and any missing key is written as 0
		// first. So the cached array is refreshed whichever id is asked for.
		for (int a = 0; a < 4; a++) {
			if (!TimeRunner.PlayerPrefs.HasKey("CharacterPurchased"+a)) {
				TimeRunner.PlayerPrefs.SetInt("CharacterPurchased"+a, 0);
			}
			m_charStatus[a] = TimeRunner.PlayerPrefs.GetInt("CharacterPurchased"+a);
		}
		// The id must be 0 to 3, or this throws. Only a stored value of exactly 1 counts as
		// purchased.
		return m_charStatus[id] == 1;
	}
	
    /// <summary>
    /// Sets the character purchased.
    /// </summary>
	public void setCharacterPurchased(int id) {
		// The id must be 0 to 3. All four keys are rewritten from the cache, which isCharPurchased
		// refreshes. Nothing is flushed here, so the change reaches disk on the next saveData or
		// flush.
		m_charStatus[id] = 1;
		for (int a = 0; a < 4; a++) {
			TimeRunner.PlayerPrefs.SetInt("CharacterPurchased"+a, m_charStatus[a]);
		}
	}
	
	//===================================================================================== Score Functions
    /// <summary>
    /// Sets the score multiplier.
    /// </summary>
	public void setScoreMultiplier(int scoreMult_) {
		m_scoreMultiplier = scoreMult_;
	}
	public int getScoreMultiplayer() {
		return m_scoreMultiplier;
	}
    /// <summary>
    /// Sets the tutorial.
    /// </summary>
	public void setTutorial(int tutorial_) {
		m_tutorial = tutorial_;
	}
	public int getTutorial() {
		return m_tutorial;
	}
    /// <summary>
    /// Gets the crystal.
    /// </summary>
    /// 
    public int getCrystal(){
        return m_Crystals;
    }
    /// <summary>
    /// Sets the crystal.
    /// </summary>
    /// <param name="Crystal">Crystal.</param>
    public void setCrystal(int Crystal){
        m_Crystals = Crystal;
    }
    /// <summary>
    /// Gets the count for revival.
    /// </summary>
    public int getCountForRevival()
    {
        return m_CountForRevival;
    }
    /// <summary>
    /// Sets the count for revival.
    /// </summary>
    /// <param name="CountForRevival">Count for revival.</param>
    public void setCountForRevival(int CountForRevival)
    {
        m_CountForRevival = CountForRevival;
    }
    /// <summary>
    /// Gets the diamond.
    /// </summary>
    public int getDiamond(){
        return m_diamonds;
    }
    /// <summary>
    /// Sets the diamond.
    /// </summary>
    /// <param name="Diamond">Diamond.</param>
    public void setDiamond(int Diamond){
        m_diamonds = Diamond;
    }
    //------------------------------------------------- standardCollectables

    /// <summary>
    /// Gets the Microchip.
    /// </summary>
    public int getMicrochip() {
		return m_FEmicrochip;
	}
    /// <summary>
    /// Sets the MircoChip.
    /// </summary>
    /// <param name="MircoChip">Micro chip.</param>
    public void setMircoChip(int MircoChip) {
        m_FEmicrochip = MircoChip;
    }
    /// <summary>
    /// Gets the RobotEye.
    /// </summary>
    public int getRobotEye() {
		return m_FErobotEye;
	}
    /// <summary>
    /// Sets the RobotEye.
    /// </summary>
    /// <param name="RobotEye">Robot eye.</param>
    public void setRobotEye(int RobotEye) {
        m_FErobotEye = RobotEye;
    }
    /// <summary>
    /// Gets the RobotHand.
    /// </summary>
    public int getRobotHand() {
		return m_FErobotHand;
	}
    /// <summary>
    /// Sets the RobotHand.
    /// </summary>
    /// <param name="RobotHand">Robot hand.</param>
    public void setRobotHand(int RobotHand) {
        m_FErobotHand = RobotHand;
    }
    /// <summary>
    /// Gets the RobotHead.
    /// </summary>
    public int getRobotHead() {
		return m_FErobotHead;
	}
    /// <summary>
    /// Sets the RobotHead.
    /// </summary>
    /// <param name="RobotHead">Robot head.</param>
    public void setRobotHead(int RobotHead) {
        m_FErobotHead = RobotHead;
    }
    /// <summary>
    /// Gets the Wheel.
    /// </summary>
    public int getWheel() {
		return m_FEwheel;
	}
    /// <summary>
    /// Sets the Wheel.
    /// </summary>
    /// <param name="Wheel">Wheel.</param>
    public void setWheel(int Wheel) {
        m_FEwheel = Wheel;
    }
    //JE
    /// <summary>
    /// Gets the Bone.
    /// </summary>
    public int getBone() {
		return m_JEbone;
	}
    /// <summary>
    /// Sets the Bone.
    /// </summary>
    /// <param name="Bone">Bone.</param>
    public void setBone(int Bone) {
        m_JEbone = Bone;
    }
    /// <summary>
    /// Gets the Claws.
    /// </summary>
    public int getClaws() {
		return m_JEclaws;
	}
    /// <summary>
    /// Sets the Claws.
    /// </summary>
    /// <param name="Claws">Claws.</param>
    public void setClaws(int Claws) {
        m_JEclaws = Claws;
    }
    /// <summary>
    /// Gets the Egg.
    /// </summary>
    public int getEgg() {
		return m_JEegg;
	}
    /// <summary>
    /// Sets the Egg.
    /// </summary>
    /// <param name="Egg">Egg.</param>
    public void setEgg(int Egg) {
        m_JEegg = Egg;
    }
    /// <summary>
    /// Gets the FootPrints.
    /// </summary>
    public int getFootPrints() {
		return m_JEfootPrints;
	}
    /// <summary>
    /// Sets the FootPrints.
    /// </summary>
    /// <param name="FootPrints">Foot prints.</param>
    public void setFootPrints(int FootPrints) {
        m_JEfootPrints = FootPrints;
    }
    /// <summary>
    /// Gets the Tooth.
    /// </summary>
    public int getTooth() {
		return m_JEtooth;
	}
    /// <summary>
    /// Sets the Tooth.
    /// </summary>
    /// <param name="Tooth">Tooth.</param>
    public void setTooth(int Tooth) {
        m_JEtooth = Tooth;
    }
    //NE
    /// <summary>
    /// Gets the PoliceBadge.
    /// </summary>
    public int getPoliceBadge() {
		return m_NEpoliceBadge;
	}
    /// <summary>
    /// Sets the PoliceBadge.
    /// </summary>
    /// <param name="PoliceBadge">NEpolicebadge.</param>
    public void setPoliceBadge(int PoliceBadge) {
        m_NEpoliceBadge = PoliceBadge;
    }
    /// <summary>
    /// Gets the PoliceBat.
    /// </summary>
    public int getPoliceBat() {
		return m_NEpoliceBat;
	}
    /// <summary>
    /// Sets the PoliceBat.
    /// </summary>
    /// <param name="PoliceBat">NEpolicebat.</param>
    public void setPoliceBat(int PoliceBat) {
        m_NEpoliceBat = PoliceBat;
    }
    /// <summary>
    /// Gets the PoliceCap.
    /// </summary>
    public int getPoliceCap() {
		return m_NEpoliceCap;
	}
    /// <summary>
    /// Sets the PoliceCap.
    /// </summary>
    /// <param name="PoliceCap">NEpolicecap.</param>
    public void setPoliceCap(int PoliceCap) {
        m_NEpoliceCap = PoliceCap;
    }
    /// <summary>
    /// Gets the PoliceHandCuffs.
    /// </summary>
    public int getPoliceHandCuffs() {
		return m_NEpoliceHandCuffs;
	}
    /// <summary>
    /// Sets the PoliceHandCuffs.
    /// </summary>
    /// <param name="PoliceHandCuffs">NEpolicehandcuffs.</param>
    public void setPoliceHandCuffs(int PoliceHandCuffs) {
        m_NEpoliceHandCuffs = PoliceHandCuffs;
    }
    /// <summary>
    /// Gets the PoliceStar.
    /// </summary>
    public int getPoliceStar() {
		return m_NEpoliceStar;
	}
    /// <summary>
    /// Sets the PoliceStar.
    /// </summary>
    /// <param name="PoliceStar">NEpolicestar.</param>
    public void setPoliceStar(int PoliceStar) {
        m_NEpoliceStar = PoliceStar;
    }
    //RE
    /// <summary>
    /// Gets the BodyArmor.
    /// </summary>
    public int getBodyArmor() {
		return m_REbodyArmor;
	}
    /// <summary>
    /// Sets the BodyArmor.
    /// </summary>
    /// <param name="BodyArmor">REBodyArmor.</param>
    public void setBodyArmor(int BodyArmor) {
        m_REbodyArmor = BodyArmor;
    }
    /// <summary>
    /// Gets the RomanHelmet.
    /// </summary>
    public int getRomanHelmet() {
		return m_REromanHelmet;
	}
    /// <summary>
    /// Sets the RomanHelmet.
    /// </summary>
    /// <param name="RomanHelmet">REromanHelmet.</param>
    public void setRomanHelmet(int RomanHelmet) {
        m_REromanHelmet = RomanHelmet;
    }
    /// <summary>
    /// Gets the RomanShield.
    /// </summary>
    public int getRomanShield() {
		return m_REromanShield;
	}
    /// <summary>
    /// Sets the RomanShield.
    /// </summary>
    /// <param name="RomanShield">REromanShield.</param>
    public void setRomanShield(int RomanShield) {
        m_REromanShield = RomanShield;
    }
    /// <summary>
    /// Gets the Sandal.
    /// </summary>
    public int getSandal() {
		return m_REsandal;
	}
    /// <summary>
    /// Sets the Sandal.
    /// </summary>
    /// <param name="Sandal">REsandal.</param>
    public void setSandal(int Sandal) {
        m_REsandal = Sandal;
    }
    /// <summary>
    /// Gets the Sword.
    /// </summary>
    public int getSword() {
		return m_REsword;
	}
    /// <summary>
    /// Sets the Sword.
    /// </summary>
    /// <param name="Sword">REsword.</param>
    public void setSword(int Sword) {
        m_REsword = Sword;
    }

    //SE
    /// <summary>
    /// Gets the DwarfAxe.
    /// </summary>
    public int getDwarfAxe() {
		return m_SEdwarfAxe;
	}
    /// <summary>
    /// Sets the DwarfAxe.
    /// </summary>
    /// <param name="DwarfAxe">SEdwarfaxe.</param>
    public void setDwarfAxe(int DwarfAxe) {
        m_SEdwarfAxe = DwarfAxe;
    }
    /// <summary>
    /// Gets the DwarfCrossBow.
    /// </summary>
    public int getDwarfCrossBow() {
		return m_SEdwarfCrossBow;
	}
    /// <summary>
    /// Sets the DwarfCrossBow.
    /// </summary>
    /// <param name="DwarfCrossBow">SEdwarfcrossbow.</param>
    public void setDwarfCrossBow(int DwarfCrossBow) {
        m_SEdwarfCrossBow = DwarfCrossBow;
    }
    /// <summary>
    /// Gets the DwarfHammar.
    /// </summary>
    public int getDwarfHammar() {
		return m_SEdwarfHammar;
	}
    /// <summary>
    /// Sets the DwarfHammar.
    /// </summary>
    /// <param name="DwarfHammar">SEdwarfhammar.</param>
    public void setDwarfHammar(int DwarfHammar) {
        m_SEdwarfHammar = DwarfHammar;
    }
    /// <summary>
    /// Gets the DwarfHelmet.
    /// </summary>
    public int getDwarfHelmet() {
		return m_SEdwarfHelmet;
	}
    /// <summary>
    /// Sets the DwarfHelmet.
    /// </summary>
    /// <param name="DwarfHelmet">SEdwarfhelmet.</param>
    public void setDwarfHelmet(int DwarfHelmet) {
        m_SEdwarfHelmet = DwarfHelmet;
    }
    /// <summary>
    /// Gets the DwarfShield.
    /// </summary>
    public int getDwarfShield() {
		return m_SEdwarfShield;
	}
    /// <summary>
    /// Sets the DwarfShield.
    /// </summary>
    /// <param name="DwarfShield">SEdwarfshield.</param>
    public void setDwarfShield(int DwarfShield) {
        m_SEdwarfShield = DwarfShield;
    }

    /// <summary>
    /// Get Collectable Count for Era
    /// </summary>
	public int[] getCollectablesCountForEra(SectionManager.E_Era _Era) {
		// An era with no case gets back five zeros. Slot order differs per era and is the order
		// decreaseCollectableCountsOnClaim expects.
		int[] returnArray = new int[5];
		switch (_Era) {
			case SectionManager.E_Era.E_JURASSIC_ERA :
				returnArray[0] = getEgg ();
				returnArray[1] = getBone ();
				returnArray[2] = getTooth ();
				returnArray[3] = getFootPrints ();
				returnArray[4] = getClaws ();
				break;
			case SectionManager.E_Era.E_ROMAN_ERA :
				returnArray[0] = getRomanHelmet ();
				returnArray[1] = getRomanShield ();
				returnArray[2] = getBodyArmor ();
				returnArray[3] = getSword ();
				returnArray[4] = getSandal ();
				break;
			case SectionManager.E_Era.E_FUTURISTIC_ERA :
				returnArray[0] = getMicrochip ();
				returnArray[1] = getRobotHead ();
				returnArray[2] = getRobotEye ();
				returnArray[3] = getWheel ();
				returnArray[4] = getRobotHand ();
				break;
			case SectionManager.E_Era.E_NEWYORKCITY_ERA:
				returnArray[0] = getPoliceCap ();
				returnArray[1] = getPoliceBadge ();
				returnArray[2] = getPoliceBat ();
				returnArray[3] = getPoliceStar ();
				returnArray[4] = getPoliceHandCuffs ();
				break;
			case SectionManager.E_Era.E_SVARTALFNEIM_ERA:
				returnArray[0] = getDwarfShield ();
				returnArray[1] = getDwarfHelmet ();
				returnArray[2] = getDwarfCrossBow ();
				returnArray[3] = getDwarfHammar ();
				returnArray[4] = getDwarfAxe ();
				break;
		}
		return returnArray;
	}
    /// <summary>
    /// Decrease Collectable counts.
    /// </summary>
	public bool decreaseCollectableCountsOnClaim(SectionManager.E_Era _Era, int[] _DecreaseCnt) {
        // The counts array must hold at least five entries, or the indexing throws before any
        // count changes. Its order per era matches getCollectablesCountForEra, so a claim built
        // from that array takes back the same items.
        int remaining = 0;
		switch (_Era) {
			case SectionManager.E_Era.E_JURASSIC_ERA :
				remaining = getEgg()-_DecreaseCnt[0];                 
				// Each count is clamped at zero. Asking for more than is held leaves 0 rather than
				// a negative number.
				setEgg (remaining < 0 ? 0 : remaining);
                remaining = getBone () - _DecreaseCnt[1];
                setBone (remaining < 0 ? 0 : remaining);
                remaining =  getTooth () - _DecreaseCnt[2];
                setTooth (remaining < 0 ? 0 : remaining);
                remaining = getFootPrints () - _DecreaseCnt[3];
                setFootPrints (remaining < 0 ? 0 : remaining);
                remaining = getClaws () - _DecreaseCnt[4];
                setClaws (remaining < 0 ? 0 : remaining);
				break;
			case SectionManager.E_Era.E_ROMAN_ERA :
                remaining = getRomanHelmet () - _DecreaseCnt[0];
                setRomanHelmet (remaining < 0 ? 0 : remaining);
                remaining = getRomanShield () - _DecreaseCnt[1];
                setRomanShield (remaining < 0 ? 0 : remaining);
                remaining =getBodyArmor () - _DecreaseCnt[2];
                setBodyArmor (remaining < 0 ? 0 : remaining);
                remaining = getSword () - _DecreaseCnt[3];
                setSword (remaining < 0 ? 0 : remaining);
                remaining = getSandal () - _DecreaseCnt[4];
                setSandal (remaining < 0 ? 0 : remaining);
				break;
			case SectionManager.E_Era.E_FUTURISTIC_ERA :
                remaining = getMicrochip() - _DecreaseCnt[0];
                setMircoChip(remaining < 0 ? 0 : remaining);
                remaining = getRobotHead() - _DecreaseCnt[1];
                setRobotHead(remaining < 0 ? 0 : remaining);
                remaining = getRobotEye() - _DecreaseCnt[2];
                setRobotEye(remaining < 0 ? 0 : remaining);
                remaining = getWheel() - _DecreaseCnt[3];
                setWheel(remaining < 0 ? 0 : remaining);
                remaining = getRobotHand() - _DecreaseCnt[4];
                setRobotHand(remaining < 0 ? 0 : remaining);
				break;
			case SectionManager.E_Era.E_NEWYORKCITY_ERA:
                remaining = getPoliceCap() - _DecreaseCnt[0];
                setPoliceCap(remaining < 0 ?  0 : remaining);
                remaining = getPoliceBadge() - _DecreaseCnt[1];
                setPoliceBadge(remaining < 0 ? 0 : remaining);
                remaining = getPoliceBat() - _DecreaseCnt[2];
                setPoliceBat(remaining < 0 ? 0 : remaining);
                remaining = getPoliceStar() - _DecreaseCnt[3];
                setPoliceStar(remaining < 0 ? 0 : remaining);
                remaining = getPoliceHandCuffs() - _DecreaseCnt[4];
                setPoliceHandCuffs(remaining < 0 ? 0 : remaining);
				break;
			case SectionManager.E_Era.E_SVARTALFNEIM_ERA:
                remaining = getDwarfShield() - _DecreaseCnt[0];
                setDwarfShield(remaining < 0 ? 0 : remaining);
                remaining = getDwarfHelmet() - _DecreaseCnt[1];
                setDwarfHelmet(remaining < 0 ? 0 : remaining);
                remaining = getDwarfCrossBow() - _DecreaseCnt[2];
                setDwarfCrossBow(remaining < 0 ? 0 : remaining);
                remaining = getDwarfHammar() - _DecreaseCnt[3];
                setDwarfHammar(remaining < 0 ? 0 : remaining);
                remaining = getDwarfAxe() - _DecreaseCnt[4];
                setDwarfAxe(remaining < 0 ? 0 : remaining);
				break;
		}
		// The result is true on every path, including an era with no case, which changes nothing.
		return true;
	}

    //---------------------------------------

    /// <summary>
    /// Sets the score.
    /// </summary>
    public void setScore(int coin_, int distance_) {
		// The score is coin plus distance plus 100 points for every full 250 of distance, all
		// times the score multiplier. Integer division drops the remainder. For example, coin 50,
		// distance 600 and multiplier 10 give 600 / 250 = 2, so (50 + 600 + 200) * 10 = 8500. Set
		// the multiplier before calling this, because it is read at the time of the call.
		m_score = (coin_ + distance_ + (distance_ / 250 * 100)) * m_scoreMultiplier;
	}
    /// <summary>
    /// Gets the score.
    /// </summary>
    public int getScore() {
		return m_score;
	}

    /// <summary>
    /// Sets the multiplier.
    /// </summary>
    public void setMultiplier(int multiplier_) {
		m_multiplier = multiplier_;
	}
    /// <summary>
    /// Gets the multiplier.
    /// </summary>
    public int getMultiplier() {
		return m_multiplier;
	}

    /// <summary>
    /// Sets the coins.
    /// </summary>
    public void setCoins(int coins_) {
		m_coins = coins_;
	}
    /// <summary>
    /// Gets the coins.
    /// </summary>
    public int getCoins() {
		return m_coins;
	}
    /// <summary>
    /// Gets the total coins.
    /// </summary>
    public int getTotalCoins() {
		return m_totalCoins;
	}
    /// <summary>
    /// Sets the total coin.
    /// </summary>
    public void setTotalCoins(int coin) {
		// This adds to the running total rather than replacing it, so callers pass only the coins
		// earned. For example, a total of 500 plus setTotalCoins(120) gives 620. A negative
		// argument lowers the total.
		m_totalCoins += coin;
	}

    /// <summary>
    /// Sets the high score.
    /// </summary>
    public void setHighScore(int highScore_) {
		m_highScore = highScore_;
	}
    /// <summary>
    /// Gets the high score.
    /// </summary>
    public int getHighScore() {
		return m_highScore;
	}

    /// <summary>
    /// Sets the Language
    /// </summary>
    public void setLanguage(int language_) {
		m_language = language_;
	} 
    /// <summary>
    /// Gets the Language
    /// </summary>
    public int getLanguage(){
		return m_language;
	}

    /// <summary>
    /// Gets the main state.
    /// </summary>
    public MainState getMainState() {
        return m_mainState;
    }
    /// <summary>
    /// Gets the sub menu state.
    /// </summary>
    public SubMenuState getSubMenuState() {
        return m_subMenuState;
    }
    /// <summary>
    /// Sets the main state.
    /// </summary>
    public void setMainState(MainState m_State) {
        m_mainState = m_State;
    }
    /// <summary>
    /// Sets the sub menu state.
    /// </summary>
    public void setSubMenuState(SubMenuState m_subState) {
        m_subMenuState = m_subState;
    }

    /// <summary>
    /// Sets the asset bundle status.
    /// </summary>
    public void setAssetBundleStatus(int status_) {
        m_assetBundleStatus = status_;
    }
    /// <summary>
    /// Gets the asset bundle status.
    /// </summary>
    public int getAssetBundleStatus() {
        return m_assetBundleStatus;
    }


    /// <summary>
    /// Sets the invisible cloak
    /// </summary>
    public void setInvisibleCloak(float upgrade_){
		m_InvisibleCloakUpgrade = upgrade_;
	}
    /// <summary>
    /// Sets the health pack.
    /// </summary>
    public void setHealthPack(float upgrade_){
		m_HealthPackUpgrade = upgrade_;
	}
    /// <summary>
    /// Sets the magnet.
    /// </summary>
    public void setMagnet(float upgrade_){
		m_MagnetUpgrade = upgrade_;
	}
    /// <summary>
    /// Sets the bullet speeding.
    /// </summary>
    public void setBulletSpeeding(float upgrade_) {
		m_BulletUpgrade = upgrade_;
	}
    /// <summary>
    /// Sets the crystal sheild.
    /// </summary>
    public void setCrystalSheild(float upgrade_) {
        m_CrystalShieldUpgrade = upgrade_;
    }
    /// <summary>
    /// Sets the double coin.
    /// </summary>
    public void setDoubleCoin(float upgrade_){
		m_DoubleCoinUpgrade = upgrade_;
	}
    /// <summary>
    /// Gets the invisible cloak.
    /// </summary>
    public float getInvisibleCloak(){
		return m_InvisibleCloakUpgrade;
	}
    /// <summary>
    /// Gets the health pack.
    /// </summary>
    public float getHealthPack(){
		return m_HealthPackUpgrade;
	}
    /// <summary>
    /// Gets the double coin.
    /// </summary>
    public float getDoubleCoin(){
		return m_DoubleCoinUpgrade;
	}
    /// <summary>
    /// Gets the crystal shield.
    /// </summary>
    public float getCrystalShield() {
        return m_CrystalShieldUpgrade;
    }
    /// <summary>
    /// Gets the magnet.
    /// </summary>
    public float getMagnet(){
		return m_MagnetUpgrade;
	}
    /// <summary>
    /// Gets the bullet speed.
    /// </summary>
    public float getBulletSpeed() {
		return m_BulletUpgrade;
	}
    /// <summary>
    /// Sets the invincibledur.
    /// </summary>
    public void setInvincibledur(float value_) {
		m_invincibleDuration = value_;
	}
    /// <summary>
    /// Sets the speeddur.
    /// </summary>
    public void setSpeeddur(float value_) {
		m_speedDuration = value_;
	}
    /// <summary>
    /// Sets the healthdur.
    /// </summary>
    public void setHealthdur(float value_) {
		m_healthDuration = value_;
	}
    /// <summary>
    /// Sets the double coindur.
    /// </summary>
    public void setDoubleCoindur(float value_) {
		m_doubleCoinDuration = value_;
	}
    /// <summary>
    /// Sets the magnetdur.
    /// </summary>
    public void setMagnetdur(float value_) {
		m_magnetDuration = value_;
	}
    /// <summary>
    /// Sets the crystaldur.
    /// </summary>
    public void setCrystaldur(float value_) {
        m_crystalDuration = value_;
    }
    /// <summary>
    /// Gets the invincibledur.
    /// </summary>
    public float getInvincibledur() {
		return m_invincibleDuration;
	}
    /// <summary>
    /// Gets the magnetdur.
    /// </summary>
    public float getMagnetdur() {
		return m_magnetDuration;
	}
    /// <summary>
    /// Gets the crystaldur.
    /// </summary>
    public float getCrystaldur() {
        return m_crystalDuration;
    }
    /// <summary>
    /// Gets the speeddur.
    /// </summary>
    public float getSpeeddur() {
		return m_speedDuration;
	}
    /// <summary>
    /// Gets the double coindur.
    /// </summary>
    public float getDoubledur() {
		return m_doubleCoinDuration;
	}
    /// <summary>
    /// Gets the healthdur.
    /// </summary>
    public float getHealthdur() {
		return m_healthDuration;
	}
    /// <summary>
    /// Sets the invincible cost.
    /// </summary>
    public void setInvincibleCost(float value_) {
		m_invincibleCost = value_;
	}
    /// <summary>
    /// Sets the speed cost.
    /// </summary>
    public void setSpeedCost(float value_) {
		m_speedCost = value_;
	}
    /// <summary>
    /// Sets the health cost.
    /// </summary>
    public void setHealthCost(float value_) {
		m_healthCost = value_;
	}
    /// <summary>
    /// Sets the double coin cost.
    /// </summary>
    public void setDoubleCoinCost(float value_) {
		m_doubleCoinCost = value_;
	}
    /// <summary>
    /// Sets the magnet cost.
    /// </summary>
    public void setMagnetCost(float  value_) {
		m_magnetCost = value_;
	}
    /// <summary>
    /// Sets the crystal cost.
    /// </summary>
    public void setCrystalCost(float value_) {
        m_crystalCost = value_;
    }
    /// <summary>
    /// Gets the invincible cost.
    /// </summary>
    public float getInvincibleCost() {
		return m_invincibleCost;
	}
    /// <summary>
    /// Gets the magnet cost.
    /// </summary>
    public float getMagnetCost() {
		return m_magnetCost;
	}
    /// <summary>
    /// Gets the crystal cost.
    /// </summary>
    public float getCrystalCost() {
        return m_crystalCost;
    }
    /// <summary>
    /// Gets the speed cost.
    /// </summary>
    public float getSpeedCost() {
		return m_speedCost;
	}
    /// <summary>
    /// Gets the double cost.
    /// </summary>
    public float getDoubleCost() {
		return m_doubleCoinCost;
	}
    /// <summary>
    /// Gets the health cost.
    /// </summary>
    public float getHealthCost() {
		return m_healthCost;
	}

    /// <summary>
    /// Get Selected Era.
    /// </summary>
    public SectionManager.E_Era getEra() {
        return m_Era;
    }
    /// <summary>
    /// Sets the selected Era.
    /// </summary>
    public void setEra(SectionManager.E_Era value_) {
		m_Era = value_;
	}
    /// <summary>
    /// Sets the unlock roman era.
    /// </summary>
    public void setUnlockRomanEra(bool value_) {
		m_RomanUnlock = value_;
	}
    /// <summary>
    /// Gets the unlock roman era.
    /// </summary>
    public bool getUnlockRomanEra() {
		return m_RomanUnlock;
	}
    /// <summary>
    /// Sets the unlock futuristic era.
    /// </summary>
    public void setUnlockFuturisticEra(bool value_) {
		m_FuturisticUnlock = value_;
	}
    /// <summary>
    /// Gets the unlock futuristic era.
    /// </summary>
    public bool getUnlockFuturisticEra() {
		return m_FuturisticUnlock;
	}
    /// <summary>
    /// Sets the unlock swartal era.
    /// </summary>
    public void setUnlockSwartalEra(bool value_) {
		m_SwartalUnlock = value_;
	}
    /// <summary>
    /// Gets the unlock swartal era.
    /// </summary>
    public bool getUnlockSwartalEra() {
		return m_SwartalUnlock;
	}
    /// <summary>
    /// Sets the unlock new york era.
    /// </summary>
    public void setUnlockNewYorkEra(bool value_) {
		m_NewYorkUnlock = value_;
	}
    /// <summary>
    /// Gets the unlock new york era.
    /// </summary>
    public bool getUnlockNewYorkEra() {
		return m_NewYorkUnlock;
	}
    /// <summary>
    /// Loads the era status.
    /// </summary>
    private void loadEraStatus() {
		// Five slots, Era_0 to Era_4, match the five-entry array. Missing keys are written as 0
		// before being read.
		for (int a = 0; a <= 4; a++) {
			if (!TimeRunner.PlayerPrefs.HasKey("Era_"+a)) {
				TimeRunner.PlayerPrefs.SetInt("Era_"+a, 0);
			}
			m_eraStatus[a] = TimeRunner.PlayerPrefs.GetInt("Era_"+a);
		}
	}
    /// <summary>
    /// Sets the era status.
    /// </summary>
    private void setEraStatus() {
		for (int a = 0; a <= 4; a++) {
			TimeRunner.PlayerPrefs.SetInt("Era_"+a, m_eraStatus[a]);
		}
	}
    /// <summary>
    /// Sets the asset bundle status for Era.
    /// </summary>
    public void setAssetBundleStatus(SectionManager.E_Era _era, int _value) {
		// The era's enum value is used directly as the index, so it must be 0 to 4 or this throws.
		// The value is kept in memory until saveData writes it.
		m_eraStatus[(int)_era] = _value;
	}
    /// <summary>
    /// Gets the asset bundle status for Era.
    /// </summary>
    public int getAssetBundleStatus(SectionManager.E_Era _era) {
		// The same 0 to 4 range applies here, and the result reflects loadEraStatus or any later
		// set.
		return m_eraStatus[(int)_era];
	}
    /// <summary>
    /// Sets the character int.
    /// </summary>
    public void setCharacterInt(int value_) {
		m_characterInt = value_;
	}
    /// <summary>
    /// Gets the character int.
    /// </summary>
    public int getCharacterInt() {
		return m_characterInt;
	}
    /// <summary>
    /// Sets the selected character.
    /// </summary>
    public void setSelectedCharacter(int value_) {
		m_selectedCharacter = value_;
	}
    /// <summary>
    /// Gets the selected character.
    /// </summary>
    public int getSelectedCharacter() {
		return m_selectedCharacter;
	}

    /// <summary>
    /// Sets the achievement unlocked.
    /// </summary>
    public void setAchievementUnlocked(SectionManager.E_Era _era, int achievementNumber) {
		// The key is the era number followed directly by the achievement number. For example, era
		// 1 with achievement 12 gives "Achievement112", the same text as era 11 with achievement
		// 2.
		if (!TimeRunner.PlayerPrefs.HasKey("Achievement" + (int)_era + achievementNumber)) {
			TimeRunner.PlayerPrefs.SetInt("Achievement" + (int)_era + achievementNumber, 0);
		}
		// The seeding above is followed at once by writing 1, so the end state is always 1. The
		// write is not flushed.
		TimeRunner.PlayerPrefs.SetInt("Achievement" + (int)_era + achievementNumber, 1);
	}
    /// <summary>
    /// Whether Achievement is unlocked or not.
    /// </summary>
    public bool isAchievementUnlocked(SectionManager.E_Era _era, int number) {
		// A missing key is written as 0 and reported as locked.
		if (!TimeRunner.PlayerPrefs.HasKey("Achievement" + (int)_era + number)) {
			TimeRunner.PlayerPrefs.SetInt("Achievement" + (int)_era + number, 0);
            return false;
		}
		// Only a stored 1 counts as unlocked.
		return TimeRunner.PlayerPrefs.GetInt("Achievement" + (int)_era + number) == 1 ? true : false;
	}
    /// <summary>
    /// Sets the comic cut scene played.
    /// </summary>
    public void setComicCutScenePlayed(int _value) {
		m_cutScenePlayed = _value;
	}
    /// <summary>
    /// Checks whether comic cutscene  is playerd or not.
    /// </summary>
    public int isComicCutScenePlayed() {
		return m_cutScenePlayed;
	}
    /// <summary>
    /// Sets the sfx state
    /// </summary>
    public void setSfxOn(bool flag) {
		m_isSfxOn = flag;
	}
    /// <summary>
    /// Gets the sfx state
    /// </summary>
    public bool getSfxOn() {
		// With no Revival instance, or while it is in its transition state, this returns false
		// whatever the stored setting is. Callers therefore cannot use it to read the preference
		// for the settings screen.
		if (Revival.instance != null && Revival.instance.m_gamePlayState != Revival.GamePlayState.E_Transition) {
			return m_isSfxOn;
		}
		return false;
	}
    /// <summary>
    /// Sets the Bg
    /// </summary>
    public void setBgOn(bool flag) {
		m_isBgOn = flag;
	}
    /// <summary>
    /// Gets the bg status
    /// </summary>
    public bool getBgOn() {
		return m_isBgOn;
	}

	/// <summary>
	/// The win count persists only through saveData.
	/// </summary>
	public int MultiplayerWinCount {
		get {
			return mMultiplayerWinCount;
		}
		set {
			mMultiplayerWinCount = value;
		}
	}

    public bool isAppCreditCollected
    {
        get {
            return m_isAppCreditCollected;
        }
        set {
            m_isAppCreditCollected = value;
        }
    }

	public bool isFirstTimeTutorial {
		get {
			return m_isFirstTimeTutorial;
		}
		set {
			m_isFirstTimeTutorial = value;
		}
	}
    public bool IsItTargetDevice() {
		// Any platform other than Android always returns false.
		if (Application.platform == RuntimePlatform.Android) {
            MyDebug.Log ("### m_TargetDevModelNos.Size " + m_TargetDevModelNos.Length);
			// When the all-gift switch is on and the store is the Samsung store, every Android
			// device qualifies without the model list being checked.
			if (AssetBundleManager.Instance ().m_allGalaxyGift && AssetBundleManager.Instance ().m_platform == AssetBundleManager.Platform.E_SamsungStore) {
				return true;
			}
			if (AssetBundleManager.Instance ().m_SamsungGalaxyGifts && AssetBundleManager.Instance ().m_platform ==  AssetBundleManager.Platform.E_SamsungStore) {
				for (int index = 0; index < m_TargetDevModelNos.Length; ++ index) {
					// This is a substring match on the reported model, so a model string that
					// contains a listed entry also matches. Repeated list entries only repeat a
					// check.
					if (SystemInfo.deviceModel.Contains (m_TargetDevModelNos [index])) {
						return true;
					}
				}
			}
		}
        return false;
    }

    //==============================================  Share Reward Collection Award
    /// <summary>
    /// Sets the reward on share. Flag to indicate player recceived reward on share.
    /// </summary>
    public void receivedRewardOnShare(bool flag) {
		m_isReceivedRewardOnShare = flag;
	}
    /// <summary>
    /// Checks the received reward on share or not.
    /// </summary>
    public bool isReceivedRewardOnShare() {
		return m_isReceivedRewardOnShare;
	}

	//==============================================  Login Reward Collection Award
    /// <summary>
    /// Sets the reward on login.
    /// </summary>
    public void receivedRewardOnLogin(bool flag) {
		m_isReceivedRewardOnLogin = flag;
		// Unlike most setters, this writes every value and flushes immediately, so the reward flag
		// survives a crash right after it is granted.
		saveData ();
	}
    /// <summary>
    /// Checks the received reward on login or not.
    /// </summary>
    public bool isReceivedRewardOnLogin() {
		return m_isReceivedRewardOnLogin;
	}

    /// <summary>
    /// Sets the last update version
    /// </summary>
	public void setLastUpdateVersion(string _version) {
		m_lastUpdateVersion = _version;
	}
    /// <summary>
    /// Gets the last update version.
    /// </summary>
	public string getLastUpdateVersion() {
		return m_lastUpdateVersion;
	}

    /// <summary>
    /// Sets the current version.
    /// </summary>
    /// <param name="_version">Version.</param>
    public void setCurrentVersion(string _version) {
        m_currVersion = _version;
    }

    /// <summary>
    /// Gets the current version.
    /// </summary>
    public string getCurrentVersion() {
        return m_currVersion;
    }
	public bool isFirstLaunch {
		get {
			return m_isFirstLaunch;
		}
		set {
			m_isFirstLaunch = value;
		}
	}

    /// <summary>
    /// Used to check mainmenu overlay
    /// </summary>
    public bool isMainMeunuOverlay {
        get {
            return m_isMainMenuOverLay;
        }
        set { 
            m_isMainMenuOverLay = value;
        }
    }

    /// <summary>
    /// Used to check award is shown
    /// </summary>
    public bool isAwarded {
        get {
            return m_isAwarded;
        }
        set {
            m_isAwarded = value;
        }
    }

    public bool isGLoggedIn {
        get {
            return m_isGLoggedIn;
        }
        // This setter differs from the other property setters by saving right away.
        set {
            m_isGLoggedIn = value;
            // Setting the login flag saves and flushes all data at once. Any other unsaved
            // in-memory change is written at the same time.
            saveData();
        }
    }
    public int gamePlayCount {
        get {
            return m_gamePlayeCounter;
        }
        // The play count is stored only when saveData runs.
        set {
            m_gamePlayeCounter = value;
        }
    }
    public int characterNotification {
        get {
            return m_characterNotificationCount;
        }
        set {
            m_characterNotificationCount = value;
        }
    }
    public int eraNotification {
        get {
            return m_eraNotificationCount;
        }
        set {
            m_eraNotificationCount = value;
        }
    }
    public int powerupNotification {
        get {
            return m_powerupNotificationCount;
        }
        set {
            m_powerupNotificationCount = value;
        }
    }
    public int multiplayerNotification {
        get {
            return m_multiplayerNotificationCount;
        }
        set {
            m_multiplayerNotificationCount = value;
        }
    }
    public int getAchivementCoins() {
        return m_CoinsForAchievement;
    }
    public void setAchivementCoins(int _value) {
        m_CoinsForAchievement = _value;
    }
 
    public bool canShowObjective {
        get {
            return m_canShowObjective;
        }
        set {
            m_canShowObjective = value;
        }
    }
}
