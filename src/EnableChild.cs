/*
 * Turns every direct child of this object back on each time the object is enabled. The children
 * are collected once, on the first enable.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnableChild : MonoBehaviour {

    List<Transform> child;

    // Use this for initialization
    void Start()
    {
        if (AssetBundleManager.Instance().isDebug)
        {
            MyDebug.Log("Start");
        }
    }

    void OnEnable()
    {
        // The list is built only once, so children added after the first enable are never
        // reactivated.
        if (child == null)
        {
            child = new List<Transform>();
			
            for (int i = 0; i < this.transform.childCount; i++)
            {
                child.Add(this.transform.GetChild(i));
            }
        }

        if (AssetBundleManager.Instance().isDebug)
        {
            MyDebug.Log("Enable");
        }

        for (int i = 0; i < child.Count; i++)
        {
            child[i].gameObject.SetActive(true);
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
