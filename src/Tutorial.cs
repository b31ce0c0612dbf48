/*
 * Runs the scripted tutorial from trigger volumes along the track. When the player enters one
 * while GameInfo reports the tutorial as 1, the trigger's GameObject name picks the effect. It may
 * set the shared static step code m_action, toggle tutorial panels and the chase meter, or end the
 * tutorial. Update reads the static slow-down flag and scale each frame and writes the scale to
 * Time.timeScale while the flag is up. resettutorial returns all three statics to their start
 * values.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

    public static bool m_reducetimescale = false; //helps in reduing timescale for tutorial when layer hits
    /// <summary>
    /// Update applies this only while it is above 0.09. Nothing in this class lowers it, and
    /// resettutorial puts it back to 1.
    /// </summary>
    public static float m_timescale = 1f;
    private int playerLayer;
    /// <summary>
    /// Static step code read elsewhere. The long-named triggers set 1 to 6, 10, 11 or 12. The
    /// short-named follow-up triggers set 8.
    /// </summary>
    public static int m_action = 0;
    /// <summary>
    /// Shared by the tilt steps: the count stored at "tiltright" or "tiltleft" is compared at
    /// "tltrgt" or "tltlft".
    /// </summary>
    private static int collision;  //retrieving the collision count
    //Singleton instance
    public static Tutorial instance = null;
    void Awake()
    {
        instance = this;
    }
    void Start () {
        playerLayer = LayerMask.NameToLayer("Player");
    }
    public void resettutorial()
    {
        m_action = 0;   //helps in clearing  the tutorial action   
        m_reducetimescale = false; //helps in clearing  the tutorial reducedtimescale
        m_timescale = 1f;
    }
    // Update is called once per frame
    void Update () {
	    // Example: with m_timescale at 0.05, nothing is written and Time.timeScale keeps its last
	    // value. Clearing the flag only stops these writes; nothing here restores Time.timeScale.
	    if (m_reducetimescale==true && m_timescale>0.09)
        {
            Time.timeScale = m_timescale;
            if (AssetBundleManager.Instance ().isDebug) {
                MyDebug.LogWarning ("timescle:" + m_timescale);
            }
        }
	}
    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.layer == playerLayer)
        {
            // Any value other than 1 ignores the trigger. That is how "endtutorial" setting it to
            // 0 disables every later trigger.
            if (GameInfo.Instance().getTutorial() == 1)
            {
                // Every tutorial trigger hides the pause button and raises the slow-down flag
                // first. The short-named checks below clear the flag again in the same call,
                // because they run after this line.
                Revival.instance.pausebutton.SetActive (false);
                m_reducetimescale = true;

                //****************************Tutorial Step 1 Slide*********************
                if (gameObject.name.Contains("slide"))  
                {
                    m_action = 1;
                }
                //****************************Tutorial Step 2 Jump**********************
                if (gameObject.name.Contains("jump")) 
                {
                    m_action = 2;
                }
                //****************************Tutorial Step 3 Tilt Right Turn***********
                if (gameObject.name.Contains("tiltright"))
                {
                    m_action = 3;
                    collision = DataManager.instance.getCollisionCount();
                                       
                }   
                //****************************Tutorial Step 4 Tilt Left Turn************
                if (gameObject.name.Contains("tiltleft"))  
                {
                    m_action = 4;
                    collision = DataManager.instance.getCollisionCount();
                }
                //****************************Tutorial Step 5 Swipe Right***************
                if (gameObject.name.Contains("swiperight")) 
                {
                    m_action = 5;
                }
                //****************************Tutorial Step 6 Swipe Left********************
                if (gameObject.name.Contains("swipeleft"))
                {
                    m_action = 6;
                }
                //****************************Tutorial Step 7 PowerUp Text*************
                if (gameObject.name.Contains("Tutorial_powerup"))
                {
                    m_action = 11;
                }
                //****************************Tutorial Step 8 Diamond Text************
                if (gameObject.name.Contains("Tutorial_diamond"))
                {
                    m_action = 12;                    
                }
                //***************************Tutorial Step 9 Crystal Text***************
                if (gameObject.name.Contains("CrystalTutorial"))
                {
                    m_action = 10;
                }
                //***************************** End of Tutorial******************
                if (gameObject.name.Contains("endtutorial"))
                {
                    if (AssetBundleManager.Instance ().isDebug) {
                        MyDebug.Log ("Pause Button 6");
                    }
                    Revival.instance.pausebutton.SetActive (true); 
                    m_action = 7;
                    m_reducetimescale = false;
                    
                    GameInfo.Instance().setTutorial(0);
                    GUIStateManager.instance.m_chaseMeter.SetActive(true);
                    resettutorial();
                    ChaseMeter.instance.startNewObjective();                    
                    if (AssetBundleManager.Instance().isDebug)
                    {
                        MyDebug.Log("tutorialoff");
                    }

                }
                // Each short-named trigger sets step 8 and drops the slow-down flag, so Update
                // stops writing Time.timeScale.
                if (gameObject.name.Contains("swprgt"))
                {
                    m_action = 8;
                    m_reducetimescale = false;
                }
                if (gameObject.name.Contains("swplft"))
                {
                    m_action = 8;
                    m_reducetimescale = false;
                }
                if (gameObject.name.Contains("sld"))
                {
                    m_action = 8;
                    m_reducetimescale = false;
                }
                if (gameObject.name.Contains("jmp"))
                {
                    m_action = 8;
                    m_reducetimescale = false;
                }
                if (gameObject.name.Contains("tltrgt"))
                {
                    // Step 8 is set only if no collision was counted since the stored count. For
                    // example, 3 stored and 3 now gives 8, while 4 now leaves m_action unchanged.
                    // The flag is cleared either way.
                    if(collision == DataManager.instance.getCollisionCount())
                        m_action = 8;

                    m_reducetimescale = false;
                }
                if (gameObject.name.Contains("tltlft"))
                {
                    if(collision == DataManager.instance.getCollisionCount())
                         m_action = 8;

                    m_reducetimescale = false;
                }
                if (gameObject.name.Contains("Tutorial_pwrp"))
                {
                    m_action = 8;
                    m_reducetimescale = false;
                }
                if (gameObject.name.Contains("Tutorial_dmnd"))
                {
                    m_action = 8;
                    m_reducetimescale = false;
                }
                // The panel toggles below set no step code, and nothing in their call clears the
                // slow-down flag raised above.
                if (gameObject.name.Contains("crystal_start"))
                {                    
                    InGameUi.instance.m_crystalTutorial.SetActive(true);
                }
                if (gameObject.name.Contains("crystal_end"))
                {
                    InGameUi.instance.m_crystalTutorial.SetActive(false);
                }
                if (gameObject.name.Contains("Tutorial_unlockyears"))
                {
                    InGameUi.instance.m_unllockYrsTutorial.SetActive(true);
                }
                if (gameObject.name.Contains("Tutorial_nlckyrs"))
                {
                    InGameUi.instance.m_unllockYrsTutorial.SetActive(false);
                }
                // The chase meter triggers run in sequence. The first start shows the meter and a
                // blinking arrow, the first end swaps the arrow for the start text, the last start
                // swaps that for the end text, and the last end hides it.
                if (gameObject.name.Contains("Tutorial_FirstChaseMeterStartText"))
                {
                    GUIStateManager.instance.m_chaseMeter.SetActive(true);
                    InGameUi.instance.m_tutorialChaseMeterArrow.SetActive(true);
                    ChaseMeter.instance.TutorialblinkObjects(InGameUi.instance.m_tutorialChaseMeterArrow);
                }
                if (gameObject.name.Contains("Tutorial_FirstChaseMeterEndText"))
                {
                    InGameUi.instance.m_ChaseMeterStartText.SetActive(true);
                    InGameUi.instance.m_tutorialChaseMeterArrow.SetActive(false);
                }
                if (gameObject.name.Contains("Tutorial_LastChaseMeterStartText"))
                {
                   InGameUi.instance.m_ChaseMeterStartText.SetActive(false);
                   InGameUi.instance.m_ChaseMeterEndText.SetActive(true);
                }
                if (gameObject.name.Contains("Tutorial_LastChaseMeterEndText"))
                {
                    InGameUi.instance.m_ChaseMeterEndText.SetActive(false);
                }
            }
           
        }
      
    }
}
