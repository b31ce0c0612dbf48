/*
 * Drives the shop screen. Each frame it copies the coin and diamond totals into its labels, and
 * its click handlers only switch GUIStateManager states or hand off to GameManager or
 * EraSelection.
 */
using UnityEngine;

public class ShopMenu : MonoBehaviour {
	public static ShopMenu instance = null;
	
	public Vector3      m_MenuPosition;
	public tk2dTextMesh m_Diamonds;
	public tk2dTextMesh m_Coins;
	public GameObject   m_Notification;
	public GameObject   m_BackToRevivalButton;
	void Start () {
	}
	
	void Awake() {
		instance = this;
	}
	
	void OnEnable () {
		// The back-to-revival button is shown only when the shop opens while Revival is in the
		// death state.
		if(Revival.instance.m_gamePlayState == Revival.GamePlayState.E_Death){
			m_BackToRevivalButton.SetActive(true);
		}else{
			m_BackToRevivalButton.SetActive(false);
		}
		GameManager.instance.m_Notification = true;
	}
	
	void Update () {
		m_Coins.text    = GameInfo.Instance().getTotalCoins().ToString();
		m_Diamonds.text = GameInfo.Instance().getDiamond().ToString();
	}
	
	void OnPowerUpClick(){
		GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_POWERUP;
		PowerUp.m_powerUpFlag = true;
	}
	
	void OnMainMenuClick(){
		AddsController.instance.AdMobHide();
		// The return path depends on whether the asset bundle manager's lab object is active.
		if (!AssetBundleManager.Instance ().m_lab.activeSelf) {
			GameManager.instance.OnMainMenuClick();
		} else {
			EraSelection.instance.BackToMenu();
		}
	}
	
	void InsufficientCoins(){
		// Closes any popup before returning to the main menu.
		GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NONE;
		GUIStateManager.instance.GUIState   = GUIStateManager.E_GUI_STATE.E_MAINMENU;
	}
	
	void OnCoinFrameClick () {
		GUIStateManager.instance.GUIState   = GUIStateManager.E_GUI_STATE.E_COINS;
	}
	
	void OnDiamondFrameClick () {
		GUIStateManager.instance.GUIState   = GUIStateManager.E_GUI_STATE.E_DIAMONDS;
	}
	
	void BackToRevival(){
		GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NONE;
		GUIStateManager.instance.GUIState   = GUIStateManager.E_GUI_STATE.E_REVIVAL;
	}
}
