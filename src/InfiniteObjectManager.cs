using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the era's platform and scene prefabs and a pool of instances for each. The first five
/// entries of each list are the scene's own; the era's bundle appends the rest. Pools are indexed
/// platforms first, then scenes.
/// </summary>
public class InfiniteObjectManager : MonoBehaviour
{
	public static InfiniteObjectManager instance;

	public List<PlatformObject> platforms = new List<PlatformObject>();
	public List<SceneObject> scenes = new List<SceneObject>();

	public List<List<InfiniteObject>> objectsPool;
	public List<int> objectPoolIndex;

	Transform m_platformParent;
	Transform m_sceneParent;

	void Awake()
	{
		instance = this;
		m_platformParent = new GameObject("Platforms").transform;
		m_platformParent.parent = transform;
		m_sceneParent = new GameObject("Scenes").transform;
		m_sceneParent.parent = transform;
	}

	/// <summary>
	/// The era's lists have been refilled and the pools start empty. Unused instances go; those
	/// still on the track leave their pool and go when the track passes them.
	/// </summary>
	public void initForNewEra()
	{
		if(objectsPool != null)
		{
			foreach(List<InfiniteObject> pool in objectsPool)
			{
				foreach(InfiniteObject obj in pool)
				{
					if(obj.gameObject.activeSelf)
						obj.setLocalIndex(-1);
					else
						Destroy(obj.gameObject);
				}
			}
		}
		objectsPool = new List<List<InfiniteObject>>();
		objectPoolIndex = new List<int>();
		for(int i = 0; i < platforms.Count + scenes.Count; i++)
		{
			objectsPool.Add(new List<InfiniteObject>());
			objectPoolIndex.Add(0);
		}
	}

	public int localIndexToObjectIndex(int localIndex, ObjectType type)
	{
		return type == ObjectType.Platform ? localIndex : platforms.Count + localIndex;
	}

	public void assignParent(InfiniteObject obj, ObjectType type)
	{
		obj.transform.parent = type == ObjectType.Platform ? m_platformParent : m_sceneParent;
	}

	/// <summary>
	/// An unused instance of the prefab at localIndex, made when the pool has none free; it is
	/// left inactive unless activate is set.
	/// </summary>
	public InfiniteObject objectFromPool(int localIndex, ObjectType type, bool activate)
	{
		if(objectsPool == null || objectsPool.Count != platforms.Count + scenes.Count)
			initForNewEra();
		int objectIndex = localIndexToObjectIndex(localIndex, type);
		List<InfiniteObject> pool = objectsPool[objectIndex];
		InfiniteObject obj = null;
		for(int i = 0; i < pool.Count && obj == null; i++)
		{
			int next = (objectPoolIndex[objectIndex] + i) % pool.Count;
			if(!pool[next].gameObject.activeSelf)
			{
				obj = pool[next];
				objectPoolIndex[objectIndex] = (next + 1) % pool.Count;
			}
		}
		if(obj == null)
		{
			GameObject prefab = type == ObjectType.Platform ? platforms[localIndex].gameObject : scenes[localIndex].gameObject;
			GameObject g = (GameObject)Instantiate(prefab);
			g.SetActive(false);
			obj = g.GetComponent<InfiniteObject>();
			obj.setLocalIndex(localIndex);
			assignParent(obj, type);
			pool.Add(obj);
		}
		obj.gameObject.SetActive(activate);
		return obj;
	}

	/// <summary>
	/// Every instance goes back to its pool.
	/// </summary>
	public void clearChildObjects()
	{
		if(objectsPool == null)
			return;
		foreach(List<InfiniteObject> pool in objectsPool)
		{
			foreach(InfiniteObject obj in pool)
			{
				obj.gameObject.SetActive(false);
			}
		}
	}
}
