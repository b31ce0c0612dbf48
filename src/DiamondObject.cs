/*
 * Makes a diamond pickup, tilted to 270 degrees on X and optionally spinning about Y. A player
 * contact adds one to the diamond count in GameInfo and destroys the diamond. A BehindScientist
 * contact only destroys it.
 */
using UnityEngine;

public class DiamondObject : MonoBehaviour {

	public bool m_rotate_Diamond = false;
	private float m_yRotation;
	public float m_speed;
	private int playerLayer;
	private int behindScientistLayer;

	// Use this for initialization
	void Start () {
		playerLayer = LayerMask.NameToLayer ("Player");
		behindScientistLayer = LayerMask.NameToLayer ("BehindScientist");

		transform.localEulerAngles = new Vector3(270f, m_yRotation, 0);
	}
	
	// Update is called once per frame
	void Update() {

		if(m_rotate_Diamond)
		{
			rotatediamond();
		}

	}

    void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == playerLayer)
		{
			PlayerController.instance.crystalCollected();
			GameInfo.Instance().setDiamond(GameInfo.Instance().getDiamond()+1);
			Destroy(gameObject);
		}
		else if(other.gameObject.layer == behindScientistLayer)
		{
			Destroy(gameObject);
		}
	}


	void rotatediamond()
	{
		// The angle steps by m_speed per frame, not scaled by time. It is shown at 360 for one
		// frame and then reset to 0 on the next call.
		if(m_yRotation < 360)
		{
			m_yRotation = m_speed + m_yRotation;
		}
		else
		{
			m_yRotation  = 0;
		}

		transform.localEulerAngles = new Vector3(270f, m_yRotation, 0);
		
	}

}
