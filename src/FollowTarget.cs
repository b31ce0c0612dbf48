/*
 * Follower that finds the selected character's spawned clone by name and then, each frame, eases
 * toward its x and z and copies its rotation. It holds still during pause and death states. Its
 * height is kept 3 units above the platform found by downward raycasts, or left unchanged when no
 * ray hits.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour {
	private Transform target;
	public float _time;
	private string currCharacter = string.Empty;
	private CapsuleCollider capsuleCollider;
	
	private int  platformLayer ;

	
	void Start()
	{
		_time = 5f;
		capsuleCollider = this.gameObject.GetComponent<CapsuleCollider>();
		// Bit mask for the Platform layer, e.g. layer 8 gives 1 << 8 = 256, so raycasts hit only
		// platforms.
		platformLayer = 1 << LayerMask.NameToLayer("Platform");

	}
	
	void Update()
	{
		if(target == null)
		{
			currCharacter = StaticData.instance.getCharacterPrefab(GameInfo.Instance().getSelectedCharacter()).gameObject.name;
			
			target = GameObject.Find(currCharacter+"(Clone)").transform;

		}
		else
		{
			if(Revival.instance.m_gamePlayState == Revival.GamePlayState.E_Pause ||
			   Revival.instance.m_gamePlayState == Revival.GamePlayState.E_Death)
			   return;
	
			RaycastHit hit;
			
			// Three downward rays are cast from the collider center and from one unit ahead of and
			// behind it. The first ray to hit supplies hit.point, so a gap under the center still
			// finds a platform.
			if(Physics.Raycast(transform.position+capsuleCollider.center,-transform.up,out hit,Mathf.Infinity,platformLayer)  
			   ||  Physics.Raycast(transform.position+capsuleCollider.center+transform.forward,-transform.up,out hit,Mathf.Infinity,platformLayer)
			   ||  Physics.Raycast(transform.position+capsuleCollider.center-transform.forward,-transform.up,out hit,Mathf.Infinity,platformLayer) )
			{
				transform.position = 
				Vector3.Lerp(transform.position,new Vector3(target.position.x,hit.point.y+3,target.position.z),Time.deltaTime*10f);
				this.transform.rotation = target.rotation;
			}
			else
			{	

				transform.position = 
				Vector3.Lerp(transform.position,new Vector3(target.position.x,transform.position.y,target.position.z),Time.deltaTime*10f);
				this.transform.rotation = target.rotation;

			}

		}
			
	}
}
