/*
 * Handles the pause screen's buttons and its banner ad. ResumeGame returns to the in-game HUD
 * through a countdown. MainMenu_ and replayclick run the same teardown of the current run and
 * reload section 0 of the current era's asset bundle when asset bundles are in use. Both then pass
 * through the loading state, which moves on to the main menu or to a replay.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    public static PauseMenu instance = null;
    public tk2dTextMesh m_Menu;
    public tk2dTextMesh m_Replay;
    public tk2dTextMesh m_Resume;

    void Awake()
    {
        instance = this;
    }

	void Start () 
	{
	
	}

	void Update () {
	
	}

    void OnEnable()
    {
        // The banner is shown only when ads are on, but OnDisable hides it on every disable.
        if (AddsController.instance.showAds == true)
        {
            AddsController.instance.showBottomBannerAd();
        }
    }

    void OnDisable(){
        AddsController.instance.AdMobHide();
    }
    public void MainMenu_()
    {
        InGameUi.instance.SetcountDownTimer();
        InGameUi.resumeflag = false;
        PowerUpController.instance.deactivatePowerUp();
		AssetBundleManager.Instance().m_follow.SetActive(false);
        CameraMovement.instance.reset();
        PlayerController.instance.reset();
        InfiniteObjectGenerator.instance.reset();
        InfiniteObjectManager.instance.clearChildObjects();
        InfiniteObjectHistory.instance.saveObjectsReset();
        if (AssetBundleManager.Instance().useAssetBundle())
        {
			AssetBundleManager.Instance().loadAssetBundle(GameInfo.Instance().getEra(), SectionManager.E_Section.E_Section0);
        }
        // The loading state is set first and the target is queued with setNextState, so the menu
        // is reached through loading.
        GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_LOADING;
        GUIStateManager.instance.setNextState(GUIStateManager.E_GUI_STATE.E_MAINMENU);
        InfiniteSetManager.Instance().reset();
        GameInfo.Instance().setCountForRevival(0);
        InputController.instance.groundFlag = false;
        // Only this path sets the gameplay state to E_NONE; replayclick does not make this call.
        Revival.instance.ChangeGamePlayState(Revival.GamePlayState.E_NONE);
        // Restores the jump height to 21 for the next run, as replayclick also does.
        PlayerController.instance.jumpHeight = 21f;
        Revival.instance.reset();
        SoundManager.instance.pauseBg();
    }


	
    public void ResumeGame()
    {
        InGameUi.instance.SetcountDownTimer();
        GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_INGAME_HUD;
        Revival.instance.ChangeGamePlayState(Revival.GamePlayState.E_Countdown);
        // Marks that the HUD was entered from pause, alongside the countdown state set above.
        InGameUi.instance.m_stateFromPause = true;
    }

    void replayclick()
    {

		InGameUi.instance.SetcountDownTimer();
        InGameUi.resumeflag = false;
        PowerUpController.instance.deactivatePowerUp();
        AssetBundleManager.Instance().m_follow.SetActive(false);
        CameraMovement.instance.reset();
        PlayerController.instance.reset();
        InfiniteObjectGenerator.instance.reset();
        InfiniteObjectManager.instance.clearChildObjects();
        InfiniteObjectHistory.instance.saveObjectsReset();

        if (AssetBundleManager.Instance().useAssetBundle())
        {
			AssetBundleManager.Instance().loadAssetBundle(GameInfo.Instance().getEra(), SectionManager.E_Section.E_Section0);
		}    
        GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_LOADING;
        GUIStateManager.instance.setNextState(GUIStateManager.E_GUI_STATE.E_REPLAY);
        InfiniteSetManager.Instance().reset();
        GameInfo.Instance().setCountForRevival(0);
        InputController.instance.groundFlag = false;
        PlayerController.instance.jumpHeight = 21f;
        Revival.instance.reset();
        SoundManager.instance.pauseBg();
    }


}
