/*
 * Trigger volume that opens a turning window while the player's collider is inside it, and in some
 * states performs the turn itself. On entry it clears the slide-ready flag, enables turning and
 * records the player's position. It then finishes a turn whose animation is already playing. God
 * mode turns the way TurnTrigger.turnFlag says. The speeding-bullet power-up and the transition
 * and god-mode revival states pick a direction from the platform's turn flags when the tutorial
 * value is 0. Leaving the trigger disables turning again.
 */
using UnityEngine;

/*
File: EnableTurn.cs
Description: EnableTurn-script is used to detect if player should be able to turn.
*/

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(BoxCollider))]

public class EnableTurn : MonoBehaviour 
{
	/// <summary>
	/// Player position at the latest trigger entry; it is static, so every instance shares and
	/// overwrites it.
	/// </summary>
	public static Vector3 m_Position;

	// Use this for initialization
	void Start( ) 
	{
		
	}

	// Update is called once per frame
	void Update() 
	{
		
	}

	public void OnTriggerEnter( Collider other )
	{
		if( other.gameObject.layer == LayerMask.NameToLayer( "Player" ) )
		{
			PlayerAnimation.instance.setReadyForSlide( false );
			PlayerController.instance.setCanTurn( true );

			m_Position = PlayerController.instance.transform.position;

			// If a left- or right-turn animation is already playing when the player arrives, the
			// matching turn is issued with a true second argument and the animation goes back to
			// running.
			if( PlayerAnimation.instance.getAnimationState() == PlayerAnimation.PlayerAnimationState.E_LEFTTURN)
			{
				PlayerController.instance.turn( false, true );
				PlayerAnimation.instance.ChangeAnimationState(PlayerAnimation.PlayerAnimationState.E_RUN, true);
			}
			else if(PlayerAnimation.instance.getAnimationState()==PlayerAnimation.PlayerAnimationState.E_RIGHTTURN)
			{
				PlayerController.instance.turn( true, true );
				PlayerAnimation.instance.ChangeAnimationState(PlayerAnimation.PlayerAnimationState.E_RUN, true);
			}
			if(GameManager.instance.godMode)
			{	
				PlayerController.instance.turn( TurnTrigger.turnFlag, false);
				TurnTrigger.hasTurned=true;	
			}
			if( PowerUpController.instance.getActivePowerUp() == PowerType.E_SpeedingBullet  || Revival.instance.m_gamePlayState == Revival.GamePlayState.E_Transition || Revival.instance.m_gamePlayState == Revival.GamePlayState.E_GodMode )
			{
				if(GameInfo.Instance().getTutorial()==0)
				{
					if( PlayerController.instance.getPlatformObject().leftTurn && !PlayerController.instance.getPlatformObject().rightTurn )
					{	
						PlayerController.instance.turn( false, false );
					}	
					else if( PlayerController.instance.getPlatformObject().rightTurn && !PlayerController.instance.getPlatformObject().leftTurn )
					{	
						PlayerController.instance.turn( true, false );
					}
					else if( PlayerController.instance.getPlatformObject().leftTurn &&  PlayerController.instance.getPlatformObject().rightTurn)
					{	
						// With both turns open, Random.Range(0,2) yields 0 or 1 because the upper
						// bound is exclusive, so 0 turns left and 1 turns right with equal chance.
						int turnType = Random.Range(0,2);
						if(turnType==0)
						{
							PlayerController.instance.turn( false, false );
						}
						else
						{
							PlayerController.instance.turn( true, false );
						}


					}

					TurnTrigger.hasTurned=true;	
				}
			}
		}
	}

	public void OnTriggerExit( Collider other )
	{
		if( other.gameObject.layer == LayerMask.NameToLayer( "Player" ) )
		{
			PlayerController.instance.setCanTurn( false );
		}
	}
}
