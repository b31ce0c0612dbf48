/*
 * Holds the list of platform sets and finds platforms in InfiniteObjectManager's platform list by
 * name. Awake registers the static instance and creates an empty set list, so other code must fill
 * the list after Awake. Callers then ask for a platform by set index or look up a prefab's
 * position in that list.
 */
using UnityEngine;
using System.Collections.Generic;

public class InfiniteSetGenerator : MonoBehaviour {
	static InfiniteSetGenerator m_instance;
	
	
	public List<SetObject> m_setObject;
	
	int m_currentsetIndex;
	
	void Awake()
	{
		m_instance = this;
		
		m_setObject = new List<SetObject>();
	}
	
	public static InfiniteSetGenerator Instance()
	{
		return m_instance;
	}
	
	public PlatformObject getPlatform(int _index)
	{
		return m_setObject[_index].getPlatform();
	}
	
	public int getObjectIndexInObjectPool(PlatformObject _platformObject)
	{
		int l_index = 0;
		
		if(_platformObject.name.Contains("Clone"))
		{
			// Unity names instantiated copies with the seven-character suffix "(Clone)". Removing
			// it, as in "Ramp(Clone)" becoming "Ramp", matches the copy to its source prefab.
			string l_name = _platformObject.name.Remove(_platformObject.name.Length - 7 ,7);
			
			foreach(PlatformObject l_object in InfiniteObjectManager.instance.platforms)
			{
				if(l_name.Equals(l_object.name))
				{
					return l_index;
				}
				
				++l_index;
			}
		}
		else
		{
			foreach(PlatformObject l_object in InfiniteObjectManager.instance.platforms)
			{
				if(l_object.name.Equals(_platformObject.name))
				{
					return l_index;
				}
				
				++l_index;
			}
		}
		
		// -1 means that no entry in the platform list has a matching name.
		return -1;
	}
	
	public PlatformObject getObjectFromObjectPool(string _platformObjectName)
	{
		int l_index = 0;
		
        if (AssetBundleManager.Instance().isDebug)
        {
            MyDebug.Log(_platformObjectName);
        }			
		
        foreach (PlatformObject l_object in InfiniteObjectManager.instance.platforms)
		{
			if(l_object.name.Equals(_platformObjectName))
			{
				return l_object;
			}
			
			++l_index;
		}
		
		if (AssetBundleManager.Instance().isDebug)
        {
            MyDebug.Log("Platform Not Found");
        }		
		return null;
    }
}
