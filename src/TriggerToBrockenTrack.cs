/*
 * Rewinds the parent's "KhaliPadnaraRasta" animation to frame zero and plays it each time a
 * Player-layer collider enters, logging that collider's name when debugging is on.
 */
using UnityEngine;

	
[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Rigidbody))]

public class TriggerToBrockenTrack : MonoBehaviour {
	
	void Start () 
	{
	
	}
	
	void FixedUpdate () 
	{
	
	}
	
	public  void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
		{
			gameObject.transform.parent.GetComponent<Animation>()["KhaliPadnaraRasta"].time = 0.0f;
			gameObject.transform.parent.GetComponent<Animation>().Play("KhaliPadnaraRasta");
	
			if (AssetBundleManager.Instance ().isDebug) {
				MyDebug.Log ("Breack Track "+ other.name);
			}


		}	
		
	}
	
}
