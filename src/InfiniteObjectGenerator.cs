using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays the track ahead of the player: each next platform comes from InfiniteSetManager, is taken
/// from InfiniteObjectManager's pools and placed where the last one ends. Pieces the player has
/// left well behind go back to the pools. Straight pieces may also get a crystal, a power-up, a diamond, a
/// collectable or, in the portal, bonus coins.
/// </summary>
public class InfiniteObjectGenerator : MonoBehaviour
{
	public static InfiniteObjectGenerator instance;

	public float slotDistance = 2f;
	public Vector3 moveDirection = Vector3.forward;
	public bool spawnBonus;
	public int platformCoinCount;
	public bool m_ShouldCOllectablesGenerate;

	public float horizon = 150f;
	public float startBehind = 10f;
	/// <summary>
	/// Pieces kept behind the player, so a tutorial rewind still has track under it.
	/// </summary>
	public int keepBehind = 10;
	public float powerUpSpacing = 250f;
	public float diamondSpacing = 400f;
	public float crystalSpacing = 700f;
	public float pickupHeight = 1f;
	public float pickupLaneDistance = 2f;
	public GameObject bonusCoins;

	class Piece
	{
		public PlatformObject platform;
		public SceneObject scene;
		public List<GameObject> extras = new List<GameObject>();
	}

	List<Piece> m_pieces = new List<Piece>();
	Vector3 m_nextPosition;
	Quaternion m_nextRotation = Quaternion.identity;

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		if(!GameManager.instance.isGameActive() || m_pieces.Count == 0)
			return;
		spawnObjectRun(false);
		int current = m_pieces.FindIndex(p => p.platform == PlayerController.instance.platformObject);
		for(int i = 0; i < current - keepBehind; i++)
		{
			recycle(m_pieces[0]);
			m_pieces.RemoveAt(0);
		}
	}

	/// <summary>
	/// Keeps the track laid up to the horizon; from the start it is laid anew under the player.
	/// </summary>
	public void spawnObjectRun(bool fromStart)
	{
		Transform player = PlayerController.instance.transform;
		if(fromStart)
		{
			reset();
			m_nextRotation = Quaternion.Euler(0, player.eulerAngles.y, 0);
			m_nextPosition = player.position - m_nextRotation * Vector3.forward * startBehind;
		}
		while(Vector3.Distance(player.position, m_nextPosition) < horizon && spawnPlatform())
		{
		}
	}

	bool spawnPlatform()
	{
		PlatformObject prefab = InfiniteSetManager.Instance().getPlatform();
		if(prefab == null)
			return false;
		int localIndex = InfiniteSetGenerator.Instance().getObjectIndexInObjectPool(prefab);
		Piece piece = new Piece();
		piece.platform = (PlatformObject)place(InfiniteObjectManager.instance.objectFromPool(localIndex, ObjectType.Platform, false));
		if(localIndex < InfiniteObjectManager.instance.scenes.Count)
			piece.scene = (SceneObject)place(InfiniteObjectManager.instance.objectFromPool(localIndex, ObjectType.Scene, false));
		m_pieces.Add(piece);

		BoxCollider lengthBox = piece.platform.transform.FindChild("Length").GetComponent<BoxCollider>();
		float length = lengthBox.size.z;
		Vector3 forward = m_nextRotation * Vector3.forward;
		if(piece.platform.leftTurn || piece.platform.rightTurn)
		{
			bool right = piece.platform.rightTurn && (!piece.platform.leftTurn || Random.value > 0.5f);
			Vector3 side = m_nextRotation * (right ? Vector3.right : Vector3.left);
			m_nextPosition += forward * (length / 2) + side * (length / 2);
			m_nextRotation = m_nextRotation * Quaternion.Euler(0, right ? 90 : -90, 0);
		}
		else
		{
			float rise = piece.platform.slope == PlatformSlope.Up ? lengthBox.size.y : piece.platform.slope == PlatformSlope.Down ? -lengthBox.size.y : 0;
			m_nextPosition += forward * length + Vector3.up * rise;
			if(piece.platform.slope == PlatformSlope.None)
				spawnExtras(piece, length);
		}
		InfiniteObjectHistory.instance.totalDistance += length;
		DataManager.instance.crystalSpawnDist += length;
		return true;
	}

	InfiniteObject place(InfiniteObject obj)
	{
		obj.transform.position = m_nextPosition;
		obj.transform.rotation = m_nextRotation;
		obj.gameObject.SetActive(true);
		return obj;
	}

	/// <summary>
	/// At most one extra a piece, in the middle of it, in a random lane.
	/// </summary>
	void spawnExtras(Piece piece, float length)
	{
		InfiniteObjectHistory history = InfiniteObjectHistory.instance;
		PowerUpController powerUps = PowerUpController.instance;
		Transform platform = piece.platform.transform;
		Vector3 spot = new Vector3(Random.Range(-1, 2) * pickupLaneDistance, pickupHeight, length / 2);

		if(SectionManager.Instance().m_currSection == SectionManager.E_Section.E_Portal)
		{
			spawnBonus = true;
		}
		if(spawnBonus)
		{
			if(bonusCoins != null)
			{
				GameObject coins = addExtra(piece, bonusCoins, Vector3.zero);
				platformCoinCount += coins.transform.childCount;
			}
			return;
		}
		if(GameInfo.Instance().getTutorial() == 1)
			return;

		if(DataManager.instance.crystalSpawnDist >= crystalSpacing && GameInfo.Instance().getCrystal() == 0)
		{
			addExtra(piece, powerUps.crystalIcon, spot);
			DataManager.instance.crystalSpawnDist = 0;
		}
		else if(powerUps.shouldSpawnPowerup && history.totalDistance - history.lastPowerUpDistance >= powerUpSpacing)
		{
			GameObject power = powerUps.powerIcon[Random.Range(0, powerUps.powerIcon.Length)];
			powerUps.m_lastSpawnedPower = power.GetComponent<PowerUpsObject>().m_powerType;
			powerUps.shouldSpawnPowerup = false;
			addExtra(piece, power, spot);
			history.lastPowerUpDistance = history.totalDistance;
		}
		else if(history.totalDistance - history.lastDiamondDistance >= diamondSpacing)
		{
			addExtra(piece, powerUps.diamondIcon, spot);
			history.lastDiamondDistance = history.totalDistance;
		}
		else if(history.totalDistance - history.lastCollectableDistance >= ObjectivesManager.Instatnce.m_collectionProbability.CollectablesGenerationDistance)
		{
			history.lastCollectableDistance = history.totalDistance;
			m_ShouldCOllectablesGenerate = Random.Range(0, 100) < ObjectivesManager.Instatnce.m_collectionProbability.CollectablesProbalilty;
			if(m_ShouldCOllectablesGenerate)
			{
				GameObject placeHolder = new GameObject("CollectablePlaceHolder");
				placeHolder.transform.parent = platform;
				placeHolder.transform.localPosition = spot;
				piece.extras.Add(placeHolder);
				CollectiblesManager.instance.SpawnCollectables(placeHolder);
			}
		}
	}

	GameObject addExtra(Piece piece, GameObject prefab, Vector3 localPosition)
	{
		GameObject extra = (GameObject)Instantiate(prefab);
		extra.transform.parent = piece.platform.transform;
		extra.transform.localPosition = localPosition;
		piece.extras.Add(extra);
		return extra;
	}

	/// <summary>
	/// A piece left over from the last era is not pooled any more and goes for good.
	/// </summary>
	void recycle(Piece piece)
	{
		foreach(GameObject extra in piece.extras)
		{
			if(extra != null)
				Destroy(extra);
		}
		foreach(InfiniteObject obj in new InfiniteObject[] { piece.platform, piece.scene })
		{
			if(obj == null)
				continue;
			if(obj.getLocalIndex() < 0)
				Destroy(obj.gameObject);
			else
				obj.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Takes the whole track away.
	/// </summary>
	public void reset()
	{
		foreach(Piece piece in m_pieces)
		{
			recycle(piece);
		}
		m_pieces.Clear();
		spawnBonus = false;
		platformCoinCount = 0;
		moveDirection = Vector3.forward;
	}
}
