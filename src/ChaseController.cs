/*
 * Moves a chaser that trails the player, but only after startGame has run: it fetches the player,
 * sets gameActive and subscribes to pausing, which reset undoes. Each active Update does several
 * things. It picks on-screen or hidden status from a timer and the active power-up, and raycasts
 * down onto platform layers for ground height. It then steps an animation state machine, and
 * RotateBtt places the chaser lastDist behind the player along a smoothed heading, turned to face
 * the player. Other code steers it through changeAnimationState, setBttDist, approach and the grab
 * methods.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChaseController : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake, so the last instance to wake is the one reached through it.
    /// </summary>
    public static ChaseController instance;

    public string runAnimationName = "Run";
    public string frontSlideAnimationName = string.Empty;
    public string jumpAnimationName = string.Empty;
    public string stopAnimationName = string.Empty;
    public string grabAnimationName = string.Empty;

    public Vector3 spawnPosition;
    public Vector3 spawnRotation;
    public Vector3 hiddenDistance;
    public Vector3 visibleDistance;

    public float moveSpeed;
    public float rotateSpeed;
    public float visibleDuration;

    private float startTime;
    /// <summary>
    /// isVisible compares against this. It starts at -visibleDuration, which makes isVisible false
    /// until approach is called.
    /// </summary>
    private float approachTime;
    private float pauseTime;

    private int platformLayer;
    private bool gameActive;

    private PlayerController		playerController;
    private Transform				playerTransform;
    private Transform				thisTransform;
    private Animation				thisAnimation;
    /// <summary>
    /// The distance behind the player that is actually applied. It eases toward m_dist each frame.
    /// </summary>
    private float					lastDist = 10;

    public bool m_moveAgentinScreen;
    public bool m_playStopAnim;
    /// <summary>
    /// Seconds spent on screen. hideAgent and resetBttLerp reset it.
    /// </summary>
    private float timer;

    private Vector3 newBttPos;

    private float m_targetHeight;
    private bool m_playOnce;

    private bool m_bttJump;
    private bool m_enableJump;
    private bool m_playBttGrab;

    public float m_timeToDisableJump;
    public List<GameObject> m_bttComponents = new List<GameObject>();
    private float m_dist;
    private float lerpFactor;
    /// <summary>
    /// Copy spawned by playBttGrab. Update keeps it at the chaser's position, and
    /// enableDisableCharComponents(true) destroys it.
    /// </summary>
    private GameObject m_grabChar;

    public enum AnimStates
    {
        E_NONE,
        E_BTTRUN,
        E_BTTJUMP,
        E_BTTSTOP,
        E_BTTFRONTSLIDE,
        E_BTTGRAB
    }

    public AnimStates m_animStates;

    public void Awake()
    {
        instance = this;
    }

	// Use this for initialization
	public void Start () {
        m_moveAgentinScreen = true;
        newBttPos = Vector3.zero;
        thisTransform = transform;
        thisAnimation = animation;
        lerpFactor = 1f;

		thisTransform.position = spawnPosition;
		thisTransform.eulerAngles = spawnRotation;
        
        // Bitmask of the three layers the ground raycast may hit.
        platformLayer = (1 << LayerMask.NameToLayer("Platform")) | (1 << LayerMask.NameToLayer("PlatformJump")) | (1 << LayerMask.NameToLayer("Floor"));
	}

	public void startGame () {

        playerController = PlayerController.instance;
		playerTransform = playerController.transform;
        startTime       = Time.time;
        approachTime    = -visibleDuration;
        changeAnimationState(AnimStates.E_BTTRUN);
		gameActive = true;

        // startGame subscribes and reset unsubscribes, so calling startGame twice without reset
        // registers gamePaused twice.
        GameManager.instance.onPauseGame += gamePaused;
	}

	public void reset () {
		thisTransform.position = spawnPosition;
		thisTransform.eulerAngles = spawnRotation;
        gameActive = false;

        GameManager.instance.onPauseGame -= gamePaused;
	}

    void setDistance(float dist)
    {
        m_dist = dist;
    }

    // Update is called once per frame
    public void Update()
    {
        if (!gameActive) return;

        timer += Time.deltaTime;
        if (m_grabChar != null)
            m_grabChar.transform.position = transform.position;

        // Stays on screen for visibleDuration seconds unless the SpeedingBullet power-up is
        // active. Once hideAgent clears the flag, this branch is not taken again until
        // moveAgentInScreen or setAgentinScreen(true) is called.
        if (m_moveAgentinScreen && timer <= visibleDuration && PowerUpController.instance.getActivePowerUp() != PowerType.E_SpeedingBullet)
        {
            moveAgentInScreen();
        }
        else
        {
            hideAgent();
        }
		RaycastHit hit;
		// Casts from one unit above the chaser straight down, with no length limit, onto platform
		// layers only.
		if (Physics.Raycast(thisTransform.position + Vector3.up, -thisTransform.up, out hit, Mathf.Infinity, platformLayer))
		{
            newBttPos = thisTransform.position;
			
			// Picks the target distance: 4 units on screen and 25 hidden. While the game-over flag
			// is set, the distance given to setBttDist is kept instead. Nothing changes when the
			// ray misses.
			if (m_moveAgentinScreen)
			{
                if (!GameManager.instance.m_isGameOver)
                    m_dist = 4f;
 
			}
			else
			{
                if (!GameManager.instance.m_isGameOver)
                    m_dist = 25f;
			}
            // During the transition state the ground height is not taken, so newBttPos.y keeps the
            // chaser's own height.
            if(Revival.instance.m_gamePlayState != Revival.GamePlayState.E_Transition)
            newBttPos.y = hit.point.y;
		}
        // m_playOnce makes each state act once after changeAnimationState. When the clip ends with
        // the flag spent, jump and slide fall back to run.
        switch (m_animStates)
        {
            
            case AnimStates.E_BTTRUN:
                if (m_playOnce)
                {
                    m_playOnce = false;
                    m_bttJump = false;
                    // Run starts after a 0.2-second delay in a coroutine, and leaving a jump
                    // clears m_bttJump so ground snapping resumes.
                    StartCoroutine("delayBttRun");
                }
                break;
            case AnimStates.E_BTTSTOP:
                if (!thisAnimation.IsPlaying(stopAnimationName) && m_playOnce)
                {
                    m_playOnce = false;
                    thisAnimation.Play(stopAnimationName);
                }
                break;
            case AnimStates.E_BTTJUMP:
                if (!thisAnimation.IsPlaying(jumpAnimationName))
                {
                    // A jump plays only while m_enableJump is set; otherwise the state drops
                    // straight back to run.
                    if (m_playOnce && m_enableJump)
                    {
                        m_playOnce = false;
                        m_bttJump = true;
                        thisAnimation.Play(jumpAnimationName);
                    }
                    else
                    {
                        changeAnimationState(AnimStates.E_BTTRUN);
                    }
                }
                break;
            case AnimStates.E_BTTFRONTSLIDE:
                if (!thisAnimation.IsPlaying(frontSlideAnimationName))
                {
                    if (m_playOnce)
                    {
                        m_playOnce = false;
                        thisAnimation.Play(frontSlideAnimationName);
                    }
                    else
                    {
                        changeAnimationState(AnimStates.E_BTTRUN);
                    }
                }
                break;
            case AnimStates.E_BTTGRAB:
                if (!thisAnimation.IsPlaying("BttAgentGrab"))
                {
                    if (m_playOnce)
                    {
                        m_playOnce = false;
                        thisAnimation["BttAgentGrab"].speed = 1.5f;
                        thisAnimation.Play("BttAgentGrab");

                        PlayerAnimation.instance.ChangeAnimationState(PlayerAnimation.PlayerAnimationState.E_SCIENTISTCAUGHT, true);
                    }
                    else
                    {
                        // After the grab clip, the state moves to E_NONE, which no case handles,
                        // so the machine goes idle.
                        changeAnimationState(AnimStates.E_NONE);
                    }
                }
                break;
        }

        RotateBtt();
    }

    IEnumerator delayBttRun()
    {
        yield return new WaitForSeconds(0.2f);
        thisAnimation.Play(runAnimationName);
    }

    public void bttRun()
    {
        thisAnimation.Play(runAnimationName);
    }

    public void moveAgentInScreen()
    {
        m_moveAgentinScreen = true;
        m_enableJump = true;
    }

    public void hideAgent()
    {
        timer = 0;
		m_moveAgentinScreen = false;
    }

    IEnumerator disableJump()
    {
        yield return new WaitForSeconds(m_timeToDisableJump);
        m_enableJump = false;
    }

    /// <summary>
    /// The heading eases toward the player's yaw at 10 * deltaTime. The chaser is placed at the
    /// player and pushed back lastDist along that heading. With lastDist 10, m_dist 4, lerpFactor 1
    /// and deltaTime 0.02, lastDist becomes 9.88.
    /// </summary>
    public void RotateBtt()
    {
        float wantedRotation = playerTransform.eulerAngles.y;
        float rotation = thisTransform.eulerAngles.y;
        rotation = Mathf.LerpAngle(rotation, wantedRotation, 10f * Time.deltaTime);
        Quaternion currentRotation = Quaternion.Euler(0, rotation, 0);


        thisTransform.position = playerTransform.position;

        lastDist = Mathf.Lerp(lastDist, m_dist, Time.deltaTime * lerpFactor);
        thisTransform.position -= currentRotation * Vector3.forward * lastDist;

        // Farther than 10 units back, jumping is disabled, and that also restores ground snapping
        // below.
        if(lastDist > 10)
        {
            m_enableJump = false;
        }
        if (!m_bttJump || !m_enableJump)
		{
			thisTransform.position = new Vector3(thisTransform.position.x, newBttPos.y,   thisTransform.position.z);
		}
		Vector3 relativePoint = playerTransform.position - transform.position;
		Quaternion relativeRotation = Quaternion.LookRotation(relativePoint);

        // Slerp clamps its factor at 1, so at 100 * deltaTime the chaser faces the player almost
        // at once while the player is above a platform.
        if (PlayerController.instance.abovePlatform(true))
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, relativeRotation, 100f * Time.deltaTime);
        }
        else
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, relativeRotation, 10f * Time.deltaTime);
        }
    }

	public void approach () {
		approachTime = Time.time;
	}

	/// <summary>
	/// True for visibleDuration seconds after the last approach call.
	/// </summary>
	public bool isVisible () {
		return (Time.time < approachTime + visibleDuration);
	}

	public void transitionHeight(float amount) {
		Vector3 position = thisTransform.position;
		position.y -= amount;
		thisTransform.position = position;
	}

    /// <summary>
    /// Requires startGame, which sets playerController. The grab prefab is picked by the selected
    /// character's index. The chaser's and the player's components are hidden while the copy plays
    /// the grab.
    /// </summary>
    public void playBttGrab()
    {
        m_grabChar = (GameObject)Instantiate(GameManager.instance.m_grabCharacters[GameInfo.Instance().getSelectedCharacter()],transform.position,Quaternion.identity);
        m_grabChar.transform.rotation = playerController.transform.rotation;
        enableDisableCharComponents(false);

        m_grabChar.animation.Play(grabAnimationName);
    }

    public void gameOver(GameOverType gameOverType) {
	}

    /// <summary>
    /// Disabling the component stops Update. On resume, the paused span is added to startTime and
    /// approachTime. With approach at 20, visibleDuration 5 and a pause from 21 to 24, approachTime
    /// becomes 23 and isVisible holds until 28.
    /// </summary>
    public void gamePaused(bool paused) {
        thisAnimation.enabled = !paused;
        if (paused) {
            pauseTime = Time.time;
            enabled = false;
        }
        else {
            startTime += Time.time - pauseTime;
            approachTime += Time.time - pauseTime;
            enabled = true;
        }
    }

    public bool isAgentinScreen()
    {
        return m_moveAgentinScreen;
    }

    public void setAgentinScreen(bool flag)
    {
        m_moveAgentinScreen = flag;
    }

    public void stopBttAgent()
    {
        m_playStopAnim = true;
        if(!animation.IsPlaying("BttAgentStop"))
        thisAnimation.Play("BttAgentStop");
    }

    /// <summary>
    /// Uses the ground height from the last raycast hit.
    /// </summary>
    public void setBTTonPlatform()
    {
        transform.position = new Vector3(transform.position.x, newBttPos.y, transform.position.z);
    }

    /// <summary>
    /// The default true arms the new state's one-shot action for the next Update.
    /// </summary>
    public void changeAnimationState(AnimStates m_state, bool m_playOnce_ = true)
    {
        m_animStates = m_state;
        m_playOnce = m_playOnce_;
    }

    public AnimStates getanimationState()
    {
        return m_animStates;
    }

    /// <summary>
    /// Update overwrites m_dist on every ground hit unless the game-over flag is set, so dist_
    /// lasts only while that flag is on. lerpFactor persists.
    /// </summary>
    public void setBttDist(float dist_, float lerpFactor_,bool playOnce = true)
    {
        m_dist = dist_;
        lerpFactor = lerpFactor_;
        m_playBttGrab = playOnce;
    }

    /// <summary>
    /// Reports the jump-enable flag: moveAgentInScreen sets it, and RotateBtt clears it beyond 10
    /// units, as does the disableJump coroutine.
    /// </summary>
    public bool isBTTinScreen()
    {
        return m_enableJump;
    }

    public void resetBttLerp()
    {
        // Clears the game-over flag, so after this the raycast branch resumes setting the target
        // distance to 4 or 25.
        GameManager.instance.m_isGameOver = false;
        setBttDist(3f,1f,false);
        timer = 0;
    }

    public void enableDisableCharComponents(bool flag)
    {
        // Re-enabling removes the grab copy before the chaser's and the player's own components
        // are shown again.
        if(flag && m_grabChar != null)
        Destroy(m_grabChar);
        foreach (GameObject comp in m_bttComponents)
        {
            comp.SetActive(flag);
        }
        foreach(GameObject char_ in PlayerAnimation.instance.m_CharComponents)
        {
            char_.SetActive(flag);
        }
    }
}
