/*
 * Runs the credits screen. On enable it starts the menu-frame tween, starts the looping "Credit"
 * scroll tween and fills in the diamond count, coin count and version label. When a scroll pass
 * completes, OnScroolingcomlete moves the text to a fixed position and replays the tween.
 * Disabling the screen puts the menu frame back at its recorded position.
 */
using UnityEngine;

public class Credits : MonoBehaviour
{		
		public GameObject m_ScollingScreens;
		public tk2dTextMesh m_VersionName;
		public tk2dTextMesh m_DiamondCount;
		public tk2dTextMesh m_CoinCount;
		public GameObject m_MenuFrame;
		Vector3 m_MainMenuFramePos;

		// Use this for initialization
		void Start ()
		{
				// Unity calls OnEnable before Start on the first activation, so the position is
				// recorded after MenuFrameTransition has already been asked to play once.
				m_MainMenuFramePos = m_MenuFrame.transform.position;
		}

		void OnEnable ()
		{
				MyDebug.Log ("Start scrolling");
				MenuFrameTransition ();
				iTweenEvent.GetEvent (m_ScollingScreens, "Credit").Play ();
				m_DiamondCount.text = GameInfo.Instance ().getDiamond ().ToString ();
				m_CoinCount.text = GameInfo.Instance ().getTotalCoins ().ToString ();
				m_ScollingScreens.transform.localPosition = new Vector3 (0.0f, 8.7f, 33.0f);
				m_VersionName.text = "Version Number : " + AssetBundleManager.Instance ().version;
		}

		void OnDisable ()
		{	
				MyDebug.Log ("stop scrolling");
				MenuFrameReset ();
		}

		// Update is called once per frame
		void Update ()
		{

		}

		public void OnScroolingcomlete ()
		{
				// Moves the scroll back to a fixed position and replays the tween, so the credits
				// keep looping while the screen is shown.
				m_ScollingScreens.transform.localPosition = new Vector3 (0.0f, -830.2435f, 33.0f);
				iTweenEvent.GetEvent (m_ScollingScreens, "Credit").Play ();

		}

		public void MenuFrameReset ()
		{
				m_MenuFrame.transform.position = m_MainMenuFramePos;

		}

		public void MenuFrameTransition ()
		{
				iTweenEvent.GetEvent (m_MenuFrame, "MenuFrameMoveTo").Play ();
		}

		public void OnMenuClick ()
		{
				// The tween is stopped and the scroll is reset to the position OnEnable uses
				// before the screen leaves.
				iTweenEvent.GetEvent (m_ScollingScreens, "Credit").Stop ();
				m_ScollingScreens.transform.localPosition = new Vector3 (0.0f, 8.7f, 33.0f);
				GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_MAINMENU;
		}
	
}
