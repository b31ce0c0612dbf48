using UnityEngine;

public class ManeatinPosition : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Follows the sibling "ManeatingPlantPosition" every frame. The parent and that child must
		// exist, or the lookup throws.
		GameObject parent = this.transform.parent.gameObject;
		GameObject child  = parent.transform.FindChild("ManeatingPlantPosition").gameObject;
		this.transform.position = child.transform.position;


	}
}
