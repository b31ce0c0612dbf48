/*
 * Draws the ad debug panel with immediate-mode GUI on each OnGUI pass; every button forwards to
 * the linked AddsController, and a label shows the last Chartboost step reached.
 */
using UnityEngine;

public class AddsUiController : MonoBehaviour {

	public AddsController m_addsController;
	public AddsPluginDebugRects rectangles = new AddsPluginDebugRects();



	// Use this for initialization
	void Start () {
	
	}


	string txt = "Debug";

	void OnGUI(){


		if( GUI.Button(rectangles.hideAdmob,"HideAdmob")){
			m_addsController.AdMobHide();
		}
		if(GUI.Button(rectangles.loadButton,"AdMob")){     
			m_addsController.initiateAdMob();
		}

		if (GUI.Button(rectangles.showButton, "AdColony")) {
			m_addsController.AdColonyV4VC ();	
		}
		if (GUI.Button(rectangles.hideButton, "MoPub")) {
			m_addsController.MoPubRequestInterstitalAd ();	
		}

		if (GUI.Button(rectangles.exitButton, "MoPubDebugUI")) {
			m_addsController.MoPubShowInterstitalAd ();	
		}

        if (GUI.Button(rectangles.CBCacheBtn, "CBCacheBtn"))
        {
            // Both assignments happen in one pass, so the label shows the second value unless the
            // call throws, which leaves the first.
            txt = "CBCacheBtn_1";
            m_addsController.CB_cacheInterstitial();	
            txt = "CBCacheBtn_2";
        }

        if (GUI.Button(rectangles.CBShowBtn, "CBShowBtn"))
        {
            txt = "CBShowBtn_1";
            m_addsController.CB_showInterstitial();
            txt = "CBShowBtn_2";
        }


        GUI.Label(rectangles.DebugLable, txt);

	}
}
