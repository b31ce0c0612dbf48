/*
 * Draws a full-screen white texture over the view in OnGUI, with its alpha driven by fadeIn or
 * fadeOut. Frame-based mode changes alpha by fixed rates on each GUI call and can overlay the
 * portal text image. Time-based mode moves alpha by deltaTime over fadeSpeed, clamped to 0..1, and
 * stops drawing once alpha reaches zero.
 */
using UnityEngine;

public class CameraFade : MonoBehaviour {
	
	/// <summary>
	/// Static, so it is shared by every instance; Start creates it once if it is still null.
	/// </summary>
	public static Texture2D Fade;
	
	public Texture portalTextTexture;
	public bool is_fadingAllowed;
    public bool shouldShowPortalText;
    public bool m_isTimeBased;
    private float scaleX;
    private float scaleY;
	private bool fadingOut = false; 
	private float alphaFadeValue;

	
	private float fadeSpeed = 6f;
	public static CameraFade instance;
	private float targetWidth= 900f;
	private float targetHeight= 1600f;
    private float m_fadeInRate;
    private float m_fadeOutRate;

    void Awake () {

		instance = this;

	}

    void Start() {
        m_fadeInRate = .02f;
        m_fadeOutRate = .005f;
        m_isTimeBased = true;
        if (Fade == null) {
            Fade = iTween.CameraTexture(new Color(1.0f, 1.0f, 1.0f, 1));
		}
        // Scales against a 900 by 1600 reference; a screen 1080 wide gives scaleX 1.2.
        scaleX = Screen.width / targetWidth;
        scaleY = Screen.height / targetHeight;
        MyDebug.Log(" scaleX::  " + scaleX + "scaleY :: " + scaleY);
    }

	void OnGUI() {
        if (m_isTimeBased == false) {
            if (is_fadingAllowed) {
                // Added once per OnGUI call, which Unity makes for each GUI event, so the speed
                // depends on how many events arrive. Alpha is not clamped in this mode.
                alphaFadeValue += m_fadeInRate;
            }
            else {
                alphaFadeValue -= m_fadeOutRate;
            }
            GUI.color = new Color(1.0f, 1.0f, 1.0f, alphaFadeValue);
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Fade);
            if (shouldShowPortalText) {
                GUI.DrawTexture(new Rect(0, 605 * scaleY, 900 * scaleX, 242 * scaleY), portalTextTexture);
            }
        }
	else if (is_fadingAllowed) {
            
            // Example: with fadeSpeed 6 and deltaTime 0.1, alpha moves by about 0.0167, so a fade
            // from 1 to 0 takes about six seconds.
            alphaFadeValue = Mathf.Clamp01(alphaFadeValue + (Time.deltaTime / fadeSpeed) * (fadingOut ? 1 : -1));

            if (alphaFadeValue != 0) {
                GUI.color = new Color(1.0f, 1.0f, 1.0f, alphaFadeValue);
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Fade);
            } else if (alphaFadeValue == 0 || alphaFadeValue == 1) {
                is_fadingAllowed = false;
            }
        }
        
    }
    /// <summary>
    /// Frame-based fade-in starts at 0 and climbs. Time-based fade-in starts opaque and clears,
    /// because fadingOut false makes the time-based step negative.
    /// </summary>
    public void fadeIn(bool isTimeBased = true) {
        if (isTimeBased)
            alphaFadeValue = 1;
        else
            alphaFadeValue = 0;
        fadingOut = false;
        is_fadingAllowed = true;
        m_isTimeBased = isTimeBased;
    }
	public void fadeOut(bool isTimeBased = true)
	{
        if (isTimeBased)
            alphaFadeValue = 0;
        else
            alphaFadeValue = 1;
		fadingOut = true;
		is_fadingAllowed = false ;
        m_isTimeBased = isTimeBased;
	}

	public void setFadeSpeed(float val)
	{
		fadeSpeed = val;
	}

	public float getFadeSpeed()
	{
		return fadeSpeed;
	}
	

}
