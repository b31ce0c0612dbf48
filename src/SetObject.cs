/*
 * Holds one platform set: an ordered list of pooled platform names and a cursor that getPlatform
 * advances as it fetches from InfiniteSetGenerator's pool. setLength caches the set's total
 * length.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class SetObject
{
	public List<string> 	m_platformName;  		// Set of platform

	int m_currentIndex 		= 0;
	int	m_currentObjIndex 	= 0;

	int	m_length 			= 0;

	public SetObject()
	{
		
	}

	public void init()
	{
		// The constructor creates no list, so this must run first.
		m_platformName	= new List<string>();
		m_currentIndex = 0;
	}

	public PlatformObject getPlatform()
	{
		// There is no bounds check; the list indexer throws once the cursor passes the last name.
		PlatformObject ret = InfiniteSetGenerator.Instance().getObjectFromObjectPool(m_platformName[m_currentIndex]);
		m_currentIndex ++;
		return ret;
	}

	public PlatformObject getPlatform(int _index)
	{
		PlatformObject ret = InfiniteSetGenerator.Instance().getObjectFromObjectPool(m_platformName[_index]);
		m_currentIndex ++;
		return ret;
	}

	public int getCurrentIndex()
	{
		return m_currentIndex;
	}

	public void setCurrentIndex(int _index)
	{
		m_currentIndex = _index;
	}

	public void setLength()
	{
		int length = 0;

		foreach(string name in m_platformName)
		{
			if(AssetBundleManager.Instance().isDebug)
				MyDebug.Log(name);

			// Per-platform z sizes are truncated before summing; sizes 30.7 and 20.2 give 50.
			length = length + (int)(InfiniteSetGenerator.Instance().getObjectFromObjectPool(name).transform.FindChild("Length")).GetComponent<BoxCollider>().size.z;
		}

		m_length = length;
	}

	public int getLength()
	{
		return m_length;
	}

	public int getCurrentObjIndex()
	{
		return m_currentObjIndex;
	}

	public void setCurrentObjIndex(int _val)
	{
		m_currentObjIndex = _val;
	}
}
