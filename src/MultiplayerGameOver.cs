/*
 * Multiplayer game-over screen. On enable it shows winner or loser art and pauses the background
 * music. It also stops camera following, fills both players' name, score, distance and coin texts
 * from Multiplayer, and plays the frame slide-in tweens and a game-over sound. The texts are
 * refreshed again when Multiplayer raises OnGameOver or sets mIsFirstTimeWinner. On disable the
 * frames go back to the positions captured in Start, so the next showing slides in again.
 */
using UnityEngine;

public class MultiplayerGameOver : MonoBehaviour {
	
	private static MultiplayerGameOver m_instance = null;
	Vector3 m_TopFramePos;
	Vector3 m_LeftFramePos;
	Vector3 m_RightframePos;
	
	public GameObject m_Topframe;
	public GameObject m_LeftFrame;
	public GameObject m_RightFrame;
	
	public GameObject mWinner;
	public GameObject mLoser;
	
	public tk2dTextMesh m_MyName;
	public tk2dTextMesh m_OpponentName;
	
	public tk2dTextMesh m_MyScore;
	public tk2dTextMesh m_OpponentScore;
	
	public tk2dTextMesh m_MyDistance;
	public tk2dTextMesh m_OpponentDistance;
	
	public tk2dTextMesh m_MyCoins;
	public tk2dTextMesh m_OpponentCoins;

	
	// Use this for initialization
	void  Start ()
	{
		
		// Captured before any tween runs, so Resetpannel can restore the frames' starting layout.
		m_TopFramePos = m_Topframe.transform.position;
		m_LeftFramePos = m_LeftFrame.transform.position;
		m_RightframePos = m_RightFrame.transform.position;
		
		// Removed in OnDestroy, so the static event does not keep this object referenced.
		Multiplayer.OnGameOver  += SetVariables;
	}
	
	void OnDestroy()
	{
		Multiplayer.OnGameOver -= SetVariables;
	}
	
	void Update()
	{
		// Clearing the flag here makes the refresh happen once each time it is set.
		if (Multiplayer.Instance.mIsFirstTimeWinner )
		{	
			Multiplayer.Instance.mIsFirstTimeWinner = false;
			SetVariables();
		}
		
		
		
	}
	
	public void PannelTransition()
	{
	
		
		// Each frame needs an iTweenEvent with exactly this name.
		iTweenEvent.GetEvent(m_Topframe, "TopFrameMoveTo").Play();
		iTweenEvent.GetEvent(m_LeftFrame, "LeftFrameMoveTo").Play();
		iTweenEvent.GetEvent(m_RightFrame, "RightFrameMoveTo").Play();
	}
	
	public void Resetpannel()
	{
		m_Topframe.transform.position = m_TopFramePos;
		m_LeftFrame.transform.position = m_LeftFramePos;
		m_RightFrame.transform.position = m_RightframePos;
	}
	
	
	
	void OnEnable()
	{
		if (Multiplayer.Instance.mIsWinner == true)
		{
			mWinner.SetActive(true);
			mLoser.SetActive(false);
		}
		else
		{
			mWinner.SetActive(false);
			mLoser.SetActive(true);
		}
		SoundManager.instance.pauseBg();
		// remove camera following
		CameraMovement.instance.m_currCameraState = CameraMovement.CAMERA_STATE.NONE;
		
		m_MyName.text = Multiplayer.Instance.mMyName.ToString();
		m_OpponentName.text = Multiplayer.Instance.mOpponentName.ToString();
		
		m_MyScore.text = Multiplayer.Instance.mMyScore.ToString();
		m_OpponentScore.text = Multiplayer.Instance.mOpponentScore.ToString();
		
		m_MyDistance.text = Multiplayer.Instance.mMyDistance.ToString();
		m_OpponentDistance.text = Multiplayer.Instance.mOpponentDistance.ToString();
		
		m_MyCoins.text = Multiplayer.Instance.mMyCoins.ToString();
		m_OpponentCoins.text = Multiplayer.Instance.mOpponentCoins.ToString();
		
		
		
		
		PannelTransition();
		
		SoundManager.instance.playeSfxSound("gameover",0.5f,false);
	}
	
	void OnDisable()
	{
		Resetpannel();
	}
	
	void FindNewOpponent()
	{
		// Leaves the Play Games real-time room, puts the game back in setup state, returns through
		// GameManager and logs an analytics event.
		GooglePlayGames.PlayGamesPlatform.Instance.RealTime.LeaveRoom();
		Multiplayer.Instance.e_GameState = Multiplayer.E_GameState.E_SettingUp;
		GameManager.instance.OnMultiplayerReturn();
		FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_MULTIPLAYER, FlurryManager.MULTIPLAYER_PARAMETER_FIND_NEW_OPPONENT_CLICK, "Find New Opponent");
	}
	
	void Share(){
		// Opens the sharing popup.
		GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_SHARING;
	}

	/// <summary>
	/// Same text fill as OnEnable, used when results arrive after the screen is already showing.
	/// </summary>
	public void SetVariables()
	{
		m_MyName.text = Multiplayer.Instance.mMyName.ToString();
		m_OpponentName.text = Multiplayer.Instance.mOpponentName.ToString();
		
		m_MyScore.text = Multiplayer.Instance.mMyScore.ToString();
		m_OpponentScore.text = Multiplayer.Instance.mOpponentScore.ToString();
		
		m_MyDistance.text = Multiplayer.Instance.mMyDistance.ToString();
		m_OpponentDistance.text = Multiplayer.Instance.mOpponentDistance.ToString();
		
		m_MyCoins.text = Multiplayer.Instance.mMyCoins.ToString();
		m_OpponentCoins.text = Multiplayer.Instance.mOpponentCoins.ToString();	
	}
}
