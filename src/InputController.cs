using UnityEngine;

/// <summary>
/// Turns the player's swipes and tilt into moves: up jumps, down slides, left and right turn at a
/// turn piece or else change lane; tilting shifts the player across the track.
/// </summary>
public class InputController : MonoBehaviour
{
	public static InputController instance;

	/// <summary>
	/// Set while a centre-slot trigger holds the player in the middle lane; lane changes wait.
	/// </summary>
	public bool groundFlag;

	/// <summary>
	/// How far, in pixels, a finger must move to make a swipe.
	/// </summary>
	public float swipeDistance = 40f;

	bool m_gestureEnabled;
	bool m_queJumpAnim;
	bool m_swiped;
	Vector2 m_touchStart;

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		if(!m_gestureEnabled || GameManager.instance.isGamePaused())
		{
			PlayerController.instance.tilt = 0;
			return;
		}
		PlayerController.instance.tilt = Mathf.Clamp(Input.acceleration.x, -1f, 1f);
		for(int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			if(touch.phase == TouchPhase.Began)
			{
				m_touchStart = touch.position;
				m_swiped = false;
			}
			else if(!m_swiped && (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Ended))
			{
				Vector2 delta = touch.position - m_touchStart;
				if(delta.magnitude >= swipeDistance)
				{
					m_swiped = true;
					swipe(delta);
				}
			}
		}
	}

	void swipe(Vector2 delta)
	{
		if(Mathf.Abs(delta.y) > Mathf.Abs(delta.x))
		{
			if(delta.y > 0)
			{
				if(PlayerController.instance.isJumping)
					m_queJumpAnim = true;
				else
					PlayerController.instance.jump(true);
			}
			else if(!PlayerController.instance.isJumping)
			{
				PlayerAnimation.instance.slide();
				PlayerController.instance.setCharacterColliderHeighthalf(true);
				SoundManager.instance.playeSfxSound("slide");
			}
			return;
		}
		bool right = delta.x > 0;
		if(PlayerController.instance.turn(right, true))
			return;
		// Swiped on a turn piece before its turn window: the turn waits for the window.
		PlatformObject platform = PlayerController.instance.getPlatformObject();
		if(platform != null && (right ? platform.rightTurn : platform.leftTurn) && !TurnTrigger.hasTurned)
		{
			if(right)
				PlayerAnimation.instance.TurnRight();
			else
				PlayerAnimation.instance.TurnLeft();
			return;
		}
		int slot = (int)PlayerController.instance.getSlot() + (right ? 1 : -1);
		if(!groundFlag && slot >= (int)SlotPosition.Left && slot <= (int)SlotPosition.Right)
			PlayerController.instance.changeSlots((SlotPosition)slot);
	}

	/// <summary>
	/// A jump swiped during a jump; asking takes it.
	/// </summary>
	public bool getQueJumpAnim()
	{
		bool queued = m_queJumpAnim;
		m_queJumpAnim = false;
		return queued;
	}

	public void setGestureEnabled(bool enabled)
	{
		m_gestureEnabled = enabled;
		m_queJumpAnim = false;
	}
}
