/*
 * Rewinds the parent's "ReSetKhaliPadnaraRasta" animation to frame zero and plays it each time a
 * Player-layer collider enters, logging that collider's name when debugging is on.
 */
using UnityEngine;

	
public class TriggerToResetBrockenTrack : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	
	public  void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
		{
			gameObject.transform.parent.GetComponent<Animation>()["ReSetKhaliPadnaraRasta"].time = 0.0f;
			gameObject.transform.parent.GetComponent<Animation>().Play("ReSetKhaliPadnaraRasta");
	
			if (AssetBundleManager.Instance ().isDebug) {
				MyDebug.Log ("RESET Brocken Track" + other.name);
			}

		}	
		
	}
}
