/*
 * Replays a linked obstacle's Reset animation when the player enters this trigger.
 */
using UnityEngine;

public class ResetAnimatedObs : MonoBehaviour
{

	public GameObject m_animObs;

	void OnTriggerEnter(Collider coll)
	{

		if (coll.gameObject.layer == LayerMask.NameToLayer
		    ("Player") && gameObject.name.Contains("Reset"))
		{
			m_animObs.GetComponent<Animation>().Play("Reset");
		}
	}
}
