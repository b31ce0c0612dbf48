using UnityEngine;

/// <summary>
/// Registers an Android call receiver that sends call states to handleMessage, pausing audio during
/// calls.
/// </summary>
public class CallHandler : MonoBehaviour {

	static AndroidJavaClass unity = null;
	static AndroidJavaObject currentActivity = null;
	// The player's music and effects settings from before the call, given back when it ends.
	bool m_inCall, m_bgBeforeCall, m_sfxBeforeCall;
	// Use this for initialization
	void Start () {
		unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject obj = new AndroidJavaObject ("com.plugin.googleplus.BBCallReceiver");
		obj.CallStatic ("registerBroadcastReceiver", currentActivity);
	}
	
	/// <summary>
	/// Invoked by name from Java with the call state text; this name must match what the receiver
	/// sends.
	/// </summary>
	void handleMessage(string status)
	{
		MyDebug.Log ("Call interrupt: " + status);
       
		// Ringing or off-hook turns music and effects off in the settings and pauses background
		// music; the end of the call gives the settings back.
		if(status.Contains("EXTRA_STATE_RINGING") || status.Contains("EXTRA_STATE_OFFHOOK"))
        {
            if (!m_inCall)
            {
                m_inCall = true;
                m_bgBeforeCall = GameInfo.Instance().getBgOn();
                m_sfxBeforeCall = GameInfo.Instance().getSfxOn();
            }
            GameInfo.Instance().setBgOn(false);
            GameInfo.Instance().setSfxOn(false);
            SoundManager.instance.pauseBg();
        }
        else if ((status.Contains ("EXTRA_STATE_IDLE") || status.Contains("Unknown")) && m_inCall)
        {
            m_inCall = false;
            GameInfo.Instance().setBgOn(m_bgBeforeCall);
            GameInfo.Instance().setSfxOn(m_sfxBeforeCall);
            SoundManager.instance.unPauseEraBg();
        }
	}

	/// <summary>
	/// Looks up the activity again so the receiver is unregistered with the current activity.
	/// </summary>
	void OnDestroy()
	{
		unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject obj = new AndroidJavaObject ("com.plugin.googleplus.BBCallReceiver");
		obj.CallStatic ("unregisterBroadcastReceiver", currentActivity);
	}
}
