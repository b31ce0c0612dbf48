/*
 * Forwards messages to Unity's Debug log only while AssetBundleManager's isDebug flag is set.
 */
using UnityEngine;

public class MyDebug{

	public static void Log(object msg)
	{
		if(AssetBundleManager.Instance().isDebug)
		Debug.Log(msg);
	}

	public static void LogWarning(object msg)
	{
		if(AssetBundleManager.Instance().isDebug)
		Debug.LogWarning(msg);
	}

	public static void LogError(object msg)
	{
		if(AssetBundleManager.Instance().isDebug)
		Debug.LogError(msg);
	}

}
