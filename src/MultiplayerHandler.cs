/*
 * Drives the time-based parts of a match each frame from the shared Multiplayer state. It
 * activates the play services on Awake. During E_CountDown it advances the countdown timer, shows
 * the countdown objects, and moves to E_Ready2Play after four seconds. During E_Playing it sends
 * interim scores at a fixed interval and leaves the room if the network or app focus is lost.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using LitJson;

public class MultiplayerHandler : MonoBehaviour {
	
	/// <summary>
	/// Countdown objects indexed by the number shown; indices 0 to 3 are used, so at least four
	/// entries are needed.
	/// </summary>
	public GameObject[] timeobject;
	
	private float currentTime;

	/// <summary>
	/// Seconds between interim score messages; 0.1 gives at most about ten per second.
	/// </summary>
	public float msgFrameRate = 0.1f;

	void Awake()
	{
		GooglePlayGameServices.Instance.Activate(true);
	}

	// Use this for initialization
	void Start () 
	{
		currentTime = Time.time;
	}

	// Update is called once per frame
	void Update () 
	{
		if(Multiplayer.Instance.e_GameState == Multiplayer.E_GameState.E_CountDown)
		{
			if(CameraMovement.instance != null)
			{
				CameraMovement.instance.isShaking = false;
			}
			
				Multiplayer.Instance.mCountDownTimer += Time.deltaTime;

				// Truncates the time left: a timer of 0.5 gives 3, 1.2 gives 2, and 3.5 gives 0.
				// Each step shows its object and hides the one before it, beeping once when the
				// object first turns on.
				int countDown = (int)(4 - Multiplayer.Instance.mCountDownTimer);
				switch(countDown)
				{
				case 0:
				if(!timeobject[countDown].activeSelf && GameInfo.Instance().getSfxOn())
					SoundManager.instance.playeSfxSound("countdown_beep");
					timeobject[countDown].SetActive(true);
					timeobject[countDown+1].SetActive(false);
					break;
				case 1:
				if(!timeobject[countDown].activeSelf && GameInfo.Instance().getSfxOn())
					SoundManager.instance.playeSfxSound("countdown_beep");
					timeobject[countDown].SetActive(true);
					timeobject[countDown+1].SetActive(false);
					break;
				case 2:
				if(!timeobject[countDown].activeSelf && GameInfo.Instance().getSfxOn())
					SoundManager.instance.playeSfxSound("countdown_beep");
					timeobject[countDown].SetActive(true);
					timeobject[countDown+1].SetActive(false);
					break;
				case 3:
					CameraFade.instance.fadeOut(true);
					timeobject[countDown].SetActive(true);
					break;
				}

				// After four seconds the last object is hidden, the timer is reset, and the state
				// moves to E_Ready2Play.
				if(Multiplayer.Instance.mCountDownTimer >= 4)
				{
					timeobject[0].SetActive(false);
					Multiplayer.Instance.mCountDownTimer = 0;
					if(CameraMovement.instance != null)
					{
						CameraMovement.instance.m_currCameraState = CameraMovement.CAMERA_STATE.E_GAMEPLAY;
					}
					LabManager.instance.ChangeLabCameraState(LabManager.LAB_STATE.E_LabExit);
					Multiplayer.Instance.e_GameState = Multiplayer.E_GameState.E_Ready2Play;
				}
		}
		else if(Multiplayer.Instance.e_GameState == Multiplayer.E_GameState.E_LabDisconnected)
		{
			// Hides any countdown object still shown after a disconnect during the countdown.
			foreach(GameObject g in timeobject)
			{
				if(g.activeInHierarchy)
				{
					g.SetActive(false);
				}
			}
		}

		if(Multiplayer.Instance.e_GameState == Multiplayer.E_GameState.E_Playing)
		{
			if(Time.time - currentTime > msgFrameRate)
			{
				Multiplayer.Instance.SendScore(false);
				currentTime = Time.time;
			}

			// Losing connectivity during play leaves the room.
			if(Application.internetReachability == NetworkReachability.NotReachable)
			{
				PlayGamesPlatform.Instance.RealTime.LeaveRoom();
			}
		}

	}

	/// <summary>
	/// Losing focus during the countdown or play also leaves the room.
	/// </summary>
	public void OnApplicationFocus(bool focus)
	{
		if(!focus)
		{
			if(Multiplayer.Instance.e_GameState == Multiplayer.E_GameState.E_Playing || 
			   Multiplayer.Instance.e_GameState == Multiplayer.E_GameState.E_CountDown)
			{
				PlayGamesPlatform.Instance.RealTime.LeaveRoom();
			}
		}
	}
}
