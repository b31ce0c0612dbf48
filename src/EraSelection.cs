/*
 * Runs the era-selection screen for five eras, each with an icon, a price text, and unlock, play
 * and selected button objects. Update keeps the diamond and coin counters current while the GUI is
 * in the era-selection state, and when m_EraSelect is raised it lights the current era's icon and
 * refreshes the buttons once. Each unlock handler compares the diamond balance with the price
 * parsed from that era's text mesh. If the balance covers it, the handler switches to the download
 * state, sets the progress image and calls the era's click method, which loads the bundle if it is
 * present or downloads it if not. Play handlers log an analytics event, swap icons, store the era
 * in GameInfo and refresh the buttons. GetDiamondForEra and ReduceDiamonds share a static price
 * field, so the first must run before the second.
 */
using UnityEngine;
using P31RestKit;


public class EraSelection : MonoBehaviour {
	
	//assets used for unlocking era
	//Icons
	public static int currentSprite;
	/// <summary>
	/// Its world position is copied into m_MenuPosition each time Update handles m_EraSelect.
	/// </summary>
	public GameObject m_MenuFrame ;
	public GameObject m_jurassicIcon;
	public GameObject m_romanIcon;
	public GameObject m_futuristicIcon;
	public GameObject m_newYorkIcon;
	public GameObject m_swartalIcon;
	
	//digits for each era
	public tk2dTextMesh m_jurrasicDiamonds ;
	/// <summary>
	/// The text of these price meshes is read back with int.Parse, so it must hold a plain integer
	/// or the unlock and price methods throw a FormatException.
	/// </summary>
	public tk2dTextMesh m_futuristicDiamonds;
	public tk2dTextMesh m_newYorkDiamonds;
	public tk2dTextMesh m_swartalDiamonds;
	public tk2dTextMesh m_RomanDiamonds;
	
	//unlock buttons
	public GameObject m_JurrasicUnlock;
	public GameObject m_RomanUnlock;
	public GameObject m_FuturisticUnlock;
	public GameObject m_NewyorkUnlock;
	public GameObject m_SwartalUnlock;
	
	//assets used for selecting or playing an era
	//play buttons
	public GameObject m_RomanPlay;
	public GameObject m_FuturisticPlay;
	public GameObject m_NewyorkPlay;
	public GameObject m_SwartalPlay;
	public GameObject m_JurassicPlay;
	
	//playing indicators
	public GameObject m_JurrasicSelected;
	/// <summary>
	/// Each era has an unlock, play and selected object, and ActivatePlayButtons shows at most one
	/// of the three for each downloaded era.
	/// </summary>
	public GameObject m_RomanSelected;
	public GameObject m_FuturisticSelected;
	public GameObject m_NewyorkSelected;
	public GameObject m_SwartalSelected;
	
	/// <summary>
	/// Static price captured by GetDiamondForEra; it reads 0 until the first call and keeps its
	/// last value afterwards.
	/// </summary>
	private static int dimondsforEra;
	
	/// <summary>
	/// Set to true by every era click method when a bundle load or download starts; nothing in this
	/// class sets it back to false.
	/// </summary>
	public bool m_AssetProgress ;
	
	
	/// <summary>
	/// Assigned in Awake, so if several instances exist, the one that woke last is the one
	/// reachable here.
	/// </summary>
	public static EraSelection instance = null;
	/// <summary>
	/// One-shot request flag: Update acts on it at most once per frame and clears it after the icon
	/// and buttons are refreshed.
	/// </summary>
	public bool m_EraSelect = false;
	
	public tk2dTextMesh m_TotalCoinCount;
	public tk2dTextMesh m_DiamondCount;
	
	public Vector3 m_MenuPosition ;
	public bool isDone=false;
	
	public tk2dTextMesh m_CheckPointDistance;
	public GameObject CheckPointFrame;
	public float m_CheckPointTimer;
	
	/// <summary>
	/// Publishes this component as the static instance before any Start runs.
	/// </summary>
	void Awake(){
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Indices 0 to 4 inclusive cover five eras, and each is mapped through convertIntToEra and set
	/// to its "02" sprite; any value DisableIcon does not match is skipped without error.
	/// </summary>
	public void init(){
	
		// Resets the icons of the five eras, through convertIntToEra.
		for(int i=0;i<=4;i++){
		DisableIcon(SectionManager.Instance().convertIntToEra(i));

		}
		
	}
	
	
	// Update is called once per frame
	void Update () {
		
		// The counters are rewritten every frame, but only while the era-selection state is
		// active.
		if(GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_ERASELECTION)
		{
			m_DiamondCount.text = GameInfo.Instance().getDiamond().ToString();
			m_TotalCoinCount.text=GameInfo.Instance().getTotalCoins().ToString();
		}
		
		// Only the current era is switched to its "01" sprite here; other icons keep whatever
		// sprite they already show, so init is what resets them.
		if(m_EraSelect ==true)
		{			
			m_MenuPosition= m_MenuFrame.transform.position;
			EnableIcon(GameInfo.Instance().getEra());
			if (AssetBundleManager.Instance().isDebug) {
			MyDebug.Log("select era :: " + GameInfo.Instance().getEra());
			}
			ActivatePlayButtons();
			
			m_EraSelect = false;
		}
		
	}
	//jurassic
	void JurassicClick(){
			// Nothing happens unless useAssetBundle returns true. Spawned objects and saved
			// history are cleared before the bundle work starts. A status of 1 loads Section0 of
			// the era; any other status starts a download. The popup is closed in both cases.
			if(AssetBundleManager.Instance().useAssetBundle())
			{
				MyDebug.Log("Future");
				m_AssetProgress=true;
				InfiniteObjectManager.instance.clearChildObjects();
				InfiniteObjectHistory.instance.saveObjectsReset();
				if (GameInfo.Instance().getAssetBundleStatus(SectionManager.E_Era.E_JURASSIC_ERA) == 1)
				{
					AssetBundleManager.Instance().loadAssetBundle(SectionManager.E_Era.E_JURASSIC_ERA, SectionManager.E_Section.E_Section0);
				} else {
					AssetBundleManager.Instance().downloadAssetBundle(SectionManager.E_Era.E_JURASSIC_ERA);
				}
				GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NONE;
			}
	}
	//roman
	public void RomanClick(){
		// Same flow as the Jurassic handler, applied to the Roman era.
		if(AssetBundleManager.Instance().useAssetBundle())
		{
			if (AssetBundleManager.Instance().isDebug) {
			MyDebug.Log("roman ::");
			}
			m_AssetProgress=true;
			InfiniteObjectManager.instance.clearChildObjects();
			InfiniteObjectHistory.instance.saveObjectsReset();
			if (GameInfo.Instance().getAssetBundleStatus(SectionManager.E_Era.E_ROMAN_ERA) == 1)
			{
			AssetBundleManager.Instance().loadAssetBundle(SectionManager.E_Era.E_ROMAN_ERA, SectionManager.E_Section.E_Section0);
			} else {
			AssetBundleManager.Instance().downloadAssetBundle(SectionManager.E_Era.E_ROMAN_ERA);
			}
			GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NONE;
		}
	}
		//add Roman click download
	void RomanUnlock(){
		// The check uses >=, so a balance equal to the price passes. For example, with a balance
		// of 50, a price of 50 starts the download, while a price of 51 shows the
		// not-enough-diamonds popup. The GUI state and progress image are set before RomanClick
		// runs.
		if (GameInfo.Instance().getDiamond() >= int.Parse(m_RomanDiamonds.text)) {
		GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_DOWNLOADERA;
		DownloadProgress.instance.m_ImageSprite.SetSprite(DownloadProgress.instance.m_ImageSprite.GetSpriteIdByName("RomanImage"));

		RomanClick();
		}
		else{
			GUIStateManager.instance.PopUpState =GUIStateManager.E_POPUP_STATE.E_NOTENOUGHDIAMONDFORERA;
		}
		}
	
	//futuristic
	public void FuturisticClick(){
		// Same load-or-download flow as the other era click methods, for the futuristic era.
		if(AssetBundleManager.Instance().useAssetBundle())
		{
			
			MyDebug.Log("Future");
			m_AssetProgress=true;
			InfiniteObjectManager.instance.clearChildObjects();
			InfiniteObjectHistory.instance.saveObjectsReset();
			if (GameInfo.Instance().getAssetBundleStatus(SectionManager.E_Era.E_FUTURISTIC_ERA) == 1)
			{
				AssetBundleManager.Instance().loadAssetBundle(SectionManager.E_Era.E_FUTURISTIC_ERA, SectionManager.E_Section.E_Section0);
			} else {
				AssetBundleManager.Instance().downloadAssetBundle(SectionManager.E_Era.E_FUTURISTIC_ERA);
			}
			GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NONE;
		}
	}
	
		//add futuristic click download
	void FuturisticUnlock(){
		// Balance-against-price check for the futuristic era; on success the download screen is
		// shown with the futuristic image before the bundle work starts.
		if (GameInfo.Instance().getDiamond() >= int.Parse(m_futuristicDiamonds.text)) {
		GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_DOWNLOADERA;
		DownloadProgress.instance.m_ImageSprite.SetSprite(DownloadProgress.instance.m_ImageSprite.GetSpriteIdByName("FuturisticImage"));

		FuturisticClick();
		}
		else{
			GUIStateManager.instance.PopUpState =GUIStateManager.E_POPUP_STATE.E_NOTENOUGHDIAMONDFORERA;
		}
		}
	//newyork
	public void NewyorkClick(){
	
		// Load-or-download flow for the New York city era.
		if(AssetBundleManager.Instance().useAssetBundle())
		{
			MyDebug.Log("new yrk");
			m_AssetProgress=true;
			InfiniteObjectManager.instance.clearChildObjects();
			InfiniteObjectHistory.instance.saveObjectsReset();
			if (GameInfo.Instance().getAssetBundleStatus(SectionManager.E_Era.E_NEWYORKCITY_ERA) == 1)
			{
				AssetBundleManager.Instance().loadAssetBundle(SectionManager.E_Era.E_NEWYORKCITY_ERA, SectionManager.E_Section.E_Section0);
			} else {
				AssetBundleManager.Instance().downloadAssetBundle(SectionManager.E_Era.E_NEWYORKCITY_ERA);
			}

			GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NONE;
		}
	}
	
		//add new york click download
	void NewYorkUnlock(){
		// The progress sprite is looked up by the name "1920_Image" on the shared DownloadProgress
		// sprite.
		if (GameInfo.Instance().getDiamond() >= int.Parse(m_newYorkDiamonds.text)) 
		{
		GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_DOWNLOADERA;
		DownloadProgress.instance.m_ImageSprite.SetSprite(DownloadProgress.instance.m_ImageSprite.GetSpriteIdByName("1920_Image"));

		NewyorkClick();

		}
		else{
			GUIStateManager.instance.PopUpState =GUIStateManager.E_POPUP_STATE.E_NOTENOUGHDIAMONDFORERA;
		}
		}
	
	//jurassic
	private void JurrasicUnlock(){
		// Same gate as the other unlock methods, priced from m_jurrasicDiamonds.
		if (GameInfo.Instance().getDiamond() >= int.Parse(m_jurrasicDiamonds.text)) 
		{
		GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_DOWNLOADERA;
		DownloadProgress.instance.m_ImageSprite.SetSprite(DownloadProgress.instance.m_ImageSprite.GetSpriteIdByName("JurassicParkImage"));

		JurassicClick();

		}
		else{
			GUIStateManager.instance.PopUpState =GUIStateManager.E_POPUP_STATE.E_NOTENOUGHDIAMONDFORERA;
		}
	}
	
	//swartal
	void SwartalUnlock(){
	
		// The gate uses m_swartalDiamonds and, on success, hands off to SwartalClick, which works
		// on the E_SVARTALFNEIM_ERA bundle.
		if (GameInfo.Instance().getDiamond() >= int.Parse(m_swartalDiamonds.text)) 
		{
		GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_DOWNLOADERA;
		DownloadProgress.instance.m_ImageSprite.SetSprite(DownloadProgress.instance.m_ImageSprite.GetSpriteIdByName("Dark_age_era_name"));
		SwartalClick();
		}
		else{
			GUIStateManager.instance.PopUpState =GUIStateManager.E_POPUP_STATE.E_NOTENOUGHDIAMONDFORERA;
		}
	}
	
		/// <summary>
		/// Load-or-download flow for E_SVARTALFNEIM_ERA, matching the other click methods.
		/// </summary>
		public void SwartalClick(){
  
		if(AssetBundleManager.Instance().useAssetBundle())
		{
			
			MyDebug.Log("Swartal yrk");
			m_AssetProgress=true;
			InfiniteObjectManager.instance.clearChildObjects();
			InfiniteObjectHistory.instance.saveObjectsReset();
			if (GameInfo.Instance().getAssetBundleStatus(SectionManager.E_Era.E_SVARTALFNEIM_ERA) == 1)
			{
				AssetBundleManager.Instance().loadAssetBundle(SectionManager.E_Era.E_SVARTALFNEIM_ERA, SectionManager.E_Section.E_Section0);
			} else {
				AssetBundleManager.Instance().downloadAssetBundle(SectionManager.E_Era.E_SVARTALFNEIM_ERA);
			}
			GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NONE;
		}
	}
	
	/// <summary>
	/// The icon to dim comes from the era still stored in GameInfo, so this must run before setEra.
	/// If the order were reversed, the new era would be dimmed and then lit, and the old icon would
	/// stay lit.
	/// </summary>
	public void changeState(SectionManager.E_Era value_)
	{
	  DisableIcon(GameInfo.Instance().getEra());
	  EnableIcon(value_);
	}
	
	/// <summary>
	/// Sets the era's icon to its "01" sprite; an era outside the five cases changes nothing.
	/// </summary>
	public void EnableIcon(SectionManager.E_Era _era){
		if (AssetBundleManager.Instance().isDebug) {
		MyDebug.Log("HBK ###  _Icon " + _era);
		}
		switch( _era )
		{
		case SectionManager.E_Era.E_JURASSIC_ERA:
		currentSprite = m_jurassicIcon.GetComponent<tk2dSprite>().GetSpriteIdByName("Dino 01");
		m_jurassicIcon.GetComponent<tk2dSprite>().spriteId = currentSprite;
			break;
		case SectionManager.E_Era.E_ROMAN_ERA:
		currentSprite = m_romanIcon.GetComponent<tk2dSprite>().GetSpriteIdByName("Sold 01");
		m_romanIcon.GetComponent<tk2dSprite>().spriteId = currentSprite;
			break;
		case SectionManager.E_Era.E_NEWYORKCITY_ERA:
		currentSprite = m_newYorkIcon.GetComponent<tk2dSprite>().GetSpriteIdByName("1920_01");
		m_newYorkIcon.GetComponent<tk2dSprite>().spriteId = currentSprite;
			break;
		case SectionManager.E_Era.E_FUTURISTIC_ERA:
		currentSprite = m_futuristicIcon.GetComponent<tk2dSprite>().GetSpriteIdByName("Future 01");
		m_futuristicIcon.GetComponent<tk2dSprite>().spriteId = currentSprite;
			break;
		case SectionManager.E_Era.E_SVARTALFNEIM_ERA:
		currentSprite = m_swartalIcon.GetComponent<tk2dSprite>().GetSpriteIdByName("Dark_Age_01");
		m_swartalIcon.GetComponent<tk2dSprite>().spriteId = currentSprite;
			break;
		}
	}
	
	/// <summary>
	/// Mirror of EnableIcon that uses the "02" sprites.
	/// </summary>
	public void DisableIcon(SectionManager.E_Era _era){
		switch( _era )
		{
		case SectionManager.E_Era.E_JURASSIC_ERA:
		currentSprite = m_jurassicIcon.GetComponent<tk2dSprite>().GetSpriteIdByName("Dino 02");
		m_jurassicIcon.GetComponent<tk2dSprite>().spriteId = currentSprite;
			break;
		case SectionManager.E_Era.E_ROMAN_ERA:
		currentSprite = m_romanIcon.GetComponent<tk2dSprite>().GetSpriteIdByName("Sold 02");
		m_romanIcon.GetComponent<tk2dSprite>().spriteId = currentSprite;
			break;
		case SectionManager.E_Era.E_NEWYORKCITY_ERA:
		currentSprite = m_newYorkIcon.GetComponent<tk2dSprite>().GetSpriteIdByName("1920_02");
		m_newYorkIcon.GetComponent<tk2dSprite>().spriteId = currentSprite;
			break;
		case SectionManager.E_Era.E_FUTURISTIC_ERA:
		currentSprite = m_futuristicIcon.GetComponent<tk2dSprite>().GetSpriteIdByName("Future 02");
		m_futuristicIcon.GetComponent<tk2dSprite>().spriteId = currentSprite;
			break;
		case SectionManager.E_Era.E_SVARTALFNEIM_ERA:
		currentSprite = m_swartalIcon.GetComponent<tk2dSprite>().GetSpriteIdByName("Dark_Age_02");
		m_swartalIcon.GetComponent<tk2dSprite>().spriteId = currentSprite;
			break;
		}
	}
	
	///play
	private void JurrasicPlayClick()
	{
		// Order matters: log the event, swap the icons while GameInfo still holds the old era,
		// store the new era, then rebuild the buttons from it.
		FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_YEARS, "E_JURASSIC_ERA","Select" );
		changeState(SectionManager.E_Era.E_JURASSIC_ERA);
		GameInfo.Instance().setEra(SectionManager.E_Era.E_JURASSIC_ERA);
		ActivatePlayButtons();
		
	}
	
	private void RomanOnPlayClick()
	{
		// Same sequence as JurrasicPlayClick, for the Roman era.
		FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_YEARS, "E_ROMAN_ERA","Select" );
		changeState(SectionManager.E_Era.E_ROMAN_ERA);
		GameInfo.Instance().setEra(SectionManager.E_Era.E_ROMAN_ERA);
		ActivatePlayButtons();
	}
	
	private void FuturisticOnPlayClick()
	{
		// Same sequence, for the futuristic era.
		FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_YEARS, "E_FUTURISTIC_ERA","Select" );
		changeState(SectionManager.E_Era.E_FUTURISTIC_ERA);
		GameInfo.Instance().setEra(SectionManager.E_Era.E_FUTURISTIC_ERA);
		ActivatePlayButtons();
	}
	
	private void NewyorkOnPlayClick()
	{
		// Same sequence, for the New York city era.
		FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_YEARS, "E_NEWYORKCITY_ERA","Select" );
		changeState(SectionManager.E_Era.E_NEWYORKCITY_ERA);
		GameInfo.Instance().setEra(SectionManager.E_Era.E_NEWYORKCITY_ERA);
		ActivatePlayButtons();
	}
	
	private void SwartalOnPlayClick()
	{
		// Same sequence, for E_SVARTALFNEIM_ERA.
		FlurryManager.Instance().FlurryLogEventWithParams(FlurryManager.EVENT_YEARS, "E_SVARTALFNEIM_ERA","Select" );
		changeState(SectionManager.E_Era.E_SVARTALFNEIM_ERA);
		GameInfo.Instance().setEra(SectionManager.E_Era.E_SVARTALFNEIM_ERA);
		ActivatePlayButtons();
	}
	
	public void BackToMenu()
	{
		// The main menu is queued as the next state and the loading state is shown first. The
		// current era is then recorded as the last downloading era, its portal section is loaded,
		// and a random objective is picked.
		GUIStateManager.instance.setNextState(GUIStateManager.E_GUI_STATE.E_MAINMENU);
		
		GUIStateManager.instance.GUIState=GUIStateManager.E_GUI_STATE.E_LOADING;
		AssetBundleManager.Instance().stopcoroutinatmainmenu();
		AssetBundleManager.Instance().m_lastDownloadingEra = GameInfo.Instance().getEra();
		AssetBundleManager.Instance().loadAssetBundle(GameInfo.Instance().getEra(),SectionManager.E_Section.E_Portal);
		ObjectivesManager.Instatnce.setRandomObjective();
	}
	
	
	
	/// <summary>
	/// Only eras whose bundle status is 1 are touched. For those, the unlock object is hidden, and
	/// the selected object is shown if the era is current, otherwise the play object. For example,
	/// with Roman current and only the Jurassic and Roman bundles present, Jurassic shows play,
	/// Roman shows selected, and the other three keep their existing button states.
	/// </summary>
	public void ActivatePlayButtons()
	{
		if(GameInfo.Instance().getAssetBundleStatus(SectionManager.E_Era.E_JURASSIC_ERA)==1)
			{
				if(GameInfo.Instance().getEra() ==SectionManager.E_Era.E_JURASSIC_ERA)
				{
					
					if (AssetBundleManager.Instance().isDebug) {
					MyDebug.Log("j Select ");
					}
					m_JurrasicSelected.SetActive(true);
					m_JurassicPlay.SetActive(false);
					m_JurrasicUnlock.SetActive(false);
				}
				else
				{
					if (AssetBundleManager.Instance().isDebug) {
						MyDebug.Log("j play ");
					}
					m_JurrasicSelected.SetActive(false);
					m_JurrasicUnlock.SetActive(false);
					m_JurassicPlay.SetActive(true);
				}
			}
		
		if(GameInfo.Instance().getAssetBundleStatus(SectionManager.E_Era.E_ROMAN_ERA)==1)
			{
				if(GameInfo.Instance().getEra() ==SectionManager.E_Era.E_ROMAN_ERA)
				{
					if (AssetBundleManager.Instance().isDebug) {
					MyDebug.Log("R Select ");
					}
					m_RomanSelected.SetActive(true);
					m_RomanUnlock.SetActive(false);
					m_RomanPlay.SetActive(false);
				}
				else
				{
					if (AssetBundleManager.Instance().isDebug) {
						MyDebug.Log("R play ");
					}
					m_RomanSelected.SetActive(false);
					m_RomanUnlock.SetActive(false);	
					m_RomanPlay.SetActive(true);
				}
			}
		
		if(GameInfo.Instance().getAssetBundleStatus(SectionManager.E_Era.E_FUTURISTIC_ERA)==1)
			{
				if(GameInfo.Instance().getEra() ==SectionManager.E_Era.E_FUTURISTIC_ERA)
				{
					m_FuturisticSelected.SetActive(true);
					m_FuturisticUnlock.SetActive(false);
					m_FuturisticPlay.SetActive(false);
				}
				else
				{
					m_FuturisticSelected.SetActive(false);
					m_FuturisticUnlock.SetActive(false);	
					m_FuturisticPlay.SetActive(true);
				}
			}
		
		if(GameInfo.Instance().getAssetBundleStatus(SectionManager.E_Era.E_SVARTALFNEIM_ERA)==1)
			{
				if(GameInfo.Instance().getEra() ==SectionManager.E_Era.E_SVARTALFNEIM_ERA)
				{
					m_SwartalSelected.SetActive(true);
					m_SwartalUnlock.SetActive(false);
					m_SwartalPlay.SetActive(false);
				}
				else
				{
					m_SwartalSelected.SetActive(false);
					m_SwartalUnlock.SetActive(false);	
					m_SwartalPlay.SetActive(true);
				}
			}
		
		if(GameInfo.Instance().getAssetBundleStatus(SectionManager.E_Era.E_NEWYORKCITY_ERA)==1)
			{
				if(GameInfo.Instance().getEra() ==SectionManager.E_Era.E_NEWYORKCITY_ERA)
				{
					m_NewyorkSelected.SetActive(true);
					m_NewyorkUnlock.SetActive(false);
					m_NewyorkPlay.SetActive(false);
				}
				else
				{
					m_NewyorkSelected.SetActive(false);
					m_NewyorkUnlock.SetActive(false);	
					m_NewyorkPlay.SetActive(true);
				}
			}
	}
		
	public void ResetCheckPointFrame()
	{
	
	}
	
	/// <summary>
	/// Stores the parsed price in the static field instead of returning it; an era with no matching
	/// case leaves the previous value unchanged.
	/// </summary>
	public void GetDiamondForEra(SectionManager.E_Era era_)
	{
			switch(era_)
			{
				case SectionManager.E_Era.E_JURASSIC_ERA:
					dimondsforEra=int.Parse(m_jurrasicDiamonds.text);
					break;
				
				case SectionManager.E_Era.E_FUTURISTIC_ERA:
					dimondsforEra=int.Parse(m_futuristicDiamonds.text);
					break;
					
				case SectionManager.E_Era.E_ROMAN_ERA:
					dimondsforEra=int.Parse(m_RomanDiamonds.text);
					break;
					
				case SectionManager.E_Era.E_NEWYORKCITY_ERA:
					dimondsforEra=int.Parse(m_newYorkDiamonds.text);
					break;
					
				case SectionManager.E_Era.E_SVARTALFNEIM_ERA:
					dimondsforEra=int.Parse(m_swartalDiamonds.text);
					break;
			}
	}
	
	
	/// <summary>
	/// Returns the value captured by the last GetDiamondForEra call without changing it or the
	/// balance.
	/// </summary>
	public int ReduceDiamonds()
	{
		
		return dimondsforEra;
					
	}
	
	/// <summary>
	/// Sets both the achievement coin count and the achievement distance to zero.
	/// </summary>
	public void ResetAchievementCoinsDistance()
	{
		GameInfo.Instance().setAchivementCoins(0);
		DataManager.instance.setAchievementDistance(0);
	}
	
	private void ObjectiveClick()
	{
		// The popup is closed before switching to the objective screen state.
		GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NONE;
		GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_OBJECTIVE;
	}
}
