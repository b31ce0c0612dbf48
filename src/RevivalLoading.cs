/*
 * Runs the revival popup shown after the player dies. OnEnable picks which panel to show and fills
 * in the diamond and coin totals and the revival price. The click handlers pay for a revival, ask
 * for a rewarded video, or give up and go to the game-over screen. The price is 2 raised to
 * GameInfo's revival count, so it doubles with each counted revival. Diamond, video and automatic
 * revivals all run the same camera, game-state, GUI and chase-character sequence, and Update polls
 * Revival's auto-revival flag so another component can trigger a free revival.
 */
using UnityEngine;

public class RevivalLoading : MonoBehaviour {
	public static RevivalLoading instance = null;
	public static Vector2      _clipTopRight= new Vector2(1,1);
	public static float        timer = 0f;

	public tk2dTextMesh        m_topframeDiamondtext;
	public tk2dTextMesh        m_topframeCoinText;
	public tk2dTextMesh        m_revivalAdDiamondtext;
	public tk2dTextMesh        m_revivalDiamondtext;
	/// <summary>
	/// Price computed by the last diamondClick, kept between the balance check and the deduction.
	/// </summary>
	int                        noofdiamonds;   
	public GameObject          m_revivalWithAd;
	public GameObject          m_revivalWithoutAd;
	public GameObject          m_revivalTutorial;

	/// <summary>
	/// Counts showings of the ad panel; once it passes 1, m_showVideoAd is cleared, and nothing
	/// here resets either field.
	/// </summary>
	public int     m_revivalVideoAdCounter = 0;
	public bool    m_showVideoAd = true;

	void Start () {
	}

	void Awake(){
		instance = this;
	}

	void Update () {

		// The flag is cleared before AutoRevival runs, so each request revives once rather than
		// every frame.
		if(Revival.instance.m_isAutoRevival)
		{
			Revival.instance.m_isAutoRevival = false;
			AutoRevival ();
		}
			
	}

	void OnEnable () {
		// Panels are switched only when the tutorial flag is 0; otherwise they keep whatever state
		// they already had.
		if(GameInfo.Instance().getTutorial() == 0){
			if(m_showVideoAd)
			{
				m_revivalWithAd.SetActive(true);
				m_revivalWithoutAd.SetActive(false);
				m_revivalTutorial.SetActive(false);
				m_revivalVideoAdCounter++;
				// Trace: the first showing sets the counter to 1 and keeps the ad. The second sets
				// it to 2, still shows the ad and clears the flag. The third takes the else
				// branch.
				if(m_revivalVideoAdCounter>1)
					m_showVideoAd = false;
			}else{
				m_revivalWithAd.SetActive(false);
				m_revivalWithoutAd.SetActive(true);
				m_revivalTutorial.SetActive(false);
			}
		}else{
		}

		m_topframeDiamondtext.text = "" + GameInfo.Instance().getDiamond();
		// The price label is (int)2^count, so count 0 shows 1, count 1 shows 2 and count 2 shows
		// 4.
		m_revivalDiamondtext.text = "" + (int)Mathf.Pow(2,GameInfo.Instance().getCountForRevival());
		m_revivalAdDiamondtext.text = "" + (int)Mathf.Pow(2,GameInfo.Instance().getCountForRevival());
		m_topframeCoinText.text = "" + GameInfo.Instance().getTotalCoins();
	}


	void diamondClick () {
		noofdiamonds = (int)Mathf.Pow(2,GameInfo.Instance().getCountForRevival());
		if(GameInfo.Instance().getDiamond() >= noofdiamonds)
		{
			// The analytics label uses the count before the increment below: 1 logs the
			// first-revival parameter, 2 the second, and any other value, 0 included, the general
			// one.
			if(GameInfo.Instance().getCountForRevival() == 1)
			{
					FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_REVIVAL,FlurryManager.REVIVAL_PARAMETER_FIRST,"Diamond");
			}else if(GameInfo.Instance().getCountForRevival() == 2)
			{
					FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_REVIVAL,FlurryManager.REVIVAL_PARAMETER_SECOND,"Diamond");
			}
			else
			{
				FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_REVIVAL,FlurryManager.REVIVAL_PARAMETER_COUNTREVIVAL,"Using Diamond");
			}
			// From here the sequence matches AutoRevival and videoAdSuccess: god mode is set
			// before transition, and the player's current platform object is handed to Revival.
			CameraMovement.instance.moveCameraCenter();
			CameraMovement.instance.moveCameraForward (0f);
			CameraMovement.instance.changeCameraFocal(0);
			Revival.instance.ChangeGamePlayState(Revival.GamePlayState.E_GodMode);
			Revival.instance.AnimFlag = true;
			Achievements.Instance().m_playerRevived = true;

			// With the tutorial on, the revival is free and the count does not grow, so the next
			// price stays the same.
			if (GameInfo.Instance ().getTutorial () == 0) 
			{
				GameInfo.Instance ().setDiamond (GameInfo.Instance ().getDiamond () - noofdiamonds);
				GameInfo.Instance ().setCountForRevival (GameInfo.Instance ().getCountForRevival () + 1);
			}
			GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NONE;
			Revival.instance.ChangeGamePlayState( Revival.GamePlayState.E_Transition);
			CameraFade.instance.setFadeSpeed(100f);
			CameraFade.instance.fadeIn(true);
			GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_INGAME_HUD;
			ChaseController.instance.changeAnimationState(ChaseController.AnimStates.E_BTTRUN,true);
			Revival.instance.objct = PlayerController.instance.getPlatformObject().gameObject;
			ChaseController.instance.resetBttLerp();
			ChaseController.instance.enableDisableCharComponents(true);
		}else
		{
			// With too few diamonds, nothing is spent and only the insufficient-diamonds popup is
			// raised.
			GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_INSUFFICIENTDIAMONDS;
		}
	}

	/// <summary>
	/// Same revival sequence as diamondClick, but with no cost, no count change and no achievement
	/// flag.
	/// </summary>
	void AutoRevival () {
		CameraMovement.instance.moveCameraCenter();
		CameraMovement.instance.moveCameraForward (0f);
		CameraMovement.instance.changeCameraFocal(0);
		Revival.instance.ChangeGamePlayState(Revival.GamePlayState.E_GodMode);
		Revival.instance.AnimFlag = true;
		GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NONE;
		Revival.instance.ChangeGamePlayState( Revival.GamePlayState.E_Transition);
		CameraFade.instance.setFadeSpeed(100f);
		CameraFade.instance.fadeIn(true);
		GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_INGAME_HUD;
		ChaseController.instance.changeAnimationState(ChaseController.AnimStates.E_BTTRUN,true);
		Revival.instance.objct = PlayerController.instance.getPlatformObject().gameObject;
		ChaseController.instance.resetBttLerp();
		ChaseController.instance.enableDisableCharComponents(true);

	}

	void skipClick () {
		// TutorialTextScript reads and clears this flag in its OnEnable to hide all hints again.
		if(m_revivalTutorial.activeSelf)
		{
			Revival.instance.m_ResetTutorialText = true;
		}
		Revival.instance.ChangeGamePlayState( Revival.GamePlayState.E_NONE);
		GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NONE;
		// Resetting the count makes the next revival cost 2^0 = 1 diamond.
		GameInfo.Instance().setCountForRevival(0);
		GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_GAMEOVER;
		Revival.instance.pausebutton.SetActive(true);
		CameraMovement.instance.moveCameraCenter();

		SoundManager.instance.pauseBg ();
		SoundManager.instance.playeSfxSound ("gameover", 0.5f, false);
	}

	void videoAdClick () {
		if (GameInfo.Instance().getCountForRevival() == 1)
		{
				FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_REVIVAL,FlurryManager.REVIVAL_PARAMETER_FIRST,"Video");
		}else if(GameInfo.Instance().getCountForRevival() ==2)
		{
				FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_REVIVAL,FlurryManager.REVIVAL_PARAMETER_SECOND,"Video");
		}
		// The revival is not granted here; when no video is ready, only a popup is raised.
		if(AddsController.instance.isVideoAdAvailable())
		{
			AddsController.instance.AdColonyV4VC();
		}else{
			GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NO_AD_AVAILABLE;
		}
	}

	/// <summary>
	/// Unlike diamondClick, this increments the revival count whether or not the tutorial is on, so
	/// the next diamond price doubles.
	/// </summary>
	public void videoAdSuccess () {
			CameraMovement.instance.moveCameraCenter();
			CameraMovement.instance.moveCameraForward (0f);
			CameraMovement.instance.changeCameraFocal(0);
			Revival.instance.ChangeGamePlayState(Revival.GamePlayState.E_GodMode);
			Revival.instance.AnimFlag = true;
			Achievements.Instance().m_playerRevived = true;
			GameInfo.Instance().setCountForRevival(GameInfo.Instance().getCountForRevival() + 1);
			GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NONE;
			Revival.instance.ChangeGamePlayState( Revival.GamePlayState.E_Transition);
			CameraFade.instance.setFadeSpeed(100f);
			CameraFade.instance.fadeIn(true);
			GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_INGAME_HUD;
			ChaseController.instance.changeAnimationState(ChaseController.AnimStates.E_BTTRUN,true);
			Revival.instance.objct = PlayerController.instance.getPlatformObject().gameObject;
			ChaseController.instance.resetBttLerp();
			ChaseController.instance.enableDisableCharComponents(true);
	}

}
