using UnityEngine;

/// <summary>
/// A pooled piece of track or scenery; the local index is its prefab's place in
/// InfiniteObjectManager's platforms or scenes list.
/// </summary>
public class InfiniteObject : MonoBehaviour
{
	int m_localIndex = -1;

	public void setLocalIndex(int index)
	{
		m_localIndex = index;
	}

	public int getLocalIndex()
	{
		return m_localIndex;
	}
}
