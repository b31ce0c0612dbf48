using UnityEngine;

/// <summary>
/// The game's fixed prefabs: one player character per shop slot.
/// </summary>
public class StaticData : MonoBehaviour
{
	public static StaticData instance;
	public GameObject[] characterPrefab;

	void Awake()
	{
		instance = this;
	}

	public GameObject getCharacterPrefab(int index)
	{
		return characterPrefab[index];
	}
}
