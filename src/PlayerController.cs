using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Moves the player root along the track: forward at the run speed, sideways between the three
/// lanes of the current track line, up and down for jumps and the ground below. Running off the
/// track is a fall. The selected character is a child of this object.
/// </summary>
public class PlayerController : MonoBehaviour
{
	public static PlayerController instance;

	/// <summary>
	/// Metres a second at platform speed 1; the speeding bullet multiplies it by
	/// powerUpSpeedIncrease. jumpHeight is a jump's upward speed against gravity.
	/// </summary>
	public float forwardSpeed = 15f;
	public float laneChangeSpeed = 20f;
	public float gravity = 52.5f;
	public float jumpHeight = 21f;
	public float powerUpSpeedIncrease = 1.5f;
	public float fallDepth = 2f;
	public float stumbleTime = 0.5f;
	public int trailLength = 600;
	public int maxCollisions = 4;

	public GameObject m_coinMagnet;
	public GameObject[] m_powerEffects;
	public GameObject m_godEffect;

	public bool stopPlayerUpdate;
	public bool isJumping;
	public bool m_isInPortal;
	public float tilt;
	public PlatformObject platformObject;

	SlotPosition m_slot = SlotPosition.Center;
	Vector3 m_lineOrigin;
	Vector3 m_startPosition;
	Quaternion m_startRotation;
	bool m_canTurn;
	bool m_running;
	bool m_doubleCoins;
	bool m_colliderHalved;
	float m_verticalSpeed;
	float m_groundY;
	float m_partialMetre;
	bool m_rewinding;
	float m_rewoundTo;
	List<Vector3> m_trail = new List<Vector3>();
	List<float> m_trailYaw = new List<float>();
	List<float> m_trailMetres = new List<float>();
	float m_speedFactor = 1f;
	float m_stumbleFactor = 1f;
	int m_platformLayer;
	CapsuleCollider m_capsule;
	float m_capsuleHeight;
	Vector3 m_capsuleCenter;

	void Awake()
	{
		instance = this;
		m_startPosition = transform.position;
		m_startRotation = transform.rotation;
		m_lineOrigin = m_startPosition;
	}

	void Start()
	{
		m_platformLayer = 1 << LayerMask.NameToLayer("Platform");
	}

	void Update()
	{
		if(!m_running || stopPlayerUpdate || GameManager.instance.isGamePaused() || GameManager.instance.m_isGameOver)
			return;
		float dt = Time.deltaTime;
		Vector3 position = transform.position;

		float speed = forwardSpeed * SpeedVariation.platform_Speed * m_speedFactor * m_stumbleFactor;
		countMetres(speed * dt);
		// A reversed move direction rewinds the run back along the way it came.
		if(InfiniteObjectGenerator.instance.moveDirection.z < 0)
		{
			rewind(speed * dt);
			return;
		}
		if(m_rewinding)
		{
			m_rewinding = false;
			m_lineOrigin = position;
			// The distance goes back to what it was where the rewind stopped, so it matches where
			// the player stands.
			DataManager.instance.setDistance(0);
			m_partialMetre = m_rewoundTo;
			countMetres(speed * dt);
		}
		position += transform.forward * speed * dt;

		float slot = InfiniteObjectGenerator.instance.slotDistance;
		float lateral = Vector3.Dot(position - m_lineOrigin, transform.right);
		float wanted = Mathf.Clamp(((int)m_slot - 1) * slot + tilt * slot, -slot, slot);
		lateral = Mathf.MoveTowards(lateral, wanted, laneChangeSpeed * dt);
		position += transform.right * (lateral - Vector3.Dot(position - m_lineOrigin, transform.right));
		m_trail.Add(position - transform.right * lateral);
		m_trailYaw.Add(transform.eulerAngles.y);
		m_trailMetres.Add(DataManager.instance.getDistance() + m_partialMetre);
		if(m_trail.Count > trailLength)
		{
			m_trail.RemoveAt(0);
			m_trailYaw.RemoveAt(0);
			m_trailMetres.RemoveAt(0);
		}

		transform.position = position;
		bool grounded = abovePlatform(true);
		if(grounded && !isJumping && (UpDownTrigger.getIsOnSlope() || position.y - m_groundY < 0.5f))
		{
			position.y = m_groundY;
			m_verticalSpeed = 0;
		}
		else
		{
			m_verticalSpeed -= gravity * dt;
			position.y += m_verticalSpeed * dt;
			if(grounded && position.y <= m_groundY && m_verticalSpeed <= 0)
			{
				position.y = m_groundY;
				m_verticalSpeed = 0;
				isJumping = false;
			}
		}
		transform.position = position;

		// Nothing below and already well under the last ground: the run ends in a fall.
		if(!grounded && position.y < m_groundY - fallDepth && PlayerAnimation.instance.getAnimationState() != PlayerAnimation.PlayerAnimationState.E_FALL)
		{
			PlayerAnimation.instance.Fall();
		}
	}

	void countMetres(float metres)
	{
		m_partialMetre += metres;
		int whole = (int)m_partialMetre;
		if(whole != 0)
		{
			DataManager.instance.setDistance(DataManager.instance.getDistance() + whole);
			m_partialMetre -= whole;
		}
	}

	/// <summary>
	/// Goes back along the centre of the track the player ran, facing the way it ran it.
	/// </summary>
	void rewind(float metres)
	{
		m_rewinding = true;
		Vector3 position = transform.position;
		while(metres > 0 && m_trail.Count > 0)
		{
			Vector3 target = m_trail[m_trail.Count - 1];
			transform.rotation = Quaternion.Euler(0, m_trailYaw[m_trail.Count - 1], 0);
			float gap = Vector3.Distance(position, target);
			position = Vector3.MoveTowards(position, target, metres);
			metres -= gap;
			if(metres >= 0)
			{
				m_rewoundTo = m_trailMetres[m_trailMetres.Count - 1];
				m_trail.RemoveAt(m_trail.Count - 1);
				m_trailYaw.RemoveAt(m_trailYaw.Count - 1);
				m_trailMetres.RemoveAt(m_trailMetres.Count - 1);
			}
		}
		transform.position = position;
		m_verticalSpeed = 0;
		isJumping = false;
		abovePlatform(true);
	}

	/// <summary>
	/// The ground under the player; with registerPlatform, the piece it belongs to becomes the
	/// current platform and its height the ground height.
	/// </summary>
	public bool abovePlatform(bool registerPlatform)
	{
		RaycastHit hit;
		if(!Physics.Raycast(transform.position + Vector3.up * 2f, -Vector3.up, out hit, Mathf.Infinity, m_platformLayer))
			return false;
		if(registerPlatform)
		{
			m_groundY = hit.point.y;
			Transform t = hit.collider.transform;
			while(t != null && t.GetComponent<PlatformObject>() == null)
				t = t.parent;
			// A new piece brings a new turn.
			if(t != null && t.GetComponent<PlatformObject>() != platformObject)
			{
				platformObject = t.GetComponent<PlatformObject>();
				TurnTrigger.hasTurned = false;
			}
		}
		return true;
	}

	public PlatformObject getPlatformObject()
	{
		return platformObject;
	}

	/// <summary>
	/// The run begins or, after a revival, goes on.
	/// </summary>
	public void startRun(bool newRun)
	{
		if(newRun)
		{
			m_lineOrigin = transform.position;
			m_partialMetre = 0;
			m_trail.Clear();
			m_trailYaw.Clear();
			m_trailMetres.Clear();
		}
		else if(platformObject != null && (platformObject.leftTurn || platformObject.rightTurn) && !TurnTrigger.hasTurned)
		{
			// Revived at a turn that was missed: Revival takes the turn.
			m_canTurn = true;
			Revival.instance.objct = platformObject.gameObject;
			Revival.instance.m_turnflag = true;
		}
		m_running = true;
		m_verticalSpeed = 0;
		isJumping = false;
		stopPlayerUpdate = false;
		PlayerAnimation.instance.run();
	}

	/// <summary>
	/// Back to the start, standing, in the centre lane, out of the portal and any power.
	/// </summary>
	public void reset()
	{
		transform.position = m_startPosition;
		transform.rotation = m_startRotation;
		m_running = false;
		m_canTurn = false;
		m_slot = SlotPosition.Center;
		m_verticalSpeed = 0;
		m_speedFactor = 1f;
		m_stumbleFactor = 1f;
		isJumping = false;
		stopPlayerUpdate = false;
		m_isInPortal = false;
		platformObject = null;
		tilt = 0;
		m_lineOrigin = transform.position;
		setCharacterColliderHeighthalf(false);
		PlayerAnimation.instance.reset();
	}

	public void setCharacter(GameObject character)
	{
		m_capsule = character.GetComponent<CapsuleCollider>();
		m_capsuleHeight = m_capsule.height;
		m_capsuleCenter = m_capsule.center;
		m_colliderHalved = false;
	}

	public CapsuleCollider getCapsuleCollider()
	{
		return m_capsule;
	}

	/// <summary>
	/// Halves the character's collider for a slide, or gives it back its full height.
	/// </summary>
	public void setCharacterColliderHeighthalf(bool half)
	{
		m_colliderHalved = half;
		m_capsule.height = half ? m_capsuleHeight / 2 : m_capsuleHeight;
		m_capsule.center = half ? new Vector3(m_capsuleCenter.x, m_capsuleCenter.y / 2, m_capsuleCenter.z) : m_capsuleCenter;
	}

	public bool getIsSliding()
	{
		return m_colliderHalved;
	}

	public void changeSlots(SlotPosition slot)
	{
		m_slot = slot;
	}

	public SlotPosition getSlot()
	{
		return m_slot;
	}

	/// <summary>
	/// A jump from the ground; a queued jump (fromInput false) may start just before landing.
	/// </summary>
	public void jump(bool fromInput)
	{
		if(!m_running || GameManager.instance.m_isGameOver || (isJumping && fromInput))
			return;
		isJumping = true;
		m_verticalSpeed = jumpHeight;
		PlayerAnimation.instance.jump();
		SoundManager.instance.playeSfxSound(GameInfo.Instance().getSelectedCharacter() == 1 ? "jump female" : "jump");
	}

	public void setCanTurn(bool canTurn)
	{
		m_canTurn = canTurn;
		// Turns met while reviving are taken by Revival.
		if(canTurn && !TurnTrigger.hasTurned && (Revival.instance.m_gamePlayState == Revival.GamePlayState.E_GodMode || Revival.instance.m_gamePlayState == Revival.GamePlayState.E_Transition))
		{
			Revival.instance.objct = platformObject.gameObject;
			Revival.instance.m_turnflag = true;
		}
	}

	/// <summary>
	/// Turns onto the side track of the current turn piece when the player is in its turn window
	/// and that side is open; the player then runs in the middle lane of the new line.
	/// </summary>
	public bool turn(bool right, bool requested)
	{
		if(!m_canTurn || platformObject == null || !(right ? platformObject.rightTurn : platformObject.leftTurn))
			return false;
		Transform piece = platformObject.transform;
		float length = piece.FindChild("Length").GetComponent<BoxCollider>().size.z;
		Vector3 turnPoint = piece.position + piece.forward * (length / 2);
		transform.rotation = Quaternion.Euler(0, piece.eulerAngles.y + (right ? 90 : -90), 0);
		Vector3 along = transform.forward * Vector3.Dot(transform.position - turnPoint, transform.forward);
		transform.position = new Vector3(turnPoint.x + along.x, transform.position.y, turnPoint.z + along.z);
		m_lineOrigin = turnPoint;
		m_slot = SlotPosition.Center;
		m_canTurn = false;
		TurnTrigger.hasTurned = true;
		if(requested)
			SoundManager.instance.playeSfxSound("turn");
		return true;
	}

	/// <summary>
	/// After a rewind onto a turn piece, its turn may be taken again.
	/// </summary>
	public void checkForCurvedPlatform()
	{
		if(abovePlatform(true) && (platformObject.leftTurn || platformObject.rightTurn))
		{
			TurnTrigger.hasTurned = false;
		}
	}

	/// <summary>
	/// Switches a power's effect on or off; switching off ends every effect and gives back the
	/// run speed a cut-short speeding bullet left behind.
	/// </summary>
	public void activatePowerEffect(PowerType type, bool on, float duration)
	{
		if(!on)
		{
			m_coinMagnet.SetActive(false);
			m_doubleCoins = false;
			m_speedFactor = 1f;
			GameManager.instance.godMode = false;
			m_godEffect.SetActive(false);
			foreach(GameObject effect in m_powerEffects)
				effect.SetActive(false);
			PowerUpController.instance.playDoubleCoinEffect(false);
			PlayerAnimation.instance.setRunSpeed(SpeedVariation.getCurrAnimSpeed());
			return;
		}
		switch(type)
		{
		case PowerType.E_Magnet:
			m_coinMagnet.SetActive(true);
			break;
		case PowerType.E_DoubleCoin:
			m_doubleCoins = true;
			PowerUpController.instance.playDoubleCoinEffect(true);
			break;
		case PowerType.E_SpeedingBullet:
			m_speedFactor = powerUpSpeedIncrease;
			break;
		case PowerType.E_GodMode:
			GameManager.instance.godMode = true;
			m_godEffect.SetActive(true);
			return;
		}
		if(type != PowerType.E_None)
			m_powerEffects[(int)type - 1].SetActive(true);
	}

	public void activateGodEffect()
	{
		m_godEffect.SetActive(true);
	}

	/// <summary>
	/// A stumble: the player trips and slows for a moment while the chaser closes in.
	/// </summary>
	public void StumblePlayer()
	{
		if(PowerUpController.instance.checkToAvoidObstacles())
			return;
		PlayerAnimation.instance.Trip();
		ChaseController.instance.approach();
		StartCoroutine("stumble");
	}

	IEnumerator stumble()
	{
		m_stumbleFactor = 0.5f;
		yield return new WaitForSeconds(stumbleTime);
		m_stumbleFactor = 1f;
	}

	public void stopStumbleCoroutine()
	{
		StopCoroutine("stumble");
		m_stumbleFactor = 1f;
	}

	/// <summary>
	/// The coin was counted by the coin itself; a double-coin power counts it once more.
	/// </summary>
	public void coinCollected()
	{
		if(m_doubleCoins)
		{
			GameInfo.Instance().setCoins(GameInfo.Instance().getCoins() + 1);
			GameInfo.Instance().setTotalCoins(1);
		}
		SoundManager.instance.playeSfxSound("coin_collection");
	}

	public void crystalCollected()
	{
		SoundManager.instance.playeSfxSound("Crystal");
	}

	public void collectableCollected()
	{
		SoundManager.instance.playeSfxSound("Items");
	}
}
