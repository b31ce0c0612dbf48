using UnityEngine;

public class DestroyParticales : MonoBehaviour {
	public float  destroyTime;
	bool isDownStraight;
	public static DestroyParticales instance;
	// Use this for initialization
	void Awake(){
		instance=this;
	}
	void Start () {
	
	}
	
	// Update is called once per frame

	void Update () {
		// Particles vanish at once on a jump. Otherwise a delayed destroy is scheduled again every
		// frame while destroyTime is above zero.
		if(PlayerController.instance.isJumping){
		Object.DestroyObject(gameObject);
		}else if(destroyTime>0){
			Object.DestroyObject(gameObject,destroyTime);
			}


		}
	}
