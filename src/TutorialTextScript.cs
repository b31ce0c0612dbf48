/*
 * Shows the hint object that matches the shared step Tutorial.m_action and hides the others. Steps
 * 7 and 8 accumulate frame time, and once that passes one second the step goes back to 0.
 * Revival's reset flag, set when the revival tutorial panel is skipped, hides all hints on the
 * next enable.
 */
using UnityEngine;

public class TutorialTextScript : MonoBehaviour {

    public static TutorialTextScript instance;  
	public GameObject[] objects;
	float time_ = 0;

	void Awake(){
		instance = this;
	}

	void Start () {
	
	}

	void OnEnable () {
		if(Revival.instance.m_ResetTutorialText)
		{
			Revival.instance.m_ResetTutorialText = false;
			resetTutorialText();
		}
	}

	public void resetTutorialText () {
		// Needs at least 8 entries in objects; steps 11 and 12 in Update need at least 12.
		for(int i=0 ; i <8 ; i++)
		{
			objects[i].SetActive (false);
		}
		Tutorial.m_action = 0;
	}
	
	void Update () {
        
		if(Revival.instance.m_gamePlayState == Revival.GamePlayState.E_Transition && GameInfo.Instance().getTutorial() == 1)
		{
			return;
		}
        
		// Because this check runs before the timing below, step 7 or 8 ends on the frame after its
		// accumulated time passes one second.
		if (time_ > 1.0f) {
			Tutorial.m_action = 0;
			time_ = 0.0f;
		}

		if (Tutorial.m_action > 0) {
			// If the current hint is already shown, nothing is rebuilt this frame; step 7 still
			// counts its time.
			if (objects [Tutorial.m_action - 1].activeSelf == true) {
				if (Tutorial.m_action == 7)
					time_ += Time.deltaTime;
				return;
			}
		} 
        
		for (int i = 0; i < objects.Length; i++)
		{
			objects [i].SetActive (false);
		}
		// Step n shows objects[n-1]. Step 8 shows nothing but still times out, and steps 9 and 10
		// show nothing.
		switch (Tutorial.m_action) {
		case 0:  
			break;
		case 1:
			objects[0].SetActive (true);
			break;
		case 2:
			objects[1].SetActive (true);
			break;
		case 3:
			objects[2].SetActive (true);
			break;
		case 4:
			objects[3].SetActive (true);
			break;
		case 5:  
			objects[4].SetActive (true);
			break;
		case 6:
			objects[5].SetActive (true);
			break;
		case 7:
			objects[6].SetActive (true);
			time_ += Time.deltaTime;
			break;
		case 8:
			time_ += Time.deltaTime;
			break;
		case 11:
			objects[10].SetActive (true);
			break;
		case 12:
			objects[11].SetActive (true);
			break;	
		}	
	}

    /// <summary>
    /// Restores normal game speed and clears the tutorial's reduced-timescale flag.
    /// </summary>
    void speedup () {
        Tutorial.m_reducetimescale = false;
        Tutorial.m_timescale = 1.0f;
        Time.timeScale = 1.0f;
        
    }

    
}
