/*
 * A player trigger that acts on its own object name. CenterSlot recentres the player and sets the
 * ground flag, ExitSlot clears that flag, and any other name ends the game as a wall hit.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Rigidbody))]
public class DeathTrigger : MonoBehaviour {
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == LayerMask.NameToLayer("Player"))
		{
			if(transform.gameObject.name.Contains("CenterSlot")){
				PlayerController.instance.changeSlots(SlotPosition.Center);
				InputController.instance.groundFlag = true;
			}
			else if(transform.gameObject.name.Contains("ExitSlot")){
				InputController.instance.groundFlag = false;
			}
			else
				GameManager.instance.gameOver(GameOverType.Wall, true);

		}
	}
}
