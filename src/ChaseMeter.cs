/*
 * Drives an on-screen chase meter. It maps the distance reported by DataManager onto a dot's
 * vertical position, tints the meter bar red, yellow or green by that distance, and blinks the
 * distance text or a glow object to signal state changes. OnEnable reads the current chase
 * distance from ObjectivesManager and sets up the thresholds. While m_isNewObjctvStart is true,
 * Update moves the dot, picks blinks and swaps the bar sprite. A blink request set by
 * checkForBlinks, changeBlinkState or startNewObjective is consumed by blinkObjects, which starts
 * a DoBlinks coroutine; when the dot leaves the meter, DoBlinks chains into
 * startNewChaseMeterObjective to load the next chase distance.
 */
using UnityEngine;
using System.Collections;

public class ChaseMeter : MonoBehaviour {


    public static ChaseMeter instance;

    /// <summary>
    /// Pending blink request, read by blinkObjects each active Update. Starting a blink resets it
    /// to E_None (or to E_ObjctComplete for E_TextNewObjctv), so each request runs once.
    /// </summary>
    public enum blinkStates
    {
         E_None = 0,
         E_Text,
        E_TextNewObjctv,
         E_Meter,
         E_Both,
         E_FromTut,
        E_ObjctComplete
    };

    /// <summary>
    /// Starting at E_Both makes the first active Update blink both the text and the glow.
    /// E_ObjctComplete at enable time sends OnEnable straight to loading the next objective.
    /// </summary>
    public blinkStates m_blinkStates = blinkStates.E_Both;
    public GameObject m_charDot;
    public GameObject m_bttDot;
    public GameObject m_meterBar;
    public GameObject m_Meterglow;
    public GameObject m_distText;


    private float m_maxMeterHeight;
    private float m_maxRedDist;
    private float m_maxYellowDist;
    private float m_maxGreenDist;
    private float m_maxMeterDist;

    /// <summary>
    /// Local Y of the dot at distance zero. With the 760 meter height, the dot reaches 380 - 760 =
    /// -380 at the full chase distance.
    /// </summary>
    private float m_bttStartPos = 380.0f;
    private float m_bttNewDistY;

    /// <summary>
    /// DoBlinks toggles the renderer m_blinkCount * 2 times, waiting m_blinkDiff seconds each time,
    /// so 5 and 0.5 give 10 toggles over 5 seconds.
    /// </summary>
    private float m_blinkDiff;
    private int m_blinkCount;

    private bool m_isTextBlink;
    /// <summary>
    /// True while a glow blink runs, and from OnEnable until the first blink ends. It stops
    /// checkForBlinks from queuing another meter blink.
    /// </summary>
    private bool m_isChaseMeterBlink;
    /// <summary>
    /// Gates all per-frame work in Update. It is false in the tutorial until startNewObjective, and
    /// during the pause between objectives.
    /// </summary>
    private bool m_isNewObjctvStart;
        
    /// <summary>
    /// Bar sprite ids, indexed 0 red, 1 yellow, 2 green.
    /// </summary>
    private int[] m_spriteId = new int[3];

    private float interval = 1;
    void Awake()
    {
        instance = this;
    }  
    // Use this for initialization
    void OnEnable () {
        if (m_blinkStates == blinkStates.E_ObjctComplete)
        {
            // Re-enabled after an objective finished: skip setup and load the next chase distance
            // after the 2-second delay.
            StartCoroutine(startNewChaseMeterObjective(ObjectivesManager.Instatnce.getChaseDistForCurrentChaseID()));
        }
        else
        {
            m_maxMeterDist = ObjectivesManager.Instatnce.getChaseDistForCurrentChaseID();
            m_distText.GetComponent<tk2dTextMesh>().text = "- " + m_maxMeterDist + "M";
            calculateLenghtofEachBar(m_maxMeterDist);
            // m_maxMeterHeight is set only here, so startNewChaseMeterObjective relies on an
            // earlier enable having taken this branch.
            m_maxMeterHeight = 760.0f;
            m_spriteId[0] = m_meterBar.GetComponent<tk2dSprite>().GetSpriteIdByName("red");
            m_spriteId[1] = m_meterBar.GetComponent<tk2dSprite>().GetSpriteIdByName("yellow");
            m_spriteId[2] = m_meterBar.GetComponent<tk2dSprite>().GetSpriteIdByName("green");
            m_blinkCount = 5;
            m_blinkDiff = 0.5f;
            m_isChaseMeterBlink = true;


            // In the tutorial the dot is placed at 20% of the chase distance and Update stays idle
            // until startNewObjective. For distance 500 that gives 100, so Y = 380 - (760 / 500) *
            // 100 = 228.
            if (GameInfo.Instance().getTutorial() == 1)
            {
                DataManager.instance.setBttDistance(m_maxMeterDist * 0.2f);
                m_bttNewDistY = m_bttStartPos - (m_maxMeterHeight / m_maxMeterDist) * DataManager.instance.getBttDistance();
                m_bttDot.transform.localPosition = new Vector3(m_bttDot.transform.localPosition.x, m_bttNewDistY, m_bttDot.transform.localPosition.z);
                m_isNewObjctvStart = false;
            }
            else
            {
                m_isNewObjctvStart = true;
            }
        }
    }
    void OnDisable()
    {
       
         // Restores the text and glow to their resting visibility, so a blink cut off by disabling
         // does not leave the text hidden or the glow shown.
         if (!m_distText.GetComponent<MeshRenderer>().renderer.enabled)
        {
            m_distText.GetComponent<MeshRenderer>().renderer.enabled = true;
        }
        if(m_Meterglow.GetComponent<MeshRenderer>().renderer.enabled)
        {
            m_Meterglow.GetComponent<MeshRenderer>().renderer.enabled = false;
        }

        
    }
   
	void Update () {
        if (m_isNewObjctvStart)
        {
            // Objective progress is checked with the distance truncated to an int.
            ObjectivesManager.Instatnce.checkChaseObjectives((int)DataManager.instance.getBttDistance());
            // Each unit of distance moves the dot down 760 / m_maxMeterDist. With 500 max and
            // distance 250, Y = 380 - 380 = 0, the middle of the meter.
            m_bttNewDistY = m_bttStartPos - (m_maxMeterHeight / m_maxMeterDist) * DataManager.instance.getBttDistance();
            m_bttDot.transform.localPosition = new Vector3(m_bttDot.transform.localPosition.x, m_bttNewDistY, m_bttDot.transform.localPosition.z);

            checkForBlinks();
            blinkObjects();
          
            // With 500 max: below 50 is red, 50 to 250 yellow, 250 to 350 green. A value exactly
            // on a threshold, or at or above m_maxGreenDist, keeps the current sprite.
            if(DataManager.instance.getBttDistance() > m_maxRedDist && DataManager.instance.getBttDistance() < m_maxYellowDist)
            {
                changeSprite(m_meterBar, m_spriteId[1]);
            }
            else if(DataManager.instance.getBttDistance() > m_maxYellowDist && DataManager.instance.getBttDistance() < m_maxGreenDist)
            {
                changeSprite(m_meterBar, m_spriteId[2]);
            }
            else if(DataManager.instance.getBttDistance()< m_maxRedDist)
            {
                changeSprite(m_meterBar, m_spriteId[0]);
            }
        }
	}

    void checkForBlinks()
    {
        // Runs only outside the tutorial. |Y| > 380 means the dot has left the meter, so the
        // distance is below 0 or above m_maxMeterDist; max 500 and distance 510 give Y = -395.2.
        // The dot is then hidden and the objective-ending text blink is queued.
        if(GameInfo.Instance().getTutorial() == 0)
        {
            if (Mathf.Abs(m_bttNewDistY) > (m_maxMeterHeight / 2))
            {
                m_bttDot.SetActive(false);
                m_blinkStates = blinkStates.E_TextNewObjctv;
            }
            else if (ChaseController.instance.isAgentinScreen() && !m_isChaseMeterBlink)
            {
                m_blinkStates = blinkStates.E_Meter;
            }
        }   
    }
    void blinkObjects()
    {
        switch (m_blinkStates)
        {
            case blinkStates.E_Both :
                {
                    startBlinkingText(m_distText, false, false);
                    startBlinkingChaseMeter(m_Meterglow, true, false);
                    break;

                }
            case blinkStates.E_Meter:
                {
                    startBlinkingChaseMeter(m_Meterglow, true, false);

                    break;
                }
            case blinkStates.E_Text:
                {
                    startBlinkingText(m_distText, false, false);

                    break;
                }
            // startBlinkingText sets E_None, so the state is overwritten afterwards with
            // E_ObjctComplete. It stays there, which makes a later OnEnable load the next
            // objective.
            case blinkStates.E_TextNewObjctv:
                {
                    startBlinkingText(m_distText, false, true);
                    m_blinkStates = blinkStates.E_ObjctComplete;

                    break;
                }

            case blinkStates.E_None:
                {
                    break;
                }
        }

    }

    /// <summary>
    /// Marks the glow blink as running before it starts, and activates the glow so its renderer can
    /// be toggled. With m_deactivateObj true the glow ends hidden and inactive.
    /// </summary>
    void startBlinkingChaseMeter(GameObject m_obj, bool m_deactivateObj, bool m_startNewObj)
    {
        m_isChaseMeterBlink = true;
        m_blinkStates = blinkStates.E_None;

        if(!m_obj.activeSelf)
        {
            m_obj.SetActive(true);
        }

        StartCoroutine(DoBlinks(m_obj, m_deactivateObj, m_startNewObj));

    }
    /// <summary>
    /// With m_startNewObj true, Update stops until startNewChaseMeterObjective resumes it, so
    /// meanwhile the dot stays put and no blinks are requeued.
    /// </summary>
    void startBlinkingText(GameObject m_obj, bool m_deactivateObj, bool m_startNewObj)
    {
        if(m_startNewObj)
        {
            m_isNewObjctvStart = false;
        }
        m_blinkStates = blinkStates.E_None;

        
        StartCoroutine(DoBlinks(m_obj, m_deactivateObj, m_startNewObj));

    }



    IEnumerator DoBlinks(GameObject m_obj, bool m_deactObj_, bool m_newObjctv)
    {
        // An even toggle count returns the renderer to its starting state before the final state
        // is forced below.
        for(int i=0; i < m_blinkCount*2; i++)
        {
            m_obj.GetComponent<MeshRenderer>().renderer.enabled = !m_obj.GetComponent<MeshRenderer>().renderer.enabled;
            yield return new WaitForSeconds(m_blinkDiff);
        }
        
      
        
        m_obj.GetComponent<MeshRenderer>().renderer.enabled = !m_deactObj_;
        m_obj.SetActive(!m_deactObj_);

        // Once all chase objectives are done, the distance text stays hidden.
        if(ObjectivesManager.Instatnce.isChaseObjectivesComleted())
        {
            m_distText.SetActive(false);
        }

        // Cleared after text blinks as well as glow blinks, which lets checkForBlinks queue
        // another meter blink.
        m_isChaseMeterBlink = false;
        if(m_newObjctv)
        {

            StartCoroutine(startNewChaseMeterObjective(ObjectivesManager.Instatnce.getChaseDistForCurrentChaseID()));
        }
    }
    IEnumerator startNewChaseMeterObjective(float m_dist)
    {
        // Update stays idle during this 2-second pause because m_isNewObjctvStart is false.
        yield return new WaitForSeconds(2.0f);

        m_bttDot.SetActive(true);

        m_maxMeterDist = m_dist;
        calculateLenghtofEachBar(m_maxMeterDist);
        // The new objective starts at distance 20, not at a fraction of the new chase distance.
        // With 500 max, Y = 380 - 1.52 * 20 = 349.6; Update applies it to the dot.
        DataManager.instance.setBttDistance(20.0f);  

        m_bttNewDistY = m_bttStartPos - (m_maxMeterHeight / m_maxMeterDist) * DataManager.instance.getBttDistance();
        m_distText.GetComponent<tk2dTextMesh>().text = "- " + m_dist;
        m_distText.GetComponent<MeshRenderer>().renderer.enabled = true;
        if (ObjectivesManager.Instatnce.isChaseObjectivesComleted())
        {
            m_distText.SetActive(false);
        }
        // Queues one text blink for the new distance, then reactivates Update.
        m_blinkStates = blinkStates.E_Text;
        m_isNewObjctvStart = true;

        

     }
    void changeSprite(GameObject m_obj, int id)
    {
        // Assigns only on change, so the per-frame call does not reassign an unchanged sprite.
        if(m_obj.GetComponent<tk2dSprite>().spriteId!= id)
       m_obj.GetComponent<tk2dSprite>().spriteId = id;
    }

    /// <summary>
    /// Thresholds sit at 10%, 50% and 70% of the chase distance, so 500 gives 50, 250 and 350.
    /// </summary>
    void calculateLenghtofEachBar(float m_dist)
    {
        m_maxRedDist = m_dist * (1.0f / 10.0f);
        m_maxYellowDist = m_dist * (1.0f / 2.0f);
        m_maxGreenDist = m_dist * (7.0f / 10.0f);
     }

    /// <summary>
    /// Leaves the tutorial's idle state: queues both blinks, enables Update and resets the distance
    /// to 20% of the current chase distance.
    /// </summary>
    public void startNewObjective()
    {
        m_blinkStates = blinkStates.E_Both;
        m_isNewObjctvStart = true;
        DataManager.instance.setBttDistance(m_maxMeterDist * 0.2f);
    }

    public void changeBlinkState(blinkStates m_state)
    {
        m_blinkStates = m_state;
    }

    public void TutorialblinkObjects(GameObject m_obj)
    {
      
        StartCoroutine(startTutBlinking(m_obj));
    }

    /// <summary>
    /// Toggles m_obj active, starting inactive, m_blinkCount * 2 times at 0.4 s intervals (10 times
    /// over 4 s with count 5), and leaves it inactive.
    /// </summary>
    IEnumerator startTutBlinking(GameObject m_obj)
    {
        bool m_activate = false;
        for (int i = 0; i < (m_blinkCount*2); i++)
        {
            m_obj.SetActive(m_activate);
            yield return new WaitForSeconds(0.4f);
            m_activate = !m_activate;
        }
        m_obj.SetActive(false);
    }
}
