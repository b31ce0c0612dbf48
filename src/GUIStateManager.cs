/*
 * Runs the game's full screens and its overlay pop-ups as two separate state machines, one over
 * E_GUI_STATE and one over E_POPUP_STATE. Each state property's setter hides what the old value
 * showed, records the old value as the previous one, stores the new value and then shows its
 * objects, so other code changes the interface only by assigning GUIState or PopUpState. The Yes,
 * No, OK and Cancel handlers share one set of buttons and read the current pop-up to decide what a
 * press means. Most of them close the pop-up before they switch screens. Awake publishes the
 * component through the static instance so other scripts can reach it.
 */
using System;
using UnityEngine;
using Era;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames;

/// <summary>
/// Scene component whose GameObject and text fields are assigned in the Unity inspector. The enable
/// and disable methods call SetActive on them directly, so each field has to be assigned before any
/// state that uses it is entered.
/// </summary>
public class GUIStateManager : MonoBehaviour {

	/// <summary>
	/// One value per full screen. E_NONE, E_STORY, E_SHARE, E_ACHIEVEMENTS and E_REPLAY have no
	/// case in DisableGUI or EnableGUI, and E_ASSETBUNDLE has an empty case. Assigning any of these
	/// changes the stored state without showing or hiding anything.
	/// </summary>
	public enum E_GUI_STATE {
		E_NONE,
		E_ASSETBUNDLE,
        E_CHECK_UPDATE,
        E_DOWNLOAD_UPDATE,
        E_MAINMENU,
		E_STORY,
		E_SETTINGS,
		E_PAUSE,
		E_SHARE,
		E_SHOP,
		E_POWERUP,
		E_COINS,
		E_DIAMONDS,
		E_MUTLIPLAYER,
		E_ACHIEVEMENTS,
		E_INGAME_HUD,
		E_GAMEOVER,
		E_ERASELECTION,
		E_DOWNLOADERA,
		E_LOADING,
		E_MULTIPLAYERHUD,
		E_REPLAY,
		E_CREDITS,
		E_MULTIPLAYERGAMEOVER,
		E_REVIVAL,
        E_OBJECTIVE
	}
	
	/// <summary>
	/// One value per pop-up, and only one is current at a time. Many values share a panel and
	/// differ only in the text written into it. The Yes/No questions use m_ConfirmationPopUp with
	/// m_PopUpText, the one-button messages use m_ComingSoon with m_Text, the return messages use
	/// m_ReturnPopUp with m_ReturnText, and the notifications share m_notificationPopUp. Switching
	/// between two values on the same panel hides the panel and shows it again with new text.
	/// </summary>
	public enum E_POPUP_STATE {
		E_NONE,
		E_INSUFFICIENTDIAMONDS,
		E_NOTENOUGHCOINS,
		E_COMINGSOON,
		E_CONGO,
		E_NOTENOUGHDIAMONDFORERA,
		E_PURCHASESUCCESS,
		E_CHARACTERPURCHASESUCCESS,
		E_PURCHASEFAILED,
		E_ABORTDOWNLOAD,
		E_DOWNLOADCOMPLETE,
		E_DOWNLOADFAILED,
		E_CHECKFORINTERNETCONNECTION,
		E_WANTTODOWNLOAD,
		E_WAITINGFORPLAYER,
		E_TRYAGAIN,
		E_ERROR,
		E_WANTTOLOGINGOOGLE,
		E_GOOGLE_LOGIN_ACHIEVEMENT,
		E_GOOGLE_LOGIN_LEADERBOARD,
		E_ROOMSETUPFAILED,
		E_PLEASEWAIT,
		E_GOOGLELOGINFAIL,
		E_SPECIAL_OFFER,
		E_DISCOUNT_OFFER,
		E_SHARING,
		E_APPCREDIT_OFFER,
		E_AWARDED,
        E_EXIT,
        E_NO_AD_AVAILABLE,
        E_SHARE_SUCCESS,
        E_NO_INTERNET,
        E_GAME_UPDATE,
        E_IGNORE_TUTORIAL,
        E_DOWNLOADERROR,
        E_ERANOTIFICATION,
        E_CHARACTERNOTIFICATION,
        E_POWERUPNOTIFICATION,
        E_MULTIPLAYERNOTIFICATION,
        E_MULTONMENUNOTIFICATION,
        E_NEWERANOTIFICATION,
        E_MAINMENUTUT,
        E_VIDEOAD,
        E_VIDEOADREWARD,
        E_MULTIPLAYERINVITE
	}
	
	/*
	 * 	Variable Declaration Start
	 */ 
	// enum variables to maintain the current state
	public E_GUI_STATE		m_currentState;
	/// <summary>
	/// Within this class only the GUIState setter writes this, storing the screen being left.
	/// getPreviousGUIState returns it, and OnOKClick uses it to decide where to go back to.
	/// </summary>
	public E_GUI_STATE		m_previousState;							
	/// <summary>
	/// Stored by setNextState and returned by getNextState. The notification OK cases set it to the
	/// screen that should follow the loading screen.
	/// </summary>
	public E_GUI_STATE		m_nextState;							
	/// <summary>
	/// Assigned in Awake. Several lines in this class also go through it, which has the same effect
	/// as using this object as long as only one copy exists.
	/// </summary>
	public static GUIStateManager instance = null;
	
	// enum variables to maintain the current PopUp
	public E_POPUP_STATE	m_currentPopUpState;
	/// <summary>
	/// Written by the PopUpState setter with the pop-up being replaced. The Google login cases and
	/// SetPreviousPopUp also write it directly, so it can record which request started a login
	/// while E_PLEASEWAIT is showing.
	/// </summary>
	public E_POPUP_STATE    m_PreviousPopUp;
			
	// GameObject variables for each state
    public GameObject		m_mainMenu;
    public GameObject		m_gameOver;
    public GameObject		m_IngameHud;
    public GameObject		m_pause;
    public GameObject		m_Shop;
    public GameObject		m_PowerUp;
    public GameObject		m_EraSelection;
    public GameObject		m_CoinFrame;
    public GameObject		m_DiamondFrame;
    public GameObject		m_ComingSoon;
    public GameObject		m_DownloadEra;
    public GameObject		m_Loading;
    public GameObject		m_Multiplayer;
    public GameObject		m_MultiplayerInGame;
    public GameObject		m_Setting;
    public GameObject		m_MultiplayerGameOver;
    public GameObject		m_Credits;
    public GameObject       m_downloadUpdate;
    /// <summary>
    /// Shown and hidden together with the in-game HUD, but only while GameInfo's getTutorial
    /// returns 0.
    /// </summary>
    public GameObject       m_chaseMeter;
    public GameObject       m_ObjectiveScreen;

	
	// GameObject variables for each Popup
    public tk2dTextMesh     m_PopUpText;
    /// <summary>
    /// Message line of the m_ComingSoon panel. m_PopUpText belongs to the confirmation panel and
    /// m_ReturnText to m_ReturnPopUp.
    /// </summary>
    public tk2dTextMesh     m_Text;
    public tk2dTextMesh     m_ReturnText;
    public tk2dTextMesh     m_shareText;
    public tk2dTextMesh     m_notificationText;
    public tk2dTextMesh     m_InvitationText;

    public GameObject m_revivalPopUp;
    public GameObject m_ConfirmationPopUp;
    public GameObject m_WaitingForPlayer;
    public GameObject m_PleaseWait;
	public GameObject m_ReturnPopUp;
	public GameObject m_SpecialOffer;
	public GameObject m_DiscountOffer;
	/// <summary>
	/// Panel shown for E_CHECKFORINTERNETCONNECTION, which the Yes press on a failed download
	/// switches to.
	/// </summary>
	public GameObject m_checkLoding;
	public GameObject m_Sharing;
	public GameObject m_AppCreditPopUp;
    public GameObject m_checkForUpdate;
    public GameObject m_notificationPopUp;
    /// <summary>
    /// Buttons and logo inside the notification panel. Because the panel object is reused, every
    /// notification case in EnablePopUp sets all five of them explicitly; otherwise the previous
    /// notification's layout would remain.
    /// </summary>
    public GameObject m_mulOkBtn;
    public GameObject m_cancelBtn;
    public GameObject m_loginBtn;
    public GameObject m_OkBtn;
    public GameObject m_googlelogo;

	/////Notification Panel////////
	public bool m_isNotificationActive = false;
    /// <summary>
    /// Raised by OnOKClick for the multiplayer notification, which leads through loading back to
    /// the main menu.
    /// </summary>
    public bool m_multiplayerNotification = false;
    public GameObject m_notificationBG;
    public tk2dTextMesh m_notificationTitle;
    public GameObject m_eraNotification;
    public GameObject m_newEraBG;
    public GameObject m_mainMenuTut;

    /// <summary>
    /// Carries a tk2dTextMesh that updateTips fills with a random tip. It is shown with the
    /// download, loading and update screens and hidden when they close.
    /// </summary>
    public GameObject m_tipsManager;

    public GameObject m_MultiplayerInvitation;

    /*
	 * 	Variable Declaration End
	 */ 

	/*
	 * 	GUI State Functions Started
	 */
	// Use this for initialization
	void Awake() {
		// Set in Awake rather than Start so scripts whose Start runs earlier than this one's can
		// already use instance.
		instance = this;
	}
	void Start () {
		// Assigning E_NONE also runs DisablePopUP on the initial pop-up state, hiding whatever it
		// maps to, before the main menu below picks its start-up pop-up.
		PopUpState = E_POPUP_STATE.E_NONE;
		// When useAssetBundle returns true, no screen is enabled here and m_currentState keeps its
		// inspector value.
		if (!AssetBundleManager.Instance().useAssetBundle())
		{
			// Assigned directly and then enabled, bypassing the GUIState setter, so nothing is
			// disabled first and m_previousState is left unchanged.
			m_currentState = E_GUI_STATE.E_MAINMENU;
			EnableGUI(E_GUI_STATE.E_MAINMENU);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	//Function for disabling of the states
	private void DisableGUI(E_GUI_STATE _state) {
		// Hides the objects of the screen being left. A few cases also tear down extra items, such
		// as the tips text, the timer object or the game-over panel. States without a case hide
		// nothing.
		switch(_state) {
		case E_GUI_STATE.E_ASSETBUNDLE:
			break;
		case E_GUI_STATE.E_MAINMENU:
			m_mainMenu.SetActive(false);
			break;
		case E_GUI_STATE.E_INGAME_HUD:
            // Hides the timer object at InGameUi's ActiveCount index before the HUD itself.
            // InGameUi.instance has to exist, and ActiveCount has to be a valid index into
            // timeobject, whenever the HUD is left.
            InGameUi.instance.timeobject[InGameUi.instance.ActiveCount].SetActive(false);
            m_IngameHud.SetActive(false);
            // Uses the same getTutorial check as EnableGUI. If that value changes while the HUD is
            // up, the chase meter is left as it was.
            if (GameInfo.Instance().getTutorial() == 0)
            {
                m_chaseMeter.SetActive(false);
            }
            break;
		case E_GUI_STATE.E_PAUSE:
			m_pause.SetActive(false);
			break;
		case E_GUI_STATE.E_SHOP:
			m_Shop.SetActive(false);
			break;
		case E_GUI_STATE.E_POWERUP:
			m_PowerUp.SetActive(false);
			break;
		case E_GUI_STATE.E_COINS:
			m_CoinFrame.SetActive(false);
			break;
		case E_GUI_STATE.E_DIAMONDS:
			m_DiamondFrame.SetActive(false);
			break;
		case E_GUI_STATE.E_GAMEOVER:
			// Resets the game-over panel and clears DataManager's high-score animation flag before
			// hiding, so the next game over starts from a reset panel.
			Gameover.instance.Resetpannel();
			DataManager.instance.m_HighScoreAnimation = false;
			m_gameOver.SetActive(false);
			break;
		case E_GUI_STATE.E_ERASELECTION:
			m_EraSelection.SetActive(false);
			break;
		case E_GUI_STATE.E_DOWNLOADERA:
                // The download, loading, check-update and download-update screens each show tips
                // on entry, so each of them hides the tips object on exit.
                updateTips(false);
			m_DownloadEra.SetActive(false);
			break;
		case E_GUI_STATE.E_LOADING:
                updateTips(false);
                m_Loading.SetActive(false);
			break;
		case E_GUI_STATE.E_MUTLIPLAYER:
			m_Multiplayer.SetActive(false);
			break;
		case E_GUI_STATE.E_MULTIPLAYERHUD:
			m_MultiplayerInGame.SetActive(false);
			break;
		case E_GUI_STATE.E_SETTINGS:
			m_Setting.SetActive(false);
			break;
		case E_GUI_STATE.E_MULTIPLAYERGAMEOVER:
			m_MultiplayerGameOver.SetActive(false);
			break;
		case E_GUI_STATE.E_CREDITS:
			m_Credits.SetActive(false);
			break;
		case E_GUI_STATE.E_REVIVAL:
			m_revivalPopUp.SetActive(false);
			break;
                case E_GUI_STATE.E_CHECK_UPDATE:
                updateTips(false);
                m_checkForUpdate.SetActive(false);
                break;
                case E_GUI_STATE.E_DOWNLOAD_UPDATE:
                updateTips(false);
                m_downloadUpdate.SetActive(false);
                break;
            case E_GUI_STATE.E_OBJECTIVE:
                m_ObjectiveScreen.SetActive(false);
                break;
        }
	}
	//Function for enabling the states
	private void EnableGUI(E_GUI_STATE _state) {
		// Shows a screen's objects and runs its entry step. Several entry steps call other
		// singletons (MainMenu, Gameover, EraSelection, DownloadProgress, Loading), which must
		// already exist when the screen is entered.
		switch(_state) {
		case E_GUI_STATE.E_ASSETBUNDLE:
			break;
		case E_GUI_STATE.E_MAINMENU:
			m_mainMenu.SetActive(true);
			MainMenu.instance.init();
			// Picks at most one start-up pop-up, in priority order. First comes the award notice
			// until isAwarded is set, then the app-credit offer on target devices until it is
			// collected, then the main-menu overlay while isMainMeunuOverlay is true. Because this
			// runs on every entry to the main menu, an unacknowledged award appears each time the
			// menu is shown.
			if(!GameInfo.Instance().isAwarded)
			{
				instance.PopUpState = E_POPUP_STATE.E_AWARDED;
			}
			else if(GameInfo.Instance().IsItTargetDevice() && !GameInfo.Instance().isAppCreditCollected){
				instance.PopUpState = E_POPUP_STATE.E_APPCREDIT_OFFER;
			}
			else if(GameInfo.Instance().isMainMeunuOverlay){
				instance.PopUpState = E_POPUP_STATE.E_MAINMENUTUT;
			}

			break;
		case E_GUI_STATE.E_INGAME_HUD:
			m_IngameHud.SetActive(true);
            if (GameInfo.Instance().getTutorial() == 0)
            {
                m_chaseMeter.SetActive(true);
            }
            break;
		case E_GUI_STATE.E_PAUSE:
			m_pause.SetActive(true);

			break;
		case E_GUI_STATE.E_SHOP:
			m_Shop.SetActive(true);
			break;
		case E_GUI_STATE.E_POWERUP:
			m_PowerUp.SetActive(true);
			break;
		case E_GUI_STATE.E_COINS:
			m_CoinFrame.SetActive(true);
			break;
		case E_GUI_STATE.E_DIAMONDS:
			m_DiamondFrame.SetActive(true);
			break;
		case E_GUI_STATE.E_GAMEOVER:
			m_gameOver.SetActive(true);
			// The panel is activated before PannelTransition is called. DisableGUI pairs this with
			// Resetpannel when the screen is left.
			Gameover.instance.PannelTransition();
			break;
		case E_GUI_STATE.E_ERASELECTION:
			m_EraSelection.SetActive(true);
			EraSelection.instance.init();
			EraSelection.instance.m_EraSelect = true;
			break;
		case E_GUI_STATE.E_DOWNLOADERA:
			// The AdMob banner is hidden on entering the era download, loading and revival
			// screens. No case in this class shows it again.
			AddsController.instance.AdMobHide();
			m_DownloadEra.SetActive(true);
                updateTips();
                DownloadProgress.instance.init();
			break;
		case E_GUI_STATE.E_LOADING:
			AddsController.instance.AdMobHide();
                m_Loading.SetActive(true);
                updateTips();
                // Entering loading also closes whatever pop-up is open, through the setter so that
                // pop-up's panel is hidden. A pop-up set just before switching to loading is lost
                // this way.
                PopUpState = E_POPUP_STATE.E_NONE;
			Loading.instance.resetLoading();
			break;
		case E_GUI_STATE.E_MUTLIPLAYER:
			m_Multiplayer.SetActive(true);	
			break;
		case E_GUI_STATE.E_MULTIPLAYERHUD:
			m_MultiplayerInGame.SetActive(true);
			break;
		case E_GUI_STATE.E_SETTINGS:
			m_Setting.SetActive(true);
			break;
		case E_GUI_STATE.E_MULTIPLAYERGAMEOVER:
			m_MultiplayerGameOver.SetActive(true);
			break;
		case E_GUI_STATE.E_CREDITS:
			m_Credits.SetActive(true);
			break;
		case E_GUI_STATE.E_REVIVAL:
			AddsController.instance.AdMobHide();
			m_revivalPopUp.SetActive(true);
			break;
                    case E_GUI_STATE.E_CHECK_UPDATE:
                updateTips();
                m_checkForUpdate.SetActive(true);
                break;
                    case E_GUI_STATE.E_DOWNLOAD_UPDATE:
                m_downloadUpdate.SetActive(true);
                updateTips();
                DownloadProgress.instance.init();
                break;
            case E_GUI_STATE.E_OBJECTIVE:
                m_ObjectiveScreen.SetActive(true);
                break;
        }
	}
	
	// function taking care of switching between the states
	public E_GUI_STATE GUIState
	{
		// Order matters here. The old screen is disabled before the fields change so DisableGUI
		// sees the state being left, and the new one is enabled last so entry code sees the new
		// m_currentState. For example, from E_MAINMENU, setting E_SHOP hides the menu, stores
		// E_MAINMENU as previous and shows the shop. Assigning the current value re-runs both
		// steps: the screen is hidden and shown again, and m_previousState becomes equal to it.
		set 
		{
			
			DisableGUI (m_currentState);
			m_previousState = m_currentState;
			m_currentState = value;
			EnableGUI (m_currentState);
		}
		get
		{
			return m_currentState;
		}
	}
	/*
	 * 	GUI State Functions Ended
	 */
	
	/*
	 * 	GUI Popup State Functions Started
	 */
	
	// function taking care of switching between the popup states
	public E_POPUP_STATE PopUpState{
		// Works like GUIState, but for pop-ups. Setting E_NONE is how a pop-up is closed, and it
		// records the closed pop-up as the previous one. As a result, a value written into
		// m_PreviousPopUp is overwritten by the next close.
		set {
			
			DisablePopUP (m_currentPopUpState);
			m_PreviousPopUp = m_currentPopUpState;
			m_currentPopUpState = value;
			EnablePopUp (m_currentPopUpState);
		}
		get {
			return m_currentPopUpState;
		}
	}
	//Function for disabling of the popups
	private void DisablePopUP(E_POPUP_STATE _state){
		// Hides the panel a pop-up uses. Shared panels are only hidden and their text is not
		// cleared, because the next user overwrites it. E_MULTONMENUNOTIFICATION has no case here,
		// so its panel is hidden by the Yes and No handlers.
		switch(_state)
		{
		case E_POPUP_STATE.E_NONE:
			break;
		case E_POPUP_STATE.E_INSUFFICIENTDIAMONDS:
		case E_POPUP_STATE.E_NOTENOUGHCOINS:
                    m_ConfirmationPopUp.SetActive (false);
			break;
		case E_POPUP_STATE.E_NOTENOUGHDIAMONDFORERA:
		case E_POPUP_STATE.E_WANTTODOWNLOAD:
                    case E_POPUP_STATE.E_IGNORE_TUTORIAL:
                    case E_POPUP_STATE.E_VIDEOAD:
                    m_ConfirmationPopUp.SetActive (false);
			break;
		case E_POPUP_STATE.E_COMINGSOON:
                    case E_POPUP_STATE.E_VIDEOADREWARD:
                    m_ComingSoon.SetActive (false);
			
			break;
		case E_POPUP_STATE.E_CONGO:
			m_ComingSoon.SetActive (false);
			break;
		case E_POPUP_STATE.E_PURCHASESUCCESS:
		case E_POPUP_STATE.E_CHARACTERPURCHASESUCCESS:
			m_ComingSoon.SetActive (false);
			break;
		case E_POPUP_STATE.E_PURCHASEFAILED:
			m_ComingSoon.SetActive (false);
			break;
		case E_POPUP_STATE.E_ABORTDOWNLOAD:
                 m_ConfirmationPopUp.SetActive (false);
			break;
		case E_POPUP_STATE.E_DOWNLOADCOMPLETE:
			m_ComingSoon.SetActive (false);
			break;
		case E_POPUP_STATE.E_DOWNLOADFAILED:
			m_ConfirmationPopUp.SetActive(false);
			break;
		case E_POPUP_STATE.E_CHECKFORINTERNETCONNECTION:
			m_checkLoding.SetActive(false);
			break;
		case E_POPUP_STATE.E_WAITINGFORPLAYER:
			m_WaitingForPlayer.SetActive (false);
			break;
		case E_POPUP_STATE.E_WANTTOLOGINGOOGLE:
		case E_POPUP_STATE.E_GOOGLE_LOGIN_ACHIEVEMENT:
		case E_POPUP_STATE.E_GOOGLE_LOGIN_LEADERBOARD:
			m_ConfirmationPopUp.SetActive (false);
			break;
                    case E_POPUP_STATE.E_GAME_UPDATE:
			m_ComingSoon.SetActive (false);
			break;
		case E_POPUP_STATE.E_TRYAGAIN:
			m_ConfirmationPopUp.SetActive (false);
			break;
		case E_POPUP_STATE.E_ERROR:
			m_ReturnPopUp.SetActive(false);
			break;
		case E_POPUP_STATE.E_ROOMSETUPFAILED:
			m_ReturnPopUp.SetActive(false);
			break;
		case E_POPUP_STATE.E_PLEASEWAIT:
			m_PleaseWait.SetActive(false);
			break;
		case E_POPUP_STATE.E_GOOGLELOGINFAIL:
			m_ReturnPopUp.SetActive(false);
			break;
		case E_POPUP_STATE.E_SPECIAL_OFFER:
			m_SpecialOffer.SetActive(false);
			break;
		case E_POPUP_STATE.E_DISCOUNT_OFFER:
			m_DiscountOffer.SetActive(false);
			break;
		case E_POPUP_STATE.E_SHARING:
			m_Sharing.SetActive(false);
			break;
		case E_POPUP_STATE.E_APPCREDIT_OFFER:
			m_AppCreditPopUp.SetActive(false);
			break;
		case E_POPUP_STATE.E_EXIT:
            m_ConfirmationPopUp.SetActive(false);
			break;
		case E_POPUP_STATE.E_NO_AD_AVAILABLE:
			m_ComingSoon.SetActive(false);
			break;
		case E_POPUP_STATE.E_SHARE_SUCCESS:
		case E_POPUP_STATE.E_NO_INTERNET:
		case E_POPUP_STATE.E_AWARDED:
			m_ComingSoon.SetActive(false);
			break;
		
		case E_POPUP_STATE.E_DOWNLOADERROR:
			m_ComingSoon.SetActive(false);
			break;
                    case E_POPUP_STATE.E_ERANOTIFICATION:
                    case E_POPUP_STATE.E_CHARACTERNOTIFICATION:
                    case E_POPUP_STATE.E_POWERUPNOTIFICATION:
                    case E_POPUP_STATE.E_MULTIPLAYERNOTIFICATION:
                    case E_POPUP_STATE.E_NEWERANOTIFICATION:
                    // Notification values also hide m_newEraBG, which only E_NEWERANOTIFICATION
                    // shows, so it cannot stay visible into a later notification.
                    m_notificationPopUp.SetActive(false);
                    m_newEraBG.SetActive(false);
			break;
	       case E_POPUP_STATE.E_MAINMENUTUT:
			m_mainMenuTut.SetActive(false);
			break;
               case E_POPUP_STATE.E_MULTIPLAYERINVITE:
                    m_MultiplayerInvitation.SetActive(false);
                    break;	
            
		   
		}
	}
	//Function for enabling of the popups
	private void EnablePopUp(E_POPUP_STATE _state){
		// Shows a pop-up's panel and writes its message. Shared panels get their text again on
		// every entry.
		switch(_state)
		{
			case E_POPUP_STATE.E_NONE:
				break;
			case E_POPUP_STATE.E_NOTENOUGHCOINS:
				m_ConfirmationPopUp.SetActive (true);
				m_PopUpText.text = "You Have Insufficient Coins.\n Would You Like To Get More?";
				break;
			case E_POPUP_STATE.E_INSUFFICIENTDIAMONDS:
			case E_POPUP_STATE.E_NOTENOUGHDIAMONDFORERA:
            m_ConfirmationPopUp.SetActive (true);
            m_PopUpText.text = "You Have Insufficient Diamonds.\n Would You Like To Get More?";
            break;
        case E_POPUP_STATE.E_COMINGSOON:
            m_ComingSoon.SetActive (true);
            m_Text.text = "Coming Soon";
            break;
        case E_POPUP_STATE.E_CONGO:
            m_ComingSoon.SetActive (true);
            m_Text.text = "Congratulations You Unlocked Era";                
            break;
        case E_POPUP_STATE.E_PURCHASESUCCESS:
		case E_POPUP_STATE.E_CHARACTERPURCHASESUCCESS:
            m_ComingSoon.SetActive (true);
            m_Text.text = "You Have Successfully Purchased The Product";
            break;
        case E_POPUP_STATE.E_PURCHASEFAILED:
            m_ComingSoon.SetActive (true);
            m_Text.text = "Purchased Failed!";
            break;
        case E_POPUP_STATE.E_ABORTDOWNLOAD:
            m_ConfirmationPopUp.SetActive (true);
            m_PopUpText.text = "Do You Really Want To Cancel Download?";
            break;
        case E_POPUP_STATE.E_DOWNLOADCOMPLETE:
            m_ComingSoon.SetActive (true);
            m_Text.text = "Download Completed";
            break;
        case E_POPUP_STATE.E_DOWNLOADFAILED:
            m_ConfirmationPopUp.SetActive(true);
            m_PopUpText.text = "No Internet Connection!! \n Please Try Again";
            break;
        case E_POPUP_STATE.E_CHECKFORINTERNETCONNECTION:
			m_checkLoding.SetActive(true);
            break;
        case E_POPUP_STATE.E_TRYAGAIN:
            m_ConfirmationPopUp.SetActive(true);
            m_PopUpText.text = "Couldn't Find Any Player To Start The Match,\n Would You Like To Try Again";
            break;
        case E_POPUP_STATE.E_WANTTODOWNLOAD:
            m_ConfirmationPopUp.SetActive(true);
            m_PopUpText.text = "Do You Want To Download Era?";
            break;			
		case E_POPUP_STATE.E_WAITINGFORPLAYER:
			m_WaitingForPlayer.SetActive (true);
			WaitingProgress.instance.init();
			break;
		case E_POPUP_STATE.E_WANTTOLOGINGOOGLE:
			m_ConfirmationPopUp.SetActive (true);
			m_PopUpText.text = "Log Into Google+ & Play With Your Friends";
			break;
		case E_POPUP_STATE.E_ERROR:
			m_ReturnPopUp.SetActive(true);
			m_ReturnText.text = "Error In Connection";
			break;
		case E_POPUP_STATE.E_ROOMSETUPFAILED:
			m_ReturnPopUp.SetActive(true);
			m_ReturnText.text = "Room Setup Failed";
			break;
		case E_POPUP_STATE.E_PLEASEWAIT:
			m_PleaseWait.SetActive(true);
			break;
		case E_POPUP_STATE.E_GOOGLELOGINFAIL:
			m_ReturnPopUp.SetActive(true);
			m_ReturnText.text = "G+ Login Failed";
			break;
		case E_POPUP_STATE.E_SPECIAL_OFFER:
			m_SpecialOffer.SetActive(true);
			break;
		case E_POPUP_STATE.E_DISCOUNT_OFFER:
			m_DiscountOffer.SetActive(true);
			break;
		case E_POPUP_STATE.E_SHARING:
			// The text is chosen before the panel is shown. Once isReceivedRewardOnShare returns
			// true, the coin-reward sentence is dropped.
			if(GameInfo.Instance().isReceivedRewardOnShare())
			{
				m_shareText.text = "Share With Your Friends";
			}
			else{
				m_shareText.text = "Share With Your Friends & Earn 5000 Coins";
			}
			m_Sharing.SetActive(true);
			break;
		case E_POPUP_STATE.E_GOOGLE_LOGIN_ACHIEVEMENT:
			m_ConfirmationPopUp.SetActive (true);
			m_PopUpText.text = "Log Into Google+ To Check Your Achievements";
			break;
		case E_POPUP_STATE.E_GOOGLE_LOGIN_LEADERBOARD:
			m_ConfirmationPopUp.SetActive (true);
			m_PopUpText.text = "Log Into Google+ To Compete With Your Friends";
			break;
		case E_POPUP_STATE.E_APPCREDIT_OFFER:
			m_AppCreditPopUp.SetActive(true);
			break;
		case E_POPUP_STATE.E_EXIT:
			m_ConfirmationPopUp.SetActive(true);
			m_PopUpText.text = "Do You Really Want To Exit?";
			break;
		case E_POPUP_STATE.E_NO_AD_AVAILABLE:
			m_ComingSoon.SetActive(true);
			m_Text.text = "No Video Clips Available.";
			break;
		case E_POPUP_STATE.E_SHARE_SUCCESS:
			m_ComingSoon.SetActive(true);
			m_Text.text = "You have earned 5000 coins!!";
			break;
		case E_POPUP_STATE.E_NO_INTERNET:
			m_ComingSoon.SetActive(true);
			m_Text.text = "Error in network. \n Please check your internet connection";
			break;
		case E_POPUP_STATE.E_GAME_UPDATE:
			m_ComingSoon.SetActive(true);
			m_Text.text = "Update available. \n  Please update the game form store to enjoy new content.";
			break;
            case E_POPUP_STATE.E_IGNORE_TUTORIAL :

            m_ConfirmationPopUp.SetActive(true);
            m_PopUpText.text = " Do You Want to Play \n Tutorial ? ";
            break;

            case E_POPUP_STATE.E_DOWNLOADERROR : 
                    m_ComingSoon.SetActive(true);
                    // The message names whatever era getEra returns at this moment, joined in by
                    // its string form.
                    m_Text.text = "Soththing is wrong with " + GameInfo.Instance().getEra() + " \n Please Download it again. ";   
            break;
            // Every notification case sets the shared panel's buttons, background and logo and
            // then plays the panel's iTweenEvent to animate it in. This one shows
            // m_eraNotification with an empty body text instead of a sprite background.
            case E_POPUP_STATE.E_ERANOTIFICATION : 
                m_notificationPopUp.SetActive(true);
                m_OkBtn.SetActive(true);
                m_eraNotification.SetActive(true);
                m_notificationBG.SetActive(false);
                m_mulOkBtn.SetActive(false);
                m_googlelogo.SetActive(false);
                m_loginBtn.SetActive(false);
                m_cancelBtn.SetActive(false);
                m_notificationText.text = string.Empty;
                m_notificationTitle.text = "YEARS";
                m_notificationPopUp.GetComponent<iTweenEvent>().Play();
                break;

            case E_POPUP_STATE.E_CHARACTERNOTIFICATION : 
                m_notificationPopUp.SetActive(true);
                m_OkBtn.SetActive(true);
                m_notificationBG.SetActive(true);
                m_mulOkBtn.SetActive(false);
                m_googlelogo.SetActive(false);
                m_loginBtn.SetActive(false);
                m_cancelBtn.SetActive(false);
                m_eraNotification.SetActive(false);
                m_notificationTitle.text = "CHARACTER";
                // The background sprite is looked up by name in the tk2dSprite's own collection,
                // so the named sprite has to be in that collection.
                m_notificationBG.GetComponent<tk2dSprite>().SetSprite(m_notificationBG.GetComponent<tk2dSprite>().GetSpriteIdByName("Character"));
                m_notificationText.text = "Check out new character available in the Store.";
                m_notificationPopUp.GetComponent<iTweenEvent>().Play();

                break;

            case E_POPUP_STATE.E_POWERUPNOTIFICATION : 
                    m_notificationPopUp.SetActive(true);
                    m_OkBtn.SetActive(true);
                    m_notificationBG.SetActive(true);
                    m_mulOkBtn.SetActive(false);
                    m_googlelogo.SetActive(false);
                    m_loginBtn.SetActive(false);
                    m_cancelBtn.SetActive(false);
                    m_eraNotification.SetActive(false);
                    m_notificationBG.GetComponent<tk2dSprite>().SetSprite(m_notificationBG.GetComponent<tk2dSprite>().GetSpriteIdByName("PowerUp"));
                    m_notificationText.text = "Check out different power-ups available in the Store for upgrade. Upgrade Now.";
                    m_notificationTitle.text = "POWER UP";
                    m_notificationPopUp.GetComponent<iTweenEvent>().Play();
                break;

                
            case E_POPUP_STATE.E_MULTIPLAYERNOTIFICATION :
                m_notificationPopUp.SetActive(true);
                // Unlike the single-OK notifications, this one shows m_mulOkBtn, the cancel button
                // and the Google logo. OnOKClick and OnConfirmationNoClick both have cases for
                // this value.
                m_mulOkBtn.SetActive(true);
                m_cancelBtn.SetActive(true);
                m_googlelogo.SetActive(true);
                m_notificationBG.SetActive(true);
                m_OkBtn.SetActive(false);
                m_loginBtn.SetActive(false);
                m_eraNotification.SetActive(false);
                m_notificationBG.GetComponent<tk2dSprite>().SetSprite(m_notificationBG.GetComponent<tk2dSprite>().GetSpriteIdByName("MultiplayerText"));
                m_notificationTitle.text = "MULTIPLAYER";
                m_notificationText.text = "Test your skills by challenging your Friends or Other online players in a multiplayer battle.     to start challenge.";
                m_notificationPopUp.GetComponent<iTweenEvent>().Play();
                break;

            case E_POPUP_STATE.E_MULTONMENUNOTIFICATION :
                m_notificationPopUp.SetActive(true);
                // Shows the login and cancel buttons. OnConfirmationYesClick and
                // OnConfirmationNoClick both handle this value.
                m_loginBtn.SetActive(true);
                m_cancelBtn.SetActive(true);
                m_notificationBG.SetActive(true);
                m_OkBtn.SetActive(false);
                m_mulOkBtn.SetActive(false);
                m_googlelogo.SetActive(false);
                m_eraNotification.SetActive(false);
                m_notificationTitle.text = "MULTIPLAYER";
                m_notificationBG.GetComponent<tk2dSprite>().SetSprite(m_notificationBG.GetComponent<tk2dSprite>().GetSpriteIdByName("MultiplayerText"));
                m_notificationText.text = "Log Into Google+ & Play With Your Friends";
                m_notificationPopUp.GetComponent<iTweenEvent>().Play();                
                break;


            case E_POPUP_STATE.E_NEWERANOTIFICATION :
                    m_notificationPopUp.SetActive(true);
                    m_mulOkBtn.SetActive(true);
                    m_cancelBtn.SetActive(true);
                    m_OkBtn.SetActive(false);
                     m_newEraBG.SetActive(true);
                    m_googlelogo.SetActive(false);
                     m_notificationBG.SetActive(false);
                    m_loginBtn.SetActive(false);
                    m_eraNotification.SetActive(false);
                    m_notificationText.text = "Interdicting new Svartalfneim ERA. Try it out.";
                    m_notificationPopUp.GetComponent<iTweenEvent>().Play();
                break;
            case E_POPUP_STATE.E_MAINMENUTUT :
                    // Only the overlay object is shown. OnOKClick clears isMainMeunuOverlay when
                    // it is dismissed, so the main menu stops choosing it.
                    m_mainMenuTut.SetActive(true);
                break;
         case E_POPUP_STATE.E_VIDEOAD:
            m_ConfirmationPopUp.SetActive(true);
            m_PopUpText.text = "Watch a video to earn 1 Diamond.";
            break;
        case E_POPUP_STATE.E_VIDEOADREWARD:
            m_ComingSoon.SetActive(true);
            m_Text.text = "Thanks for watching the sponsored video.\nYou earned 1 Diamond.";
            break;
        case E_POPUP_STATE.E_MULTIPLAYERINVITE:
            m_MultiplayerInvitation.SetActive(true);
            m_InvitationText.text = "Sample Player has challenged you for a multiplayer battle.";

            break;
        case E_POPUP_STATE.E_AWARDED:
            m_ComingSoon.SetActive(true);
            // Only shows the notice. The 10 diamonds are added in OnOKClick when the notice is
            // dismissed.
            m_Text.text = "Check out the new location in the year's menu. You have been rewarded 10 diamonds.";

            break;
    }
	}
	/*
	 * 	GUI Popup State Functions Ended
	 */
	
	/*
	 * Event CallBack Functions Started
	 */	
	//Function for Yes Button Click
	public void OnConfirmationYesClick()
	{
		// Gives the shared Yes button its meaning from the current pop-up, and values without a
		// case do nothing. The cases that change screen close the pop-up first, so the new
		// screen's entry code starts with no pop-up open.
		switch (m_currentPopUpState) 
		{
		case E_POPUP_STATE.E_ABORTDOWNLOAD :
			// The abort is logged to Flurry with the era that was downloading, and then the pop-up
			// closes. If m_infiniteObject is active, the player returns to era selection, the
			// progress text is hidden, this component's coroutines are stopped and the bundle
			// state is reset. Otherwise the app quits.
			AssetBundleManager.Instance().AbortDownload();
			FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_YEARS,string.Empty+AssetBundleManager.Instance().m_lastDownloadingEra, "Cancel");
			PopUpState = E_POPUP_STATE.E_NONE;
			if(AssetBundleManager.Instance().m_infiniteObject.activeSelf) {
				GUIState = E_GUI_STATE.E_ERASELECTION;
				AssetBundleManager.Instance().downloadProgressText.gameObject.SetActive(false);
				StopAllCoroutines();
				AssetBundleManager.Instance().resetAssetBundle();
			}
			else {
				Application.Quit();
			}

			break;
		case E_POPUP_STATE.E_NOTENOUGHCOINS:
			PopUpState = E_POPUP_STATE.E_NONE;
			GUIState = E_GUI_STATE.E_COINS;
			
			break;
		case E_POPUP_STATE.E_INSUFFICIENTDIAMONDS:			
		case E_POPUP_STATE.E_NOTENOUGHDIAMONDFORERA:
            PopUpState = E_POPUP_STATE.E_NONE;
            GUIState = E_GUI_STATE.E_DIAMONDS;
			SoundManager.instance.playBg();
            break;
        case E_POPUP_STATE.E_WANTTOLOGINGOOGLE:
        case E_POPUP_STATE.E_MULTONMENUNOTIFICATION:
			// E_MULTONMENUNOTIFICATION has no DisablePopUP case, so the notification panel is
			// hidden here before E_PLEASEWAIT replaces the pop-up and the login begins.
			m_notificationPopUp.SetActive(false);
			PopUpState = E_POPUP_STATE.E_PLEASEWAIT;
            GooglePlayGameServices.Instance.Login(GooglePlayGameServices.E_Login.E_AtMain);
            FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_MULTIPLAYER,FlurryManager.MULTIPLAYER_PARAMETER_SOCIAL_GOOGLE, "Login From Multiplayer Main Menu");
            break;
        case E_POPUP_STATE.E_GOOGLE_LOGIN_ACHIEVEMENT:
			PopUpState = E_POPUP_STATE.E_PLEASEWAIT;
			// The setter above has already stored this value as the previous pop-up. Writing it
			// again keeps PreviousPopUp reporting which request started the login while
			// E_PLEASEWAIT is showing.
			m_PreviousPopUp = E_POPUP_STATE.E_GOOGLE_LOGIN_ACHIEVEMENT;
			GooglePlayGameServices.Instance.Login (GooglePlayGameServices.E_Login.E_AtMain);
		    break;
        case E_POPUP_STATE.E_GOOGLE_LOGIN_LEADERBOARD:
			PopUpState = E_POPUP_STATE.E_PLEASEWAIT;
			m_PreviousPopUp = E_POPUP_STATE.E_GOOGLE_LOGIN_LEADERBOARD;
			GooglePlayGameServices.Instance.Login(GooglePlayGameServices.E_Login.E_AtMain);
			break;
		case E_POPUP_STATE.E_TRYAGAIN:
			// E_TRYAGAIN stays open while a new quick game is requested.
			Multiplayer.Instance.CreateQuickGame();
			break;
		case E_POPUP_STATE.E_DOWNLOADFAILED:
			// Replaces the failure notice with the connection-check panel, restarts
			// AssetBundleManager's startTime from the current time and hides the progress text.
			PopUpState = E_POPUP_STATE.E_CHECKFORINTERNETCONNECTION;
			AssetBundleManager.Instance().startTime = Time.time;
			AssetBundleManager.Instance().downloadProgressText.gameObject.SetActive(false);

			break;
		case E_POPUP_STATE.E_WANTTODOWNLOAD:
			PopUpState = E_POPUP_STATE.E_NONE;
			GUIState = E_GUI_STATE.E_DOWNLOADERA;
			break;
			 
		case E_POPUP_STATE.E_EXIT:
			Application.Quit();
			break;

        case E_POPUP_STATE.E_IGNORE_TUTORIAL:

            // Yes keeps the current tutorial value and leaves the lab. canShowObjective becomes
            // true only when getTutorial returns 0.
            LabManager.instance.ChangeLabCameraState(LabManager.LAB_STATE.E_LabExit);
            PopUpState = E_POPUP_STATE.E_NONE;
            if (GameInfo.Instance().getTutorial() == 0)
            {
                GameInfo.Instance().canShowObjective = true;

            } else
            {
                GameInfo.Instance().canShowObjective = false;

            }
            break;
        case E_POPUP_STATE.E_VIDEOAD:
            PopUpState = E_POPUP_STATE.E_NONE;
            // Closes the pop-up first, then requests the video and logs the acceptance.
            AddsController.instance.ShowVideoAd();
            FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_ADS,FlurryManager.ADS_PARAMETER_VIDEO_ADS, "Yes");
            break;

    }
	}
	//Function for No Button Click
	public void OnConfirmationNoClick()
	{
		// Gives the shared No button its meaning. Most cases only close the pop-up, and values
		// without a case do nothing.
		switch (m_currentPopUpState) 
		{
		case E_POPUP_STATE.E_ABORTDOWNLOAD :
			PopUpState = E_POPUP_STATE.E_NONE;
			break;
		case E_POPUP_STATE.E_INSUFFICIENTDIAMONDS:	
			PopUpState = E_POPUP_STATE.E_NONE;
			break;
		case E_POPUP_STATE.E_NOTENOUGHCOINS:
			PopUpState = E_POPUP_STATE.E_NONE;
			break;
		case E_POPUP_STATE.E_NOTENOUGHDIAMONDFORERA:
			PopUpState = E_POPUP_STATE.E_NONE;
			break;
		case E_POPUP_STATE.E_WANTTOLOGINGOOGLE:
		case E_POPUP_STATE.E_GOOGLE_LOGIN_ACHIEVEMENT:
		case E_POPUP_STATE.E_GOOGLE_LOGIN_LEADERBOARD:
			PopUpState = E_POPUP_STATE.E_NONE;
			break;
		case E_POPUP_STATE.E_TRYAGAIN:
			PopUpState = E_POPUP_STATE.E_NONE;
			// Declining to retry closes the question and returns to the multiplayer screen.
			GUIState = E_GUI_STATE.E_MUTLIPLAYER;
			break;
		case E_POPUP_STATE.E_DOWNLOADFAILED:
			PopUpState = E_POPUP_STATE.E_NONE;
			// If m_infiniteObject is not active, the app quits. Otherwise the last downloading era
			// is cleared to E_NONE, the download is aborted, and the player returns to era
			// selection with the progress text hidden.
			if(!AssetBundleManager.Instance().m_infiniteObject.activeSelf) {
				Application.Quit();
			}
			else {
				AssetBundleManager.Instance().m_lastDownloadingEra = SectionManager.E_Era.E_NONE;
				AssetBundleManager.Instance().AbortDownload();
				// The pop-up is already E_NONE at this point, so this close hides nothing and only
				// sets m_PreviousPopUp to E_NONE.
				PopUpState = E_POPUP_STATE.E_NONE;
				GUIState = E_GUI_STATE.E_ERASELECTION;
				AssetBundleManager.Instance().downloadProgressText.gameObject.SetActive(false);
			}
			break;
			
		case E_POPUP_STATE.E_EXIT:
			PopUpState = E_POPUP_STATE.E_NONE;
			break;
		case E_POPUP_STATE.E_WANTTODOWNLOAD:
			PopUpState = E_POPUP_STATE.E_NONE;
			break;

        case E_POPUP_STATE.E_IGNORE_TUTORIAL:

            // No sets the tutorial value to 0 and reloads section 0 of the current era before
            // leaving the lab. The check below reads the value back, so canShowObjective comes out
            // true if getTutorial returns what was just set.
            GameInfo.Instance().setTutorial(0);
            SectionManager.Instance().loadEra(GameInfo.Instance().getEra(), SectionManager.E_Section.E_Section0);
            LabManager.instance.ChangeLabCameraState(LabManager.LAB_STATE.E_LabExit);
            PopUpState = E_POPUP_STATE.E_NONE;
            if (GameInfo.Instance().getTutorial() == 0)
            {
                GameInfo.Instance().canShowObjective = true;

            }
            else
            {
                GameInfo.Instance().canShowObjective = false;

            }
            break;
           case E_POPUP_STATE.E_MULTIPLAYERNOTIFICATION:
           case E_POPUP_STATE.E_MULTONMENUNOTIFICATION:
           case E_POPUP_STATE.E_NEWERANOTIFICATION:
            // The same cancel event is logged under the multiplayer Google-login parameter for all
            // three notification values, including the new-era one. The panel is then hidden by
            // hand.
            FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_MULTIPLAYER,FlurryManager.MULTIPLAYER_PARAMETER_SOCIAL_GOOGLE, "Canceled Login On Multiplayer Main Menu");
            m_notificationPopUp.SetActive(false);
            PopUpState = E_POPUP_STATE.E_NONE;
            break;
        case E_POPUP_STATE.E_VIDEOAD:
            PopUpState = E_POPUP_STATE.E_NONE;
            FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_ADS, FlurryManager.ADS_PARAMETER_VIDEO_ADS, "No");
            break;

    }
	}
	//Function for Ok Button Click
	public void OnOKClick()
	{
		// Gives the shared OK button its meaning from the current pop-up. E_CONGO has an empty
		// case, so OK leaves that pop-up open, and values not listed also do nothing.
		switch (m_currentPopUpState) {
		case E_POPUP_STATE.E_CONGO:
			break;
		case E_POPUP_STATE.E_PURCHASESUCCESS:
			{
				PopUpState = E_POPUP_STATE.E_NONE;
				// If the previous screen was not era selection, the current screen is entered
				// again, which hides it and shows it again. When Revival reports E_Death, revival
				// is entered first and then re-entered. For example, from E_DIAMONDS after a
				// death, diamonds is hidden, revival is shown, and then revival is hidden and
				// shown again, leaving m_previousState as E_REVIVAL.
				if(m_previousState != E_GUI_STATE.E_ERASELECTION)
				{
					if(Revival.instance.m_gamePlayState == Revival.GamePlayState.E_Death)
					{
						GUIState = E_GUI_STATE.E_REVIVAL;
					}
					GUIState = m_currentState;
				}
				else
				{
					GUIState = E_GUI_STATE.E_ERASELECTION;
				}
			}
			break;
		case E_POPUP_STATE.E_CHARACTERPURCHASESUCCESS:
			{
				PopUpState = E_POPUP_STATE.E_NONE;
			}
			break;
		
		case E_POPUP_STATE.E_PURCHASEFAILED:
			PopUpState = E_POPUP_STATE.E_NONE;
			// Entering the current screen again refreshes it and sets m_previousState to that same
			// screen.
			GUIState = m_currentState;
			break;
		case E_POPUP_STATE.E_DOWNLOADCOMPLETE:
			PopUpState = E_POPUP_STATE.E_NONE;
			GUIState = E_GUI_STATE.E_ERASELECTION;
			break;
		case E_POPUP_STATE.E_WANTTODOWNLOAD:
			PopUpState = E_POPUP_STATE.E_NONE;
			GUIState = E_GUI_STATE.E_ERASELECTION;
			break;
		case E_POPUP_STATE.E_NO_AD_AVAILABLE : 
		case E_POPUP_STATE.E_COMINGSOON:
			PopUpState = E_POPUP_STATE.E_NONE;
			break;
		case E_POPUP_STATE.E_SHARE_SUCCESS : 
			PopUpState = E_POPUP_STATE.E_NONE;
			break;
		case E_POPUP_STATE.E_NO_INTERNET:
			PopUpState = E_POPUP_STATE.E_NONE;
			// After the pop-up closes, the follow-up depends on the screen. On the update-check
			// screen, the game continues as in the E_GAME_UPDATE case if the bundle version equals
			// the last update version, and quits otherwise. The pop-up is then closed once more,
			// which only resets m_PreviousPopUp to E_NONE.
			if(GUIState == E_GUI_STATE.E_CHECK_UPDATE)
			{
				if(AssetBundleManager.Instance().version.Equals(GameInfo.Instance().getLastUpdateVersion()))
				{
					if (AssetBundleManager.Instance().useAssetBundle()) {
						// A bundle status of 1 for the current era leads to the loading screen,
						// and any other value leads to the download screen with the era image.
						// Either way, loadAssetBundle is then called for the E_Portal section.
						if(GameInfo.Instance().getAssetBundleStatus(GameInfo.Instance().getEra())==1)
							instance.GUIState = E_GUI_STATE.E_LOADING;
						else
						{
							instance.GUIState = E_GUI_STATE.E_DOWNLOADERA;
							DownloadProgress.instance.EraImage();
						}
						AssetBundleManager.Instance().loadAssetBundle(GameInfo.Instance().getEra(), SectionManager.E_Section.E_Portal);
					} else {
						AssetBundleManager.Instance().startGame();
					}
				}else{
					Application.Quit();
				}
				PopUpState = E_POPUP_STATE.E_NONE;
			}
			// This check also runs straight after the block above has switched from the update
			// check to E_DOWNLOADERA. In that case the previous screen is E_CHECK_UPDATE, so the
			// app quits when isFirstLaunch is true and otherwise stays on the download screen.
			if(GUIState == E_GUI_STATE.E_DOWNLOADERA) {
				if(AssetBundleManager.Instance().isDebug) {
					MyDebug.Log("hjhkj :: "+GameInfo.Instance().isFirstLaunch);
				}
				if(getPreviousGUIState() == E_GUI_STATE.E_ERASELECTION) {
					GUIState = E_GUI_STATE.E_ERASELECTION;
				} else if(GameInfo.Instance().isFirstLaunch) {
					Application.Quit();
				}
			}
			break;
		case E_POPUP_STATE.E_DOWNLOADERROR:
			PopUpState = E_POPUP_STATE.E_NONE;
			GUIState = E_GUI_STATE.E_ERASELECTION;
			break;
		// Each notification OK closes the pop-up, enters E_LOADING, records where loading should
		// lead and asks GameManager to reset the era. The next state is set after loading is
		// entered, so during EnableGUI for E_LOADING, including Loading.resetLoading, m_nextState
		// still holds its earlier value.
		case E_POPUP_STATE.E_ERANOTIFICATION:
			PopUpState = E_POPUP_STATE.E_NONE;
			GUIState = E_GUI_STATE.E_LOADING;
			setNextState(E_GUI_STATE.E_ERASELECTION);
			GameManager.instance.resetEraAfterNotification();
			break;

		case E_POPUP_STATE.E_CHARACTERNOTIFICATION:
			PopUpState = E_POPUP_STATE.E_NONE;
			// The flag is raised before the switch to loading, so it is already set while the
			// loading screen's entry step runs.
			m_isNotificationActive = true;
			GUIState = E_GUI_STATE.E_LOADING;
			setNextState(E_GUI_STATE.E_SHOP);
			GameManager.instance.resetEraAfterNotification();
			break;

                    case E_POPUP_STATE.E_POWERUPNOTIFICATION:
			PopUpState = E_POPUP_STATE.E_NONE;
			m_isNotificationActive = true;
			GUIState = E_GUI_STATE.E_LOADING;
			setNextState(E_GUI_STATE.E_POWERUP);
			GameManager.instance.resetEraAfterNotification();
			break;
                    case E_POPUP_STATE.E_MULTIPLAYERNOTIFICATION:
			PopUpState = E_POPUP_STATE.E_NONE;
			m_multiplayerNotification = true;
			GUIState = E_GUI_STATE.E_LOADING;
			setNextState(E_GUI_STATE.E_MAINMENU);
			GameManager.instance.resetEraAfterNotification();
			break;
                    case E_POPUP_STATE.E_NEWERANOTIFICATION:
			PopUpState = E_POPUP_STATE.E_NONE;
			GUIState = E_GUI_STATE.E_LOADING;
			setNextState(E_GUI_STATE.E_ERASELECTION);
			GameManager.instance.resetEraAfterNotification();
			break;
			
		case E_POPUP_STATE.E_MAINMENUTUT:
			// The overlay flag is cleared before the main menu is entered again, so the menu's
			// start-up check no longer picks E_MAINMENUTUT. Re-entering from E_MAINMENU hides and
			// shows the menu and runs MainMenu.init again.
			GameInfo.Instance().isMainMeunuOverlay = false;
			PopUpState = E_POPUP_STATE.E_NONE;
			GUIState = E_GUI_STATE.E_MAINMENU;
			break;
		
	case E_POPUP_STATE.E_VIDEOADREWARD:
				PopUpState = E_POPUP_STATE.E_NONE;
				GUIState = E_GUI_STATE.E_MAINMENU;
				break;
		case E_POPUP_STATE.E_AWARDED:
				// isAwarded is set before the main menu is entered again, so the menu's start-up
				// check moves on to the app-credit offer or the overlay if they apply. The setter
				// has already hidden m_ComingSoon, and the explicit hide repeats it. Diamonds rise
				// by 10, for example from 5 to 15.
				GameInfo.Instance ().isAwarded = true;
				PopUpState = E_POPUP_STATE.E_NONE;
				m_ComingSoon.SetActive(false);
				GameInfo.Instance().setDiamond(GameInfo.Instance().getDiamond()+10);
				GUIState = E_GUI_STATE.E_MAINMENU;
			
			break;
                    case E_POPUP_STATE.E_GAME_UPDATE:
			// Continues start-up. With asset bundles, the era's bundle status chooses the loading
			// or download screen and the E_Portal section is loaded; without them, startGame is
			// called. If loading was entered, its entry step has already closed this pop-up, and
			// the close below only sets m_PreviousPopUp to E_NONE.
			if (AssetBundleManager.Instance().useAssetBundle()) {
				if(GameInfo.Instance().getAssetBundleStatus(GameInfo.Instance().getEra())==1)
					instance.GUIState = E_GUI_STATE.E_LOADING;
				else
				{
					instance.GUIState = E_GUI_STATE.E_DOWNLOADERA;
					DownloadProgress.instance.EraImage();
				}
				AssetBundleManager.Instance().loadAssetBundle(GameInfo.Instance().getEra(), SectionManager.E_Section.E_Portal);
			} else {
				AssetBundleManager.Instance().startGame();
			}
			PopUpState = E_POPUP_STATE.E_NONE;
			break;
		}
	}
	
	public void OnCancelClick()
	{
		// Handles Cancel for the waiting, room-failure and sharing pop-ups. Any other pop-up is
		// left as it is.
		switch (m_currentPopUpState) {
		case E_POPUP_STATE.E_WAITINGFORPLAYER:
                            // Cancelling the wait leaves the real-time room, marks the multiplayer
                            // setup as failed with its progress reset to 0, logs the cancel and
                            // swaps in the room-setup-failed notice. That notice's own Cancel case
                            // below returns to the multiplayer screen.
                            GooglePlayGames.PlayGamesPlatform.Instance.RealTime.LeaveRoom();
			Multiplayer.Instance.e_GameState = Multiplayer.E_GameState.E_SetupFailed;
			Multiplayer.Instance.mRoomSetupProgress = 0.0f;
			PopUpState = E_POPUP_STATE.E_ROOMSETUPFAILED;
                FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_MULTIPLAYER, FlurryManager.MULTIPLAYER_PARAMETER_WAITING_FOR_OPPONENT,"Cancel");
		
			break;
		case E_POPUP_STATE.E_ROOMSETUPFAILED:
			// Unlike most handlers, this one switches screen before it closes the pop-up.
			GUIState = E_GUI_STATE.E_MUTLIPLAYER;
			PopUpState = E_POPUP_STATE.E_NONE;
			break;
		case E_POPUP_STATE.E_SHARING:
			PopUpState = E_POPUP_STATE.E_NONE;
			break;
		}
	}
	void AcceptInvitation()
	{
	}
	void RejectInvitation()
	{
		// Closes the invitation and shows the pop-up that was open before it.
		PopUpState = PreviousPopUp();
	}

	public void setNextState(E_GUI_STATE _State) {
		m_nextState = _State;
	}
	public E_GUI_STATE getNextState() {
		return m_nextState;
	}
	public E_POPUP_STATE getPopUpState() {
		return m_currentPopUpState;
	}
	/*
	 * Event CallBack Functions Ended
	 */
	
	public void returnTomult()
	{
		// Ends a failed or finished multiplayer session and then always closes the pop-up. A
		// Google login failure only resets the game state to E_None. A connection error, or
		// leaving the multiplayer game-over screen, returns through GameManager, using the lab
		// variant when the state is E_LabDisconnected, and then marks the state E_Connected and
		// leaves the room.
		if(m_currentPopUpState == E_POPUP_STATE.E_GOOGLELOGINFAIL)
		{
			Multiplayer.Instance.e_GameState = Multiplayer.E_GameState.E_None;
		}
		else if(m_currentPopUpState == E_POPUP_STATE.E_ERROR || m_currentState == E_GUI_STATE.E_MULTIPLAYERGAMEOVER)
		{
			if(Multiplayer.Instance.e_GameState == Multiplayer.E_GameState.E_LabDisconnected)
			{
				GameManager.instance.OnMultiplayerLabReturn();
			}
			else
			{
				GameManager.instance.OnMultiplayerReturn();
			}
			Multiplayer.Instance.e_GameState = Multiplayer.E_GameState.E_Connected;
                    GooglePlayGames.PlayGamesPlatform.Instance.RealTime.LeaveRoom();
		}
		PopUpState = E_POPUP_STATE.E_NONE;
	}
	
	public void doNothing()
	{
	}

	//Function to return the current GUI State
	public E_GUI_STATE getCurrentGUIState() {
		return m_currentState;
	}
	//Function to return the previous GUI State
	public E_GUI_STATE getPreviousGUIState() {
		return m_previousState;
	}
	
	void AppCreditCollected()
	{
		// Both are added: setTotalCoins adds 30000 to the total, and diamonds go up by 200, for
		// example 15 becomes 215.
		GameInfo.Instance().setTotalCoins(30000);
		GameInfo.Instance().setDiamond(GameInfo.Instance().getDiamond()+200);
		GameManager.instance.m_Notification = true;
		// The collected flag is set and saved before the overlay is shown, so the main menu's
		// start-up check will not offer the app credit again.
		GameInfo.Instance().isAppCreditCollected = true;
		GameInfo.Instance().saveData();
		PopUpState = E_POPUP_STATE.E_MAINMENUTUT;
	}
	//Function to return the previou Pop up
	public E_POPUP_STATE PreviousPopUp()
	{
		return m_PreviousPopUp;
	}
	
	//Function to set the Previous PopUp
	public void SetPreviousPopUp(E_POPUP_STATE state_)
	{
		m_PreviousPopUp = state_;
	}
	
	public void FBShare()
	{
		// Shares only when a network is reachable, and shows the no-internet notice otherwise. If
		// the player is logged in to Facebook, the feed is opened; if not, login is started
		// instead. Each path logs under the social event when the multiplayer state is E_None and
		// under the multiplayer event otherwise.
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
		if (FB.IsLoggedIn)
		{
			FBManager.Instance().CallFBFeed();
			if(Multiplayer.Instance.e_GameState == Multiplayer.E_GameState.E_None)
			{
				FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_SOCIAL,FlurryManager.SOCIAL_PARAMETER_FACEBOOK,"FB_Post_Through_LevelComplete");
			}
			else{
				FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_MULTIPLAYER,FlurryManager.MULTIPLAYER_PARAMETER_SOCIAL_FACEBOOK,"FB_Post_Through_LevelComplete");
			}
		}
		else
		{
			FBManager.Instance().CallFBLogin();
			if(Multiplayer.Instance.e_GameState == Multiplayer.E_GameState.E_None)
			{
				FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_SOCIAL,FlurryManager.SOCIAL_PARAMETER_FACEBOOK ,"FB_Login_Through_LevelComplete_Share_Pop-up");
			}
			else{
				FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_MULTIPLAYER,FlurryManager.MULTIPLAYER_PARAMETER_SOCIAL_FACEBOOK,"FB_Login_Through_LevelComplete_Share_Pop-up");
			}
		}
		}else{
			instance.PopUpState = E_POPUP_STATE.E_NO_INTERNET;
		}
	}
	
	public void GooglePlusShare()
	{
		// Follows the same shape as FBShare. When the player is not signed in, the login attempt
		// is logged first, then authentication is requested. Only a successful result shares, sets
		// isGLoggedIn and logs both the post and the login; a failed result does nothing further.
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
		if(Social.localUser.authenticated)
		{
			GooglePlusPlugin.nativeShare("Hurrah! I just ran a marathon in Time Runner! Try and outrun me if you can.");
			if(Multiplayer.Instance.e_GameState == Multiplayer.E_GameState.E_None)
			{
				FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_SOCIAL,FlurryManager.SOCIAL_PARAMETER_GOOGLEPLUS,"G+_Post_Through_LevelComplete");
			}
			else{
				FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_MULTIPLAYER,FlurryManager.MULTIPLAYER_PARAMETER_SOCIAL_GOOGLE,"G+_Post_Through_LevelComplete");
			}
		}
		else
		{
			if(Multiplayer.Instance.e_GameState == Multiplayer.E_GameState.E_None)
			{
				FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_SOCIAL,FlurryManager.SOCIAL_PARAMETER_GOOGLEPLUS,"G+_Login_Through_LevelComplete_Share_Pop-up");
			}
			else{
				FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_MULTIPLAYER,FlurryManager.MULTIPLAYER_PARAMETER_SOCIAL_GOOGLE,"G+_Login_Through_LevelComplete_Share_Pop-up");
			}
			Social.localUser.Authenticate((bool success) => 
			                              {
					if(success)
					{
						GooglePlusPlugin.nativeShare("Hurrah! I just ran a marathon in Time Runner! Try and outrun me if you can.");
						GameInfo.Instance().isGLoggedIn = true;
						// The multiplayer state is read when the callback runs, which can differ
						// from the state at the moment sharing began.
						if(Multiplayer.Instance.e_GameState == Multiplayer.E_GameState.E_None)
						{
							FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_SOCIAL,FlurryManager.SOCIAL_PARAMETER_GOOGLEPLUS,"G+_Post_Through_LevelComplete");
							FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_SOCIAL,FlurryManager.SOCIAL_PARAMETER_GOOGLEPLUS,"G+_Login_Success");
						}
						else{
							FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_MULTIPLAYER,FlurryManager.MULTIPLAYER_PARAMETER_SOCIAL_GOOGLE,"G+_Post_Through_LevelComplete");
							FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_MULTIPLAYER,FlurryManager.MULTIPLAYER_PARAMETER_SOCIAL_GOOGLE,"G+_Login_Success");
						}
					}
				});
		}
		}else{
			instance.PopUpState = E_POPUP_STATE.E_NO_INTERNET;
		}
	}

        /// <summary>
        /// true shows the tips object and, if the list is not empty, writes one tip chosen at
        /// random. With integer arguments, Random.Range excludes the upper bound, so with 4 tips
        /// the index is 0 to 3. With an empty list the object is shown with whatever text it
        /// already had. false only hides it.
        /// </summary>
        public void updateTips(bool m_isUpdate = true)
        {
            if (m_isUpdate)
            {
                m_tipsManager.SetActive(m_isUpdate);
                if (AssetBundleManager.Instance().m_tips.Count > 0)
                {
                    int index = UnityEngine.Random.Range(0, AssetBundleManager.Instance().m_tips.Count);
                    m_tipsManager.GetComponent<tk2dTextMesh>().text = AssetBundleManager.Instance().m_tips[index];
                }
            }
            else
            {
                m_tipsManager.SetActive(m_isUpdate);
            }
        }
    }
