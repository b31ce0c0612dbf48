/*
 * Downloads per-era Unity asset bundles over WWW, saves them under the persistent data path, and
 * loads them back from disk to switch gameplay into an era. Start picks the path. A first launch
 * either loads or downloads the current era's bundle, while later launches hand off to an update
 * check; the downloadUpdate chain re-fetches each already-saved bundle in era order. The
 * coroutines share one request in m_www, the loaded bundle in m_assetBundle and the in-flight era
 * in m_lastDownloadingEra. Update reads these each frame to show megabyte progress, flag
 * completion and retry after a lost connection. Per-era arrays such as m_url, assetBundleName and
 * m_assetBundleSize are indexed by the era's integer value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Attached to a scene object; Awake makes that component the shared instance that the other
/// methods reach through Instance(), including for every isDebug check.
/// </summary>
public class AssetBundleManager : MonoBehaviour
{


    /// <summary>
    /// Store target chosen in the inspector through m_platform.
    /// </summary>
    public enum Platform
    {
        E_None,
        E_GoogleStore,
        E_SamsungStore,
        E_iosStore,
    }

    /// <summary>
    /// Assigned in Awake and handed back by Instance().
    /// </summary>
    static AssetBundleManager m_instance;


    /// <summary>
    /// The single active request shared by the download and load coroutines; the public entry
    /// points call resetAssetBundle first so any previous request is disposed and its bundle
    /// unloaded.
    /// </summary>
    WWW m_www;
    /// <summary>
    /// File names taken from the last path segment of each URL; the array has five slots, so any
    /// era index used with it must be 0 to 4.
    /// </summary>
    string[] m_localPath;
    public string[] m_url;

    AssetBundle m_assetBundle;
    int m_currUrlIndex = -1;


    /// <summary>
    /// Fraction from 0 to 1 that Update computes each frame and getDownloadProgress returns.
    /// </summary>
    private float m_downLoadProgress = 0.0f;
	/// <summary>
	/// Set in Update when the rounded downloaded megabytes match the era's listed size; the
	/// downloadAssetBundle coroutine saves the bundle only when this is true.
	/// </summary>
	private bool isDownLoadComplete = false;

	public GameObject m_infiniteObject;
    public GameObject m_game;
    public GameObject m_follow;
    public GameObject m_lab;
    public CameraMovement m_cameraMovement;
    public Shader m_infiniteCurveShader;
    public GUIStyle style;

    public TextAsset[] platforms_file;
    public TextAsset[] scenes_file;
    public string[] assetBundleName;

    public tk2dTextMesh downloadProgressText;
    public tk2dTextMesh updateTextMesh;
    List<Texture2D> m_LMTextures;
    public bool m_loadingObjects = false;
    public Material[] m_skybox;
    /// <summary>
    /// Era whose bundle is in flight, or E_NONE once a download finishes; Update uses it to index
    /// m_assetBundleSize and to know which era to retry.
    /// </summary>
    public SectionManager.E_Era m_lastDownloadingEra = SectionManager.E_Era.E_NONE;
    public bool m_lastEraAdded = false;

    /// <summary>
    /// Bundle sizes in megabytes indexed by era, used only for the progress text and the completion
    /// test.
    /// </summary>
    public float[] m_assetBundleSize;
    /// <summary>
    /// updateSize is the total megabytes of an update, updateFactor the number of bundles it
    /// fetches and currentFactor the 1-based position of the bundle now downloading; Update divides
    /// by updateFactor while the update screen shows.
    /// </summary>
    public float updateSize = 0;
    public int updateFactor = 0;
    public int currentFactor = 0;


    /// <summary>
    /// True while an era download started by downloadAssetBundle or loadAssetBundle runs; lets
    /// Update turn a vanished or failed request into the no-internet popup.
    /// </summary>
    private bool m_IsDownloading = false;

    public List<string> m_tips = new List<string>();

	/// <summary>
	/// startTime and timeSpan pace Update's connection retry to one check every five seconds.
	/// </summary>
	public float startTime;
	float timeSpan = 5.0f;

	public string version="0.0.1";
	public bool m_useAssetBundle;
	public bool isDebug;
	public bool m_useCheatCodes;
	public bool m_SamsungGalaxyGifts;
	public bool m_allGalaxyGift;
	public AssetBundleManager.Platform m_platform;
	public string buildVersion;


	/// <summary>
	/// Returns the component registered by Awake.
	/// </summary>
	public static AssetBundleManager Instance ()
	{
		if (m_instance == null) {
						m_instance = new AssetBundleManager ();
				}

				return m_instance;
	}

	void Awake() {

		// Keeps the screen from dimming and registers this component as the shared instance; Awake
		// runs before any Start, so Instance() is set when Start uses it.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		m_instance = this;
		}

	public bool useAssetBundle ()
	{
				return m_useAssetBundle;
		}

	// Use this for initialization
	void Start ()
	{

		// Opens the first five-second retry window for Update.
		startTime=Time.time;

		// Saved progress must load first, because the era, bundle status and first-launch flag
		// read below all come from GameInfo.
		GameInfo.Instance ().loadData ();

				m_assetBundle = new AssetBundle ();

				// Gameplay objects stay hidden until loadPlatformsAndEnv or startGame turns them
				// on; loadPlatformsAndEnv checks m_infiniteObject.activeSelf to tell a first load
				// from an era change.
				m_infiniteObject.SetActive (false);
				m_game.SetActive (false);
				
		m_lab.SetActive(false);
		m_localPath = new string[5];


				m_lastDownloadingEra = GameInfo.Instance ().getEra ();

				// m_skybox needs an entry for every era value GameInfo can return.
				RenderSettings.skybox = m_skybox [(int)GameInfo.Instance ().getEra ()];

		if (Instance().isDebug) 
			MyDebug.Log ("Is First Launch : " + GameInfo.Instance ().isFirstLaunch);

				// First launch: status 1 means the era's bundle is already on disk, so only the
				// loading screen is needed; otherwise the download screen shows while
				// loadAssetBundle fetches it. Later launches go to the update check instead.
				if (GameInfo.Instance ().isFirstLaunch) {

						if (useAssetBundle ()) {
								if (GameInfo.Instance ().getAssetBundleStatus (GameInfo.Instance ().getEra ()) == 1) {
										GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_LOADING;
								} else {
										GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_DOWNLOADERA;
										DownloadProgress.instance.EraImage ();
								}
								loadAssetBundle (GameInfo.Instance ().getEra (), SectionManager.E_Section.E_Portal);
						} else {
								startGame ();
						}
				} else {
							GUIStateManager.instance.GUIState=GUIStateManager.E_GUI_STATE.E_CHECK_UPDATE;
							BuildUpdate.instance.checkForUpdate();
				}


		// Signs in to Google Play Game Services at the splash screen only when the saved state
		// says the player was logged in.
		if (GameInfo.Instance ().isGLoggedIn) {
			GooglePlayGameServices.Instance.Login(GooglePlayGameServices.E_Login.E_AtSplash);

		}
		


		// Parses the Tips text asset from Resources under the Tip element.
		TR_xmlParser.Instance ().readTipsXml ((TextAsset)Resources.Load ("Tips"), "Tip");

	}




	// Update is called once per frame
	void Update ()
	{
		// A request that is gone or reports an error while the flag is set means the connection
		// dropped; clearing the flag stops the popup from being set again each frame.
		if (m_IsDownloading) {
			if (m_www == null) {
				m_IsDownloading = false;
				GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NO_INTERNET;
			} else {
				if (m_www.error != null) {
					m_IsDownloading = false;
					GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NO_INTERNET;
				}
			}
		}

		if (m_www != null) {
			if (GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_DOWNLOAD_UPDATE) {
				// Update progress spans every bundle in the chain. With updateFactor 4,
				// currentFactor 2 and m_www.progress 0.5: (1 + 0.5) / 4 = 0.375, and with
				// updateSize 20 the text reads 7.5MB / 20MB.
				m_downLoadProgress = ((currentFactor - 1) + m_www.progress) / updateFactor;
				updateTextMesh.text = "" + ((float)System.Math.Round (((double)updateSize * ((currentFactor - 1) + m_www.progress)) / updateFactor, 2)) + "MB / " + ((updateSize)) + "MB";
			} else {

				// Era downloads report the single request's progress.
				m_downLoadProgress = m_www.progress;
				if (m_lastDownloadingEra != SectionManager.E_Era.E_NONE) {
					downloadProgressText.text = "DOWNLOADING.. " + ((float)System.Math.Round (((double)m_assetBundleSize [(int)m_lastDownloadingEra] * m_www.progress), 2)) + "MB / " + ((m_assetBundleSize [(int)m_lastDownloadingEra])) + "MB";
					// Completion test: the era size times progress, rounded to two places, must
					// equal the listed size within relative error 0.00001. With size 10, progress
					// 0.999 gives 9.99, a relative difference near 0.0005, so false; progress 1
					// gives 10, so true.
					isDownLoadComplete = NearlyEqual (System.Math.Round (((double)m_assetBundleSize[(int)m_lastDownloadingEra] * m_www.progress), 2) , m_assetBundleSize[(int)m_lastDownloadingEra], 0.00001);
					if (Instance ().isDebug)
						MyDebug.Log (" @@@@@) :: m_lastDownloadingEra " + m_lastDownloadingEra + " :: " + ((float)System.Math.Round (((double)m_assetBundleSize [(int)m_lastDownloadingEra] * m_www.progress), 2)) + "    m_assetBundleSize[(int) m_lastDownloadingEra] ::  " + m_assetBundleSize [(int)m_lastDownloadingEra] + "  bool isDownLoadComplete :: " + isDownLoadComplete);
				}


			}
		}




		// Retry loop: every timeSpan seconds, on a download screen with no popup or the
		// check-connection popup, the timer re-arms and, if the device has a network, the
		// interrupted download restarts.
		if (Time.time - startTime > timeSpan) {

			if (GUIStateManager.instance.PopUpState == GUIStateManager.E_POPUP_STATE.E_CHECKFORINTERNETCONNECTION || GUIStateManager.instance.PopUpState == GUIStateManager.E_POPUP_STATE.E_NONE) {
				if (GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_DOWNLOADERA || GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_DOWNLOAD_UPDATE) {

					startTime=Time.time;

					if (Application.internetReachability == NetworkReachability.NotReachable) {
						if (Instance().isDebug)
							MyDebug.Log ("Connection Problem : Please Connect to internet");
					} else {

						// Only the check-connection popup triggers a restart; with no popup the
						// timer just re-arms.
						if (GUIStateManager.instance.PopUpState == GUIStateManager.E_POPUP_STATE.E_CHECKFORINTERNETCONNECTION) {
							if (GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_DOWNLOAD_UPDATE) {
								// An update restarts from the first era with the counter reset, so
								// downloadUpdate counts bundles from 1 again.
								currentFactor = 0;
								downloadUpdate(SectionManager.E_Era.E_JURASSIC_ERA);
							} else {
								// An inactive gameplay object means no era is loaded yet, so the
								// bundle must be loaded as well as downloaded; during play only
								// the download is redone.
								if (!m_infiniteObject.activeSelf) {
									if (Instance ().isDebug)
										MyDebug.Log (" ######$$4444444 !m_infiniteObject.activeSelf ::   " + !m_infiniteObject.activeSelf + " ownloadAndLoadAssetBundle(m_lastDownloadingEra) :: " + m_lastDownloadingEra);
									downloadAndLoadAssetBundle (m_lastDownloadingEra);
								} else {
									if (Instance ().isDebug)
										MyDebug.Log (" ######$$4444444 m_infiniteObject.activeSelf ::   " + m_infiniteObject.activeSelf + " downloadAssetBundle(m_lastDownloadingEra) :: " + m_lastDownloadingEra);
									downloadAssetBundle (m_lastDownloadingEra);
								}
							}


						
							downloadProgressText.gameObject.SetActive (true);
		
		
		
							// Clearing the popup keeps this branch from restarting the download
							// again on the next tick.
							GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NONE;

						}	

					}

				}
			}
		}
	}

	/// <summary>
	/// Compares two doubles by relative error when they differ: |a-b| / (|a|+|b|) &lt; epsilon. For
	/// 12.33 and 12.34, 0.01 / 24.67 is about 0.0004, above 0.00001, so false; equal values return
	/// true at once.
	/// </summary>
	public bool NearlyEqual(double a, double b, double epsilon) {
		double absA = System.Math.Abs(a);
		double absB = System.Math.Abs(b);
		double diff = System.Math.Abs(a - b);
		
		if (a == b) { // shortcut, handles infinities
			return true;
		} else if (a == 0 || b == 0 || diff < double.MinValue) {
			return diff < (epsilon * double.MinValue);
		} else { // use relative error
			return diff / (absA + absB) < epsilon;
		}
	}


    /// <summary>
    /// Download-only path for unlocking an era: sets m_IsDownloading so Update watches the request,
    /// disposes any previous request, shows the progress text and records the era for Update before
    /// the coroutine issues the request.
    /// </summary>
    public void downloadAssetBundle(SectionManager.E_Era _era)
    {
        m_IsDownloading = true;
		if (Instance().isDebug)
			MyDebug.Log (":::::::::::::: Start Downloading :::::::::");
        m_currUrlIndex = (int)_era;


        if (m_www != null)
        {
            resetAssetBundle();
        }
        downloadProgressText.gameObject.SetActive(true);
        m_lastDownloadingEra = _era;
		StartCoroutine (downloadAssetBundle ((int)_era));
    }

	/// <summary>
	/// Same setup as downloadAssetBundle, but the coroutine also loads the era once saved;
	/// m_IsDownloading is left as it is, so Update watches the request only if the caller set the
	/// flag.
	/// </summary>
	public void downloadAndLoadAssetBundle (SectionManager.E_Era _era)
	{

		m_currUrlIndex = (int)_era;
		if (m_www != null) {
			resetAssetBundle ();
		}
		downloadProgressText.gameObject.SetActive (true);
		m_lastDownloadingEra=_era;
		StartCoroutine (downloadAndLoadAssetBundle ((int)_era));

	}

    IEnumerator downloadAssetBundle(int _urlIndex)
    {

        // Suports http://, file://, ftp://

        string[] _list = m_url[_urlIndex].Split('/');
        // Keeps the URL's last path segment, so a/b/c.bundle gives c.bundle.
        m_localPath[_urlIndex] = _list[_list.Length - 1];

		if (Instance().isDebug)
			MyDebug.Log ("URL : " + m_url[_urlIndex]);
        m_www = new WWW(m_url[_urlIndex]);
		if (Instance().isDebug)
			MyDebug.Log ("wait");
        yield return m_www;

        // On failure m_www is nulled so the success test below is skipped; the no-internet popup
        // only shows while the download screen is up.
        if (m_www == null || m_www.error != null)
        {
			if (Instance().isDebug)
				MyDebug.Log ("Download Failed : ");
            m_www = null;
            downloadProgressText.gameObject.SetActive(false);

            if (GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_DOWNLOADERA)
            {
                GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NO_INTERNET;
            }


	
            StopCoroutine("downloadAssetBundle");
            yield return null;
        }

		// Success needs both a finished request and the size match Update computed; a request that
		// finished short of the listed size falls to the else branch.
		if (m_www != null && m_www.isDone && isDownLoadComplete ) {



			m_IsDownloading = false;
			// m_assetBundle now refers to this bundle, which resetAssetBundle below unloads after
			// the bytes are saved.
			m_assetBundle = m_www.assetBundle;
			// Saving, marking status 1 and charging diamonds only happen on the download or
			// era-selection screens.
			if (GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_DOWNLOADERA || GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_ERASELECTION) {
				if (Instance ().isDebug)
					MyDebug.Log ("Loaded From Web m_www.isDone ");

				// Writing the bytes and setting status 1 lets loadAssetBundle later open this era
				// from disk instead of downloading it.
				saveBytesAsFile (Application.persistentDataPath + "/" + assetBundleName [_urlIndex], m_www.bytes);
				GameInfo.Instance ().setAssetBundleStatus ((SectionManager.E_Era)_urlIndex, 1);
				GameInfo.Instance ().saveData ();
				resetAssetBundle ();

				EraSelection.instance.GetDiamondForEra (m_lastDownloadingEra);
				FlurryManager.Instance ().FlurryLogEventWithParams (FlurryManager.EVENT_YEARS, "" + m_lastDownloadingEra, "Unlock");

				// The diamond cost comes from EraSelection and the new balance is saved right
				// away.
				GameInfo.Instance ().setDiamond (GameInfo.Instance ().getDiamond () - EraSelection.instance.ReduceDiamonds ());
				GameInfo.Instance ().saveData ();

				m_lastDownloadingEra = SectionManager.E_Era.E_NONE;

				if (Instance ().isDebug)
					MyDebug.Log ("##############   ## FRom downloadAssetBundle() Back TO main Menu ");

				if (Instance ().isDebug)
					MyDebug.Log ("##############   ## FRom downloadAssetBundle ");

				GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_DOWNLOADCOMPLETE;

			}

		} else if (GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_DOWNLOADERA) {
				if (Instance ().isDebug)
					MyDebug.Log ("DOwnload Not Complete");
				GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NO_INTERNET;
			}

        	downloadProgressText.gameObject.SetActive(false);
	}



	/// <summary>
	/// Downloads an era's bundle, saves it to the persistent data path and then loads it from that
	/// file through loadPlatformsAndEnv, so the bundle in use comes from disk.
	/// </summary>
	IEnumerator downloadAndLoadAssetBundle (int _urlIndex)
	{
		// Suports http://, file://, ftp://
		
		string[] _list = m_url [_urlIndex].Split ('/');
		m_localPath [_urlIndex] = _list [_list.Length - 1];
		
		if (Instance ().isDebug)
			MyDebug.Log ("URL : " + m_url [_urlIndex]);
		m_www = new WWW (m_url [_urlIndex]);
		if (Instance ().isDebug)
			MyDebug.Log ("wait");


		yield return m_www;
	
		// An AbortDownload that runs during the yield leaves m_www null, which ends here as a
		// failure too.
		if (m_www == null || m_www.error != null) {
			m_www = null;
			downloadProgressText.gameObject.SetActive (false);
			if (GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_DOWNLOADERA) {
				GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NO_INTERNET;
			}
			StopCoroutine ("downloadAndLoadAssetBundle");
			yield return null;
		}

		if (Instance ().isDebug)
			MyDebug.Log ("Loaded From Web");
		// No size check here: any finished request without an error is saved and loaded.
		if (m_www != null && m_www.isDone) {
			saveBytesAsFile (Application.persistentDataPath + "/" + assetBundleName [_urlIndex], m_www.bytes);
			GameInfo.Instance ().setAssetBundleStatus ((SectionManager.E_Era)_urlIndex, 1);
			GameInfo.Instance ().saveData ();

			// loadPlatformsAndEnv replaces m_www with a file request for the bytes just written.
			StartCoroutine (loadPlatformsAndEnv (_urlIndex, SectionManager.E_Section.E_Section0));
			m_lastDownloadingEra = SectionManager.E_Era.E_NONE;

			downloadProgressText.gameObject.SetActive (false);

			// Without a running game the loading screen shows; during play the player gets the
			// download-complete popup instead.
			if (!Instance ().m_infiniteObject.activeSelf) {

				GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_LOADING;
			}else{
				if (Instance().isDebug)
					MyDebug.Log (" @@@@@@@@@@@@ ##FRom downloadAndLoadAssetBundle  ");
				GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_DOWNLOADCOMPLETE;
			}
			
		} else if (GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_DOWNLOADERA) {
			if (Instance().isDebug)
				MyDebug.Log ("DOwnload Not Complete");
			GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NO_INTERNET;
		}
		

	}



    /// <summary>
    /// Entry point for showing an era: status 0 means the bundle is not on disk, so it is
    /// downloaded, saved and loaded; any other status loads it straight from the persistent data
    /// path. Any earlier request is reset first.
    /// </summary>
    public void loadAssetBundle(SectionManager.E_Era _era, SectionManager.E_Section _section = SectionManager.E_Section.E_Portal)
    {
		
        m_currUrlIndex = (int)_era;
        if (m_www != null)
        {
            resetAssetBundle();
        }
		if (Instance().isDebug)
			MyDebug.Log ("Loading Assets from Assetbundle");
        if (GameInfo.Instance().getAssetBundleStatus(_era) == 0)
        {
            StartCoroutine(downloadAndLoadAssetBundle((int)_era));
            downloadProgressText.gameObject.SetActive(true);
            m_IsDownloading = true;
        }
        else
        {
            StartCoroutine(loadPlatformsAndEnv((int)_era, _section));
        }
    }


    /// <summary>
    /// Loads a saved bundle from disk into m_assetBundle and switches gameplay into that era; the
    /// path taken depends on whether the gameplay object is active yet and on the current GUI
    /// state.
    /// </summary>
    IEnumerator loadPlatformsAndEnv(int _urlIndex, SectionManager.E_Section _section = SectionManager.E_Section.E_Portal)
    {
        // Waits for Unity's cache system to be ready before opening the bundle.
        while (!Caching.ready)
            yield return null;

        string[] _list = m_url[_urlIndex].Split('/');
        m_localPath[_urlIndex] = _list[_list.Length - 1];
		if (Instance().isDebug)
			MyDebug.Log ("URL : " + m_url[_urlIndex]);
        // Reads the saved file, not the web URL; the URL above only feeds m_localPath.
        m_www = new WWW("file://" + Application.persistentDataPath + "/" + assetBundleName[_urlIndex]);
		if (Instance().isDebug)
			MyDebug.Log (Application.persistentDataPath + "/" + assetBundleName[_urlIndex]);

        // Wait for download to complete
        yield return m_www;
		if (Instance().isDebug)
			MyDebug.Log ("Loaded From Cache : " + Application.persistentDataPath + "/" + assetBundleName[_urlIndex]);

        // A missing or unreadable file shows up as an error here and ends like a failed download.
        if (m_www == null || m_www.error != null)
        {
			if (Instance().isDebug)
				MyDebug.Log ("Download Failed : " + (m_www != null ? m_www.error : null));
            m_www = null;
            downloadProgressText.gameObject.SetActive(false);
            if (GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_DOWNLOADERA)
            {
                GUIStateManager.instance.PopUpState =  GUIStateManager.E_POPUP_STATE.E_NO_INTERNET;
            }
            StopCoroutine("loadPlatformsAndEnv");
            yield return null;
        }



        if (m_www != null && m_www.isDone)
        {
            m_assetBundle = m_www.assetBundle;
            //           Load Env specific Objects

            if (!m_infiniteObject.activeSelf)
            {
                // First load: every screen and popup is cleared and the gameplay objects, follow
                // object, camera movement and lab are switched on.
                GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_NONE;
                GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NONE;
                m_infiniteObject.SetActive(true);
                m_game.SetActive(true);
                m_follow.SetActive(true);
                m_cameraMovement.enabled = true;
                m_lab.SetActive(true);
                if (GameInfo.Instance().isFirstLaunch)
                {
                    // First-launch starting balance of 100 diamonds and 500 coins, granted once
                    // because the flag is cleared right after.
                    GameInfo.Instance().setDiamond(100);
                    GameInfo.Instance().setTotalCoins(500);
					GameInfo.Instance().isFirstLaunch=false;
                }

				GameInfo.Instance().setLastUpdateVersion(version);

                // Tutorial value 1 starts the era at the tutorial section, otherwise at the first
                // section.
                if (GameInfo.Instance().getTutorial() == 1)
                    SectionManager.Instance().loadEra((SectionManager.E_Era)_urlIndex, SectionManager.E_Section.E_Tutorial);
                else
                    SectionManager.Instance().loadEra((SectionManager.E_Era)_urlIndex, SectionManager.E_Section.E_Section0);
            }
            else
            {
               
                // Era change within a running session: the starting section depends on the screen
                // the player is on.
                if (GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_MAINMENU)
                {
                    // Only era indexes JURASSIC and FUTURISTIC keep the tutorial flag; starting any other
                    // era from the main menu clears it.
                    if (_urlIndex == (int)SectionManager.E_Era.E_JURASSIC_ERA || _urlIndex == (int)SectionManager.E_Era.E_FUTURISTIC_ERA)
                    {
                        if (GameInfo.Instance().getTutorial() == 1)
                            SectionManager.Instance().loadEra((SectionManager.E_Era)_urlIndex, SectionManager.E_Section.E_Tutorial);
                        else
                            SectionManager.Instance().loadEra((SectionManager.E_Era)_urlIndex, SectionManager.E_Section.E_Section0);
                    }
                    else
                    {
                        GameInfo.Instance().setTutorial(0);
                        SectionManager.Instance().loadEra((SectionManager.E_Era)_urlIndex, SectionManager.E_Section.E_Section0);
                    }
                }
                else if (GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_LOADING)
                {
                    // From the loading screen the era always starts at its first section, without
                    // the tutorial.
                    SectionManager.Instance().loadEra((SectionManager.E_Era)_urlIndex, SectionManager.E_Section.E_Section0);
					if (Instance().isDebug)
						MyDebug.Log ("Callback Loading complete ");
                }
                else
                    SectionManager.Instance().loadEra((SectionManager.E_Era)_urlIndex, SectionManager.E_Section.E_Portal);

                // With the era loaded, the object manager is reset for it and the pending next era
                // cleared; outside the main menu and loading screen a section transition then
                // runs, and from the loading screen the loading screen is told it has finished.
                InfiniteObjectManager.instance.initForNewEra();
                SectionManager.Instance().m_nextEra = SectionManager.E_Era.E_NONE;
				if (GUIStateManager.instance.GUIState != GUIStateManager.E_GUI_STATE.E_MAINMENU && GUIStateManager.instance.GUIState!=GUIStateManager.E_GUI_STATE.E_LOADING) 
					{
                	SectionManager.Instance().sectionTransition(GameInfo.Instance().getEra(), SectionManager.E_Section.E_None);
						}
				else if (GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_LOADING)
				{
					Loading.instance.CallbackLoadingComplete();
				}
				
            }

            // Clears the in-flight era so Update stops computing progress text for it.
            m_lastDownloadingEra = SectionManager.E_Era.E_NONE;

        }
        else if(GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_DOWNLOADERA)
        {
            if (Instance().isDebug)
				MyDebug.Log("DOwnload Not Complete");
            GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NO_INTERNET;
           
        }
        downloadProgressText.gameObject.SetActive(false);

    }


    /// <summary>
    /// Turns on gameplay without any bundle; Start and downloadUpdate call it when asset bundles
    /// are off, and it loads no era itself.
    /// </summary>
    public void startGame()
    {
        m_infiniteObject.SetActive(true);
        m_game.SetActive(true);
        m_follow.SetActive(true);
        m_cameraMovement.enabled = true;
		m_lab.SetActive(true);

    }



	void saveBytesAsFile (string localPath, byte[] byteArr)
	{
		// Save file to localPath
		if (Instance().isDebug)
			MyDebug.Log ("Writing to " + localPath + "  byteArr.Length  :: " + byteArr.Length);
		// Creates or overwrites the file at localPath with the downloaded bytes.
		System.IO.File.WriteAllBytes (localPath, byteArr);

	}



    /// <summary>
    /// Keeps the first five platform entries and appends the PlatformObject of each named asset
    /// that loads from m_assetBundle; with eight entries RemoveRange(5, 3) leaves five. Names that
    /// load nothing are skipped.
    /// </summary>
    void loadAndAssignPlatformAsset(List<string> assetName_)
    {
        if (InfiniteObjectManager.instance.platforms.Count > 5)
        {

                InfiniteObjectManager.instance.platforms.RemoveRange(5, (InfiniteObjectManager.instance.platforms.Count - 5));
		}
		else
			if (Instance().isDebug)
				MyDebug.Log (" ################## This Line SHould Not Be Reached! ");


        GameObject platform;

        for (int i = 0; i < assetName_.Count; i++)
        {
            platform = (GameObject)m_assetBundle.Load(assetName_[i]);
			if (Instance().isDebug)
				MyDebug.Log (" #JRT's here=> assetName_[i] :: " + assetName_ [i] + " platform ::   " + platform);
			if (Instance().isDebug)
			{
				if (InfiniteObjectManager.instance == null)
					MyDebug.Log (" ########### instance null");
				if (InfiniteObjectManager.instance.platforms == null)
					MyDebug.Log (" ########### platform null");
				if (platform == null)
					MyDebug.Log (" ########### platform Null");
			}
            if (platform != null)
            {
                InfiniteObjectManager.instance.platforms.Add(platform.GetComponent<PlatformObject>());
            }

        }
    }

    /// <summary>
    /// Same trimming to five entries and appending, with SceneObject components for the scene list.
    /// </summary>
    void loadAndAssignSceneAsset(List<string> assetName_)
    {
		if (InfiniteObjectManager.instance.scenes.Count > 5)
        {

                InfiniteObjectManager.instance.scenes.RemoveRange(5, (m_infiniteObject.GetComponent<InfiniteObjectManager>().scenes.Count - 5));
		}

        GameObject scene;
        for (int i = 0; i < assetName_.Count; i++)
        {
			if (Instance().isDebug)
				MyDebug.Log (assetName_[i]);
            scene = (GameObject)m_assetBundle.Load(assetName_[i]);
			if (Instance().isDebug)
			{
				if (InfiniteObjectManager.instance == null)
					MyDebug.Log ("########### instance null");
				if (InfiniteObjectManager.instance.scenes == null)
					MyDebug.Log ("########### scenes null");
				if (scene == null)
					MyDebug.Log ("########### scene Null");
			}
			if (scene != null)
            {
                InfiniteObjectManager.instance.scenes.Add(scene.GetComponent<SceneObject>());

            }

        }
    }

    /// <summary>
    /// Replaces the character prefab array with one entry per name and turns off shadow receiving
    /// on each prefab's child named Mesh; every name must load a GameObject that has that child.
    /// </summary>
    void loadAndAssignCharacterAsset(List<string> assetName_)
    {
        m_game.GetComponent<StaticData>().characterPrefab = new GameObject[assetName_.Count];
        for (int i = 0; i < assetName_.Count; i++)
        {

            GameObject character = (GameObject)m_assetBundle.Load(assetName_[i]);
            character.transform.FindChild("Mesh").GetComponent<SkinnedMeshRenderer>().renderer.receiveShadows = false;
            m_game.GetComponent<StaticData>().characterPrefab[i] = character;
        }
    }

    /// <summary>
    /// Reads the per-era platform and scene name lists from XML, assigns them, then unloads assets
    /// nothing references. An empty platform list leaves the current platforms untouched, while the
    /// scene list is trimmed even when empty.
    /// </summary>
    public void loadAndAssignAssets(int _urlIndex)
    {
        List<string> platformAssetList = TR_xmlParser.Instance().readAssetXml(platforms_file[_urlIndex], "Platforms");
		if (Instance().isDebug)
			MyDebug.Log ("### From loadAndAssignAssets :=> platformAssetList.Count ::  " + platformAssetList.Count);
        if (platformAssetList.Count > 0)
        {
            loadAndAssignPlatformAsset(platformAssetList);
        }


        List<string> sceneAssetList = TR_xmlParser.Instance().readAssetXml(scenes_file[_urlIndex], "Scenes");
		if (Instance().isDebug)
			MyDebug.Log ("### From loadAndAssignAssets :=> sceneAssetList.Count ::  " + sceneAssetList.Count);
        loadAndAssignSceneAsset(sceneAssetList);

        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Any status other than 0 counts as loaded.
    /// </summary>
    bool isAssetBundleLoaded()
    {
        if (GameInfo.Instance().getAssetBundleStatus() == 0)
            return false;
        else
            return true;
    }

    public float getDownloadProgress()
    {
        return m_downLoadProgress;
    }

    /// <summary>
    /// Acts only when a request exists: unloads unused assets, unloads the current bundle together
    /// with objects loaded from it, then disposes and clears the request; m_assetBundle keeps its
    /// reference.
    /// </summary>
    public void resetAssetBundle()
    {
        if (m_www != null)
        {
			if (Instance().isDebug)
				MyDebug.Log ("Unload Assets");
            Resources.UnloadUnusedAssets();
            if (m_assetBundle != null)
            {
                m_assetBundle.Unload(true);
            }
            m_www.Dispose();
            m_www = null;
        }
        else
			if (Instance().isDebug)
				MyDebug.Log ("WWW is null");
    }


    void OnDestroy()
    {
		if (Instance().isDebug)
			MyDebug.Log("Release AssetBundle **************************************");
    }

    void OnApplicationQuit()
    {
		if (Instance().isDebug)
			MyDebug.Log ("On Application Quit @@@@@@@@@@@@@@@@@@@@@@@@@@@");
    }

    public void OnApplicationFocus(bool focus)
    {
		if (Instance().isDebug)
			MyDebug.Log ("On Application Focus @@@@@@@@@@@@@@@@@@@@@@@@@@@ : " + focus);
    }

    public void OnApplicationPause(bool pause)
    {

		if (Instance().isDebug)
			MyDebug.Log ("On Application Pause @@@@@@@@@@@@@@@@@@@@@@@@@@@  pause ::  " + pause);
    }



    public void AbortDownload()
    {
        
		if (Instance().isDebug)
			MyDebug.Log("Stop Download AssetBundle");
        // The flag is cleared before the request is dropped so Update does not read the missing
        // request as a lost connection; a running coroutine then finds m_www null and takes its
        // failure path.
        m_IsDownloading = false;

        if (m_www != null)
        {
            m_www.Dispose();
            m_www = null;
        }

    }




    public void stopcoroutinatmainmenu()
    {
		if (Instance().isDebug)
			MyDebug.Log(" 11111 stop coroutin at main menu() ");
        StopCoroutine("downloadAssetBundle");


		if (Instance().isDebug)
			MyDebug.Log(" 22222 stoped coroutin at main menu() ");

    }


    /// <summary>
    /// Walks the eras from _era upward: an era whose bundle is on disk (status 1) is fetched again
    /// by the coroutine, which calls this method with the next era when done, and eras without a
    /// bundle are skipped at once. At SVARTALFNEIM_ERA the chain ends by showing and loading the
    /// current era.
    /// </summary>
    public void downloadUpdate(SectionManager.E_Era _era)
    {
        if ((GameInfo.Instance().getAssetBundleStatus(_era) == 1))
        {
            StartCoroutine(downloadUpdate((int)_era));
            MyDebug.Log(_era);
            // Counted after StartCoroutine, so while the first bundle downloads currentFactor is 1
            // when the chain began at 0, and Update's currentFactor - 1 gives the bundles already
            // finished.
            currentFactor=currentFactor+1;
        }
        else
        {
            if (_era != SectionManager.E_Era.E_SVARTALFNEIM_ERA)
            {
                // Next era by enum value.
                downloadUpdate((_era + 1));

            }
            else
            {
                // Same ending as Start's first-launch path, plus recording the build version.
                if (useAssetBundle())
                {
                    if ((GameInfo.Instance().getAssetBundleStatus(GameInfo.Instance().getEra()) == 1))
                    {
                        GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_LOADING;
                    }
                    else
                    {
                        GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_DOWNLOADERA;
                        DownloadProgress.instance.EraImage();
                    }
                    loadAssetBundle(GameInfo.Instance().getEra(), SectionManager.E_Section.E_Portal);
                    GameInfo.Instance().setLastUpdateVersion(version);
                }
                else
                {
                    startGame();
                }
            }
        }
    }

    /// <summary>
    /// Re-downloads one era's bundle for an update, saves it and marks it present, then continues
    /// the chain with the next era or, at the last era, loads the current one.
    /// </summary>
    IEnumerator downloadUpdate(int _urlIndex)
    {

        // Suports http://, file://, ftp://

        string[] _list = m_url[_urlIndex].Split('/');
        m_localPath[_urlIndex] = _list[_list.Length - 1];
        if (Instance().isDebug)
        	MyDebug.Log("URL : " + m_url[_urlIndex]);
        m_www = new WWW(m_url[_urlIndex]);
        if (Instance().isDebug)
				MyDebug.Log ("wait");
        yield return m_www;

        if (m_www == null || m_www.error != null)
        {
            if (Instance().isDebug)
					MyDebug.Log ("Download Failed : " + (m_www != null ? m_www.error : null));
            m_www = null;
            downloadProgressText.gameObject.SetActive(false);

            if (GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_CHECK_UPDATE || GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_DOWNLOAD_UPDATE)
            {
                GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NO_INTERNET;
            }


        
            StopCoroutine("downloadAssetBundle");
            yield return null;
        }

        if (m_www != null && m_www.isDone)
        {
            m_assetBundle = m_www.assetBundle;

			if (Instance().isDebug)
					MyDebug.Log ("Loaded From Web");
            saveBytesAsFile(Application.persistentDataPath + "/" + assetBundleName[_urlIndex], m_www.bytes);
            GameInfo.Instance().setAssetBundleStatus((SectionManager.E_Era)_urlIndex, 1);
            GameInfo.Instance().saveData();
            // The bundle is unloaded right after saving; the era is opened from the file later.
            resetAssetBundle();
            m_lastDownloadingEra = SectionManager.E_Era.E_NONE;
            SectionManager.E_Era _era = (SectionManager.E_Era)_urlIndex;
            if (_era != SectionManager.E_Era.E_SVARTALFNEIM_ERA)
            {
                downloadUpdate((_era + 1));
            }
            else
            {
                if (useAssetBundle())
                {
                    if ((GameInfo.Instance().getAssetBundleStatus(GameInfo.Instance().getEra()) == 1))
                    {
                        GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_LOADING;
                    }
                    else
                    {
                        GUIStateManager.instance.GUIState = GUIStateManager.E_GUI_STATE.E_DOWNLOADERA;
                        DownloadProgress.instance.EraImage();
                    }
                    loadAssetBundle(GameInfo.Instance().getEra(), SectionManager.E_Section.E_Portal);
                    GameInfo.Instance().setLastUpdateVersion(version);
                }
                else
                {
                    startGame();
                }
            }
        }
        else if (GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_CHECK_UPDATE || GUIStateManager.instance.GUIState == GUIStateManager.E_GUI_STATE.E_DOWNLOAD_UPDATE)
        {
            // On the update screens a failure shows the no-internet popup and the chain stops,
            // until Update's retry restarts it from the first era.
            MyDebug.Log("DOwnload Not Complete");
            GUIStateManager.instance.PopUpState = GUIStateManager.E_POPUP_STATE.E_NO_INTERNET;
        }
    }

}
