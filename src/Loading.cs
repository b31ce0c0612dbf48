/*
 * Fills a clipped loader sprite from left to right with the asset bundle download progress, and
 * when loading ends moves the GUI to the state queued with setNextState. resetLoading must be
 * called first, since it fetches the sprite and clips it to zero width; Update writes to the
 * sprite only after that.
 */
using UnityEngine;

public class Loading : MonoBehaviour {

	public static Loading instance;
	public GameObject Loader;
	tk2dClippedSprite m_Sprite;
	
	private Vector2 _clipTopRight = new Vector2(1,1);
	
	// Use this for initialization
	void Awake()
	{
	   instance = this;	
	}
	
	void Start () {
		
	}
	
	public void resetLoading()
	{
		m_Sprite = Loader.GetComponent<tk2dClippedSprite>();
		m_Sprite.clipTopRight = new Vector2(0,1);
		if(AssetBundleManager.Instance().isDebug)
		{
			MyDebug.Log("@@@@@@@@@@@@Clip: "+m_Sprite.clipTopRight);
		}
	}
	
	
	// Update is called once per frame
	void Update () {
		
		 // Progress becomes the clip's x, so 0.5 shows the left half of the sprite.
		 _clipTopRight = new Vector2(AssetBundleManager.Instance().getDownloadProgress(),1);
		
		if(m_Sprite != null)
		m_Sprite.clipTopRight = _clipTopRight;
	}
	
	public void CallbackLoadingComplete()
	{
		GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NONE;
		// Replay and in-game states run their callback and clear the queued state, so the GUIState
		// set below is E_NONE. Menu-type states do the same unless a notification is active, in
		// which case the queued state is kept and becomes GUIState. Any other state is applied
		// directly.
		switch(GUIStateManager.instance.getNextState())
		{
			case GUIStateManager.E_GUI_STATE.E_INGAME_HUD:
				{
					MainMenu.instance.play_Button_Click();
					GUIStateManager.instance.setNextState(GUIStateManager.E_GUI_STATE.E_NONE);
				}break;
			case GUIStateManager.E_GUI_STATE.E_REPLAY:
				{
					GameManager.instance.OnReplayCallBack();
					GUIStateManager.instance.setNextState(GUIStateManager.E_GUI_STATE.E_NONE);

				}break;
			//insert the state that need to move to mainmenu in menu
			case GUIStateManager.E_GUI_STATE.E_SHOP:
			case GUIStateManager.E_GUI_STATE.E_POWERUP:
			case GUIStateManager.E_GUI_STATE.E_COINS:
			case GUIStateManager.E_GUI_STATE.E_DIAMONDS:
			case GUIStateManager.E_GUI_STATE.E_MUTLIPLAYER:
			case GUIStateManager.E_GUI_STATE.E_MAINMENU:
			{
                if (!GUIStateManager.instance.m_isNotificationActive)
                {
                    GameManager.instance.OnMenuLabCallback();
                    GUIStateManager.instance.setNextState(GUIStateManager.E_GUI_STATE.E_NONE);
                }
			}break;
		}
        // Cleared only after the switch has read it.
        GUIStateManager.instance.m_isNotificationActive = false;
		GUIStateManager.instance.GUIState = GUIStateManager.instance.getNextState();
		GUIStateManager.instance.setNextState(GUIStateManager.E_GUI_STATE.E_NONE);
	}
   	public Vector2 clipTopRight
	{
		get
		{
			return _clipTopRight;
		}
		set
		{
			if (value != _clipTopRight)
			{
				_clipTopRight = new Vector2(value.x, value.y);
			}
		}
	}
}
