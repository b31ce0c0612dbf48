/*
 * Makes a spinning crystal pickup. A player contact raises the crystal count in GameInfo and
 * switches era once that count reaches CrystalCount. A BehindScientist contact only removes the
 * crystal.
 */
using UnityEngine;

public class CrystalObject : MonoBehaviour {

	public bool m_rotate_Crystal = false;
	private float m_yRotation;
	public float m_speed;
	private int playerLayer;
	private int behindScientistLayer;

	private int CrystalCount = 1 ;	//Mofified according to reward classes

	// Use this for initialization
	void Start () {
		playerLayer = LayerMask.NameToLayer ("Player");
		behindScientistLayer = LayerMask.NameToLayer ("BehindScientist");

		transform.localEulerAngles = new Vector3(0, m_yRotation, 0);
	}
	
	// Update is called once per frame
	void Update () {


		// Every crystal destroys itself each frame while the shared count is 1 or more. In this
		// file the count only drops back to 0 when the era change below happens.
		if(GameInfo.Instance().getCrystal() >= 1)
		{
			Destroy(gameObject);
		}

		if(m_rotate_Crystal)
		{
			rotatediamond();
		}

	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == playerLayer)
		{
			if(GameInfo.Instance().getTutorial() == 1)
			{
				Destroy(gameObject);
				PlayerController.instance.crystalCollected();
			}
			else
      		{
			PlayerController.instance.crystalCollected();
				GameInfo.Instance().setCrystal(GameInfo.Instance().getCrystal()+1);

			// With CrystalCount at 1, the first non-tutorial pickup takes the count from 0 to 1
			// and reaches this check. The count and spawn distance reset only if the next era
			// differs from the current one.
			if (GameInfo.Instance().getCrystal() >= CrystalCount) {
				SectionManager.E_Era nextEra = SectionManager.Instance().getNextEra ();
				
				if (GameInfo.Instance().getEra() != nextEra) {				
					SectionManager.Instance().changeEra (nextEra);
					
					//Reset crystal count
					GameInfo.Instance().setCrystal(0);
					DataManager.instance.crystalSpawnDist = 0;
					}
		      }
			Destroy(gameObject);
		    }
		}
		else if(other.gameObject.layer == behindScientistLayer)
		{
			Destroy(gameObject);
		}
	}


	void rotatediamond()
	{
		// The angle grows by m_speed each frame, not scaled by frame time. It wraps to 0 once it
		// has reached 360: at speed 5 it goes 355, 360, then 0.
		if(m_yRotation < 360)
		{
			m_yRotation = m_speed + m_yRotation;
		}
		else
		{
			m_yRotation  = 0;
		}

		transform.localEulerAngles = new Vector3(0, m_yRotation, 0);

		
	}

}
