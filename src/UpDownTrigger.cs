/*
 * Marks slope entry and exit when something on the Player layer enters this trigger, choosing the
 * case from substrings of this object's name and keeping one flag shared by all instances.
 */
using UnityEngine;

public class UpDownTrigger : MonoBehaviour 
{

	private static bool m_isOnSlope;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnTriggerEnter(Collider coll)
	{
		if(coll.gameObject.layer == LayerMask.NameToLayer("Player"))
		{
			// The name checks are independent, so a name that holds several markers runs each
			// matching branch in order.
			if(gameObject.name.Contains("UpStart"))
			{
				m_isOnSlope = true;
				PlayerController.instance.jumpHeight = 28;
			}
			
			if(gameObject.name.Contains("UpEnd"))
			{
				PlayerController.instance.jumpHeight = 22;
				m_isOnSlope = false;
			}

			if(gameObject.name.Contains("DwnStart"))
			{
				m_isOnSlope = true;
			}

			if(gameObject.name.Contains("DwnEnd"))
			{
				m_isOnSlope = false;
			}
		}
	}

	public static bool getIsOnSlope()
	{
		return m_isOnSlope;
	}
}
