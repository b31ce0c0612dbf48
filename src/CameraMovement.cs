/*
 * Follows the player target with a damped third-person camera and adds a decaying random shake.
 * Other code sets height, rotation, distance and field-of-view offsets on it. Start records the
 * camera and target poses that reset restores. Update applies the shake, and LateUpdate places the
 * camera behind and above the target, then turns it toward the target with damping that depends on
 * platform slope and jumping. Both do nothing in pause or death states.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    /// <summary>
    /// NONE skips both placement and the final turn toward the target. E_INITIAL_ANIM_01 has no
    /// case in either switch, so only the turn step runs for it.
    /// </summary>
    public enum CAMERA_STATE
    {
        NONE = 0,
        E_INITIAL_ANIM_01,
        E_GAMEPLAY
    }
    public Transform target;
    public float rotationDamping;

    public static CameraMovement instance;
    public GameObject playerCamera;

    public CAMERA_STATE m_currCameraState;
    private Transform lookAtPoint;
    private float currentTime= 0.0f;

    public bool isShaking = false;
    public float shakeIntensity;
    public float shakeDuration;

    /// <summary>
    /// Falls linearly by shakeDelta per second from shakeIntensity while shaking.
    /// </summary>
    private float currentShakeIntensity = 0f;
    private float shakeDelta = 0f;
    private float shakeStartTime = 0.0f;
    	
	/*
		Gameplay camera vars
	*/
    Vector3 m_startPosition;
    Quaternion m_startRotation;
    float m_startFov;
    private Vector3 m_targetStartPosition;
	private Quaternion m_targetStartRotation;
    private Vector3 m_targetPos;

    public GameObject	portal;
	public float		deltaHeight;
	public Vector3		deltaRotation ;
	public float		deltaDistance;
	public float		deltaFov;
    /// <summary>
    /// Baseline follow distance; currentDistance eases toward distance plus deltaDistance.
    /// </summary>
    public float distance = 1.0f;
	
	public float height = 3.0f;
	[HideInInspector]
	public float heightDamping = 2.0f;
	public float farClip = 240.0f;
	public float currentDistance;
    /// <summary>
    /// The target's local y from Start; LateUpdate eases the target toward this value plus 3.
    /// </summary>
    public float targetLocalY;
	float	m_startDistance;
	
	public GameObject Lab;
    void Awake() {
		instance = this;
    
	}

	void Start()
	{
		playerCamera = gameObject ;
		currentTime = 0;
		isShaking = false;
		currentTime = 0.0f;
		
		m_startPosition = transform.position;
		m_startRotation = transform.rotation;
		// Reads the Camera on this object, so the object must have one.
		m_startFov = transform.camera.fieldOfView;

		deltaHeight	= 0.0f;
		deltaRotation = Vector3.zero;
		deltaDistance = 0.0f;
		deltaFov = 0.0f;
		playerCamera.camera.farClipPlane = farClip;
		m_startDistance = 0.0f;
		currentDistance = m_startDistance;
		m_currCameraState = CAMERA_STATE.E_GAMEPLAY;
        // Start reads target.parent, so the target must have a parent.
        targetLocalY = target.localPosition.y;
        m_targetStartPosition = target.parent.position;
        m_targetStartRotation = target.parent.rotation;
        m_targetPos = target.position;
	}
    public void reset() {
        playerCamera = gameObject;

        transform.position = m_startPosition;
        transform.rotation = m_startRotation;
        // The parent is restored before the target, so the target's world and local positions are
        // set relative to the restored parent.
        target.parent.position = m_targetStartPosition ;
        target.parent.rotation = m_targetStartRotation ;
        transform.camera.fieldOfView = m_startFov;
        target.position = m_targetPos;
        target.localPosition = new Vector3(target.localPosition.x, targetLocalY, target.localPosition.z);
        currentTime = 0;
        isShaking = false;
        setCameraState(CAMERA_STATE.E_GAMEPLAY);

        currentTime = 0.0f;
        deltaHeight = 0.0f;
        deltaRotation = Vector3.zero;
        deltaDistance = 0.0f;
        deltaFov = 0.0f;
        playerCamera.camera.farClipPlane = farClip;
        m_startDistance = 0.0f;
        currentDistance = m_startDistance;
    }

    void Update()
    {
        if (Revival.instance.m_gamePlayState == Revival.GamePlayState.E_Pause || Revival.instance.m_gamePlayState == Revival.GamePlayState.E_Death) {
            return;

        }
        switch ( m_currCameraState)
        {
				case	CAMERA_STATE.E_GAMEPLAY :
					
					if ( isShaking )
		            {
                        Vector3 rotation=playerCamera.transform.eulerAngles;
                        // Offsets each axis by a random amount within plus or minus the current
                        // intensity. It reads world eulerAngles but writes localEulerAngles, and
                        // these agree only when the camera's parent is unrotated or absent.
                        rotation.Set(rotation.x + UnityEngine.Random.Range(-currentShakeIntensity, currentShakeIntensity),
                                        rotation.y + UnityEngine.Random.Range(-currentShakeIntensity, currentShakeIntensity),
                                        rotation.z + UnityEngine.Random.Range(-currentShakeIntensity, currentShakeIntensity));
			            // Example: intensity 2 and duration 0.5 give shakeDelta 4, so intensity is
			            // 1 after 0.25 seconds. The offsets are not undone; the turn step in
			            // LateUpdate brings the view back toward the target.
			            currentShakeIntensity -= shakeDelta * Time.deltaTime;
                        playerCamera.transform.localEulerAngles=rotation;
                        // Ends after shakeDuration seconds, measured with Time.time from
                        // shakeStartTime.
                        if ( (Time.time - shakeStartTime)>shakeDuration)
			            {
				            	isShaking = false;
			            }
		            }
		            break;
				case	CAMERA_STATE.NONE :
						break ;
        }
    }
	void LateUpdate() {
		if (Revival.instance.m_gamePlayState == Revival.GamePlayState.E_Pause || Revival.instance.m_gamePlayState == Revival.GamePlayState.E_Death) {
			return;

		}
		switch ( m_currCameraState)
		{
				case	CAMERA_STATE.E_GAMEPLAY :
			{
                
                if (GameManager.instance.isGamePaused())
                {
                    return;
                }
					// The lerp fraction is damping times deltaTime; with heightDamping 2 and a
					// 0.02-second frame, the target closes 4% of the gap each frame.
					float yValue= Mathf.Lerp(target.localPosition.y, targetLocalY+3, heightDamping * Time.deltaTime);
                Vector3 position=target.localPosition;
                position.y=yValue;
					target.localPosition =position;

					Vector3 currentPosition = transform.position ;
		        // Calculate the current rotation angles
		        float wantedRotationAngle = target.eulerAngles.y+deltaRotation.y;
				float wantedHeight = target.position.y+height+deltaHeight;
				float wantedDistance = distance+deltaDistance;
				currentDistance = Mathf.Lerp(currentDistance, wantedDistance, heightDamping * Time.deltaTime);
				float currentRotationAngle = transform.eulerAngles.y;
				float currentHeight = transform.position.y;
	
		        // Damp the rotation around the y-axis
		        currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		        // Damp the height
		        currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
	
		        // Convert the angle into a rotation
		        var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		        Quaternion wantedRotation = Quaternion.Euler(deltaRotation);
				// Field of view eases toward the starting value plus deltaFov, with the same
				// damping as height.
				transform.camera.fieldOfView = Mathf.Lerp(transform.camera.fieldOfView, m_startFov+deltaFov, heightDamping * Time.deltaTime);
		        // Set the position of the camera on the x-z plane to:
		        // distance meters behind the target
		        transform.position = target.position;
		        // Example: at yaw 0 with currentDistance 1, the camera sits 1 unit behind the
		        // target along -z. The next step replaces its height with the damped height.
		        transform.position -= currentRotation * Vector3.forward * currentDistance;
	
		        // Set the height of the camera
		        transform.position = new Vector3( transform.position.x,currentHeight,transform.position.z);
			
			}
				break ;
				case		CAMERA_STATE.NONE :
				break ;
		}
		// The turn runs only while the game is active and not paused and the state is not NONE.
		if(m_currCameraState != CAMERA_STATE.NONE && GameManager.instance.isGameActive() && !GameManager.instance.isGamePaused()){
			
			Vector3 displacementAngle = target.position - transform.position;
			Quaternion wantedRotationA = Quaternion.LookRotation(displacementAngle);
		
			// Over a platform the camera snaps to look at the target. Otherwise it slerps, ten
			// times faster on upward slopes and on downward slopes when not jumping.
			if (PlayerController.instance.abovePlatform(true)) {
			transform.LookAt(target.position);
			}else {
					if(PlayerController.instance.platformObject!= null){
				if (PlayerController.instance.platformObject.slope == PlatformSlope.Up) {
					transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotationA, 10 * rotationDamping * Time.deltaTime);
				}else if(PlayerController.instance.platformObject.slope == PlatformSlope.Down) {
                    if(PlayerController.instance.isJumping)
                        transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotationA, rotationDamping * Time.deltaTime);
                    else
                        transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotationA, 10 * rotationDamping * Time.deltaTime);
				}else {
					transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotationA, rotationDamping * Time.deltaTime);
						}
					}else {
						transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotationA, rotationDamping * Time.deltaTime);
					}
			}
		}
	}

	/*
	 * Slide the camera up for short duration :
	 * Use for fading in and out portals in game
	 */
	public void moveCameraUp(float _delta)
	{
		// moveCameraUp and moveCameraDown both store _delta as given, so its sign sets the
		// direction; moveCameraCenter clears it.
		deltaHeight = _delta ;
	}
	public void moveCameraDown(float _delta)
	{
		deltaHeight = _delta ;
	}
	public void moveCameraCenter()
	{
		deltaHeight = 0.0f ;
	}
	public void  rotateCamera(Vector3 _delta)
	{
		deltaRotation = _delta ;
	}
	/// <summary>
	/// Added to distance in LateUpdate, so a negative value brings the camera closer.
	/// </summary>
	public void  moveCameraForward(float _delta)
	{
		deltaDistance = _delta ;
	}
	public void  changeCameraFocal(float _delta)
	{
		deltaFov = _delta ;
	}

	/*
		Shake the camera :
		Just call this function
	*/
	public void shakeCamera()
	{
        // The state is forced to E_GAMEPLAY even when the call then returns without starting a
        // shake.
        setCameraState (CAMERA_STATE.E_GAMEPLAY);
		// A shake already running is not restarted, and a zero intensity or zero duration starts
		// none, which also avoids dividing by a zero duration below.
		if(isShaking || shakeIntensity == 0.0f || shakeDuration == 0.0f)
		{
			return ;
		}
		
		// Enables the component so that Update runs and applies the shake.
		if(!this.enabled)
            this.enabled = true;
        
        isShaking = true;
        shakeStartTime = Time.time;
        currentShakeIntensity = shakeIntensity;
        shakeDelta = shakeIntensity / shakeDuration;
	
	}
	/// <summary>
	/// Determines whether this instance is current camera state the specified _state.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is current camera state the specified _state; otherwise, <c>false</c>.
	/// </returns>
	/// <param name='_state'>
	/// _state.
	/// </param>
	public bool isCurrentCameraState( CAMERA_STATE _state)
	{
		if ( m_currCameraState == _state)
		{
			return true ;	
		}
		return false ;
	}
	/// <summary>
	/// Sets the state of the camera.
	/// </summary>
	/// <param name='_state'>
	/// _state.
	/// </param>
	public void setCameraState( CAMERA_STATE _state)
	{
		m_currCameraState = _state ;
	}
	public	bool	lasstTap	;
	public	float	lastTapTime = 0.0f ;
	public	float	newTaptimeDiff = 0.0f ;
}
