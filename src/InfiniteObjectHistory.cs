using UnityEngine;

/// <summary>
/// Remembers how far along the run's track each kind of extra was last placed, so the generator
/// can space them.
/// </summary>
public class InfiniteObjectHistory : MonoBehaviour
{
	public static InfiniteObjectHistory instance;

	public float totalDistance;
	public float lastPowerUpDistance;
	public float lastDiamondDistance;
	public float lastCollectableDistance;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// A new run starts with nothing placed.
	/// </summary>
	public void saveObjectsReset()
	{
		totalDistance = 0;
		lastPowerUpDistance = 0;
		lastDiamondDistance = 0;
		lastCollectableDistance = 0;
	}
}
