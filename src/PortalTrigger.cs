using UnityEngine;

public class PortalTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Only logs the name of whatever enters this trigger.
	/// </summary>
	void OnTriggerEnter(Collider coll) 
	{
		MyDebug.Log("Name: " + coll.name);
	}
}
