/*
 * Handles the settings panel. Each language button passes a fixed number from 1 to 5 to
 * Language.setLanguage, and back swaps this panel for the main menu. A banner is shown on enable
 * when ads are on and hidden on disable.
 */
using UnityEngine;

public class settings : MonoBehaviour
{
	private tk2dSprite sprite;
	public GameObject m_mainMenu;
	public GameObject m_settingsMenu;

	private int LanguageNo = 1;
	private bool f_MusicOn = true;

	void Start ()
	{
				sprite = GameObject.Find ("MusicOnOff_button").GetComponent<tk2dSprite> ();
	}

	void Update ()
	{

	}

	public void OnClickSound ()
	{

	}

	public void English ()
	{
		LanguageNo = 1;
		Language.Instance().setLanguage(LanguageNo);
	}

	public void German ()
	{
		LanguageNo = 2;
		Language.Instance().setLanguage(LanguageNo);
	}

	public void French ()
	{
		LanguageNo = 3;
		Language.Instance().setLanguage(LanguageNo);
	}

	public void Russian ()
	{
		LanguageNo = 4;
		Language.Instance().setLanguage(LanguageNo);
	}

	public void Chinese ()
	{
		LanguageNo = 5;
		Language.Instance().setLanguage(LanguageNo);
	}

	public void OnClickRestore ()
	{
		
	}

	void MusicOnOff() 
	{
		
	}
	public void OnBackButton()
	{
		m_mainMenu.SetActive (true);
		m_settingsMenu.SetActive (false);
	}
	void OnEnable () {
		if(AddsController.instance.showAds)
			AddsController.instance.showBottomBannerAd();
	}
	/// <summary>
	/// Hides the banner whether or not showAds is set.
	/// </summary>
	void OnDisable () {
		AddsController.instance.AdMobHide();
	}
}
