/*
 * Plays the legacy Animation clip that matches an obstacle's current state and, in the T-rex
 * states, also moves the object along its local forward axis. Other code sets the state through
 * changeObstacleAnimState, or it is set in the Inspector. Every frame, Update maps the state to a
 * clip name and hands it to ObsAnimHandler. That handler starts each clip once per state entry
 * while the camera is in gameplay, scales its speed from SpeedVariation.platform_Speed, and saves
 * and restores the clip time around GameManager pauses using InGameUi's resume flag. The T-rex
 * attack chains into a fast run and, two seconds later, through a coroutine back to E_NONE.
 */
using UnityEngine;
using System.Collections;

public class AnimatedObstacleController : MonoBehaviour {


	/// <summary>
	/// These are clip names looked up in the object's Animation component. Each Update case plays
	/// the name it passes, so that name must match a clip on this object.
	/// </summary>
	private string JEForestTrexRun = "TrexRun";
	private string JEForestTrexIdle = "TrexIdle";
	private string JEForestBranoNearMiss = "BronoNearMiss";
	private string JEForestTrexAttack ="TrexAttack";

	private string JEManeating1Attack = "ManEating2Attack";
	private string JEManeating2Attack = "ManEating1Attack";

	private string JERaptorNearMiss  = "RaptorNearMiss";

	private string JEGroundPetroAttack  = "PetroFlyAttackFast";
	private string JEGroundPetroReset = "ResetPetro";
	private string JEGroundPetroNearMiss = "PetroNearMiss";

	private string FEOpenDigitalBoardFall= "DigitalBoardFall";
	private string FEOpenSpaceShipFall = "SpaceShipFall";
	private string FEOpenSpaceShipNearMiss = "SpaceShipNearMiss";
	private string FEOpenTrackOpen  = "TrackOpen";
	private string FECarMove = "CarMove";
	private string FECarNearMiss = "CarNearMiss";

	private string FESpaceDoorDown = "DoorDown";
	private string FESpaceDoorClose = "DoorClose";
	private string FESpaceDoorCloseNearMiss = "FEDoorOpenNearMiss";
	private string FESpaceRobo1 = "Robo1";
	private string FESpaceRobo2 = "RoboAttack";

	private string REMKTPillerDown = "MarketPillerDown";
	private string REMKTCart = "MarketCart";
	private string REMKTGateFall = "MarketGateDown";
	private string REMKTSoldierAttack = "SoldierAttack";
	private string REMKTRockNearMiss = "RockNearMiss";

	private string REINTStatueDown = "StatueDown";
	private string REINTPillerDown = "PillerDown";
	private string REINTCart = "Cart";
	private string REINTDrumNearMiss = "REDrumFallNearMiss";
	private string REINTBarrielMiss = "BarielNearMiss";
	private string REINTPillerNearMiss = "PillerNearMiss";

	private string NENYC1LampDown = "LampDown";
	private string NENYC1DrumRoll = "DrumRoll";
	private string NENYC1CartBreak = "CartBreak";
	private string NENYC1Police1 = "PoliceAttack";
	private string NENYC1DrumNearMiss = "DrumNearMiss";
	private string NENYC1LampDownNearMiss  = "LampDownNearMiss";

	private string NENYC2BoxDown = "BoxDown";
	private string NEBoxFallNearMiss  = "BoxFallNearMiss";
	private string NENYC2DoubleLampDown = "DoubleLampDown";
	private string NENYC2CartMove = "CartMove";
	private string NENYC2Police2 = "PolicePushDrums";

	private string SEV1BrockenRock = "BrockenRock";
	private string SEV1Catapult = "Catapult";
	private string SERopeRock = "RopeRock";
	private string SETreeBrock = "TreeBrock";
	private float petroSpeed;
	private float trexSpeed;
	private float animSpeed;
	/// <summary>
	/// Holds the playback time saved when a pause stops the current clip. The next clip start reads
	/// it, and only the resume branch of ObsAnimHandler sets it back to 0.
	/// </summary>
	private float animFrameValue;


	private Animation anim;
	/// <summary>
	/// Gate that lets ObsAnimHandler start a clip only once. Starting a clip clears it;
	/// changeObstacleAnimState (by default) or a pause that stopped a playing clip sets it again.
	/// </summary>
	private bool m_PlayObsAnimOnce;
	/// <summary>
	/// Local position captured in Start and again whenever the idle clip starts; ResetTrex moves
	/// the object back here.
	/// </summary>
	private Vector3 startPos;

	/// <summary>
	/// States that Update switches on. E_NONE has no case, so an obstacle in it neither plays nor
	/// moves anything. E_RESET plays a clip literally named "Reset".
	/// </summary>
	public enum ObstacleType{
		E_NONE = 0,
		E_RESET,
		E_JE_FOREST_TREXRUN,
		E_JE_FOREST_TREXONLYRUN,
		E_JE_FOREST_TREXIDLE,
		E_JE_FOREST_TREXATTACK,
		E_JE_FOREST_BRANONEARMISS,
		E_JE_FOREST_MANEATIN1,
		E_JE_FOREST_MANEATIN2,
		E_JE_FOREST_RAPTORNEARMISS,
		E_JE_GROUND_PETROATTACK,
		E_JE_GROUND_PETRONEARMISS,
		E_JE_GROUND_PETRORESET,
		E_RE_MKT_PILLERDOWN,
		E_RE_MKT_CART,
		E_RE_MKT_GATEFALL,
		E_RE_MKT_SOLDIERATTACK,
		E_RE_MKT_ROCKNEARMISS,
		E_RE_INT_STATUE,
		E_RE_INT_PILLERDOWN,
		E_RE_INT_CART,
		E_RE_INT_DRUMNEARMISS,
		E_RE_INT_BARRIELEARMISS,
		E_RE_INT_PILLERNEARMISS,
		E_FE_OPN_DIGITALBOARDFALL,
		E_FE_OPN_SPACESHIPFALL,
		E_FE_OPN_SPACESHIPNEARMISS,
		E_FE_OPN_TRACKOPEN,
		E_FE_OPN_CARMOVE,
		E_FE_OPN_CARNEARMISS,
		E_FE_SPACE_DOORDOWN,
		E_FE_SPACE_DOORCLOSE,
		E_FE_SPACE_DOORCLOSENEARMISS,
		E_FE_SPACE_ROBO1,
		E_FE_SPACE_ROBO2,
		E_NE_NYC1_LAMPDOWN,
		E_NE_NYC1_DRUMROLL,
		E_NE_NYC1_CARTBREAK,
		E_NE_NYC1_Police1,
		E_NE_NYC1_DRUMNEARMISS,
		E_NE_NYC1_LAMPDOWNNEARMISS,
		E_NE_NYC2_BOXDOWN,
		E_NE_NYC2_BOXFALLNEARMISS,
		E_NE_NYC2_DUBLELAMPDOWN,
		E_NE_NYC2_CARTMOVE,
		E_NE_NYC2_Police2,
		E_SE_V1_BROKENROCK,
		E_SE_V1_CATAPALT,
		E_SE_V1_ROPEROCK,
		E_SE_V1_ROPEROCKNEARMISS,
		E_SE_V1_TREEBROCK
	};
	public ObstacleType m_obsType;


	/// <summary>
	/// Multiplier on the clip speed, set through the factor argument of changeObstacleAnimState.
	/// </summary>
	private float speedFactor = 1;
	// Use this for initialization
	void Start () {
		animFrameValue = 0;
		// This is in units per second, because the attack and only-run states multiply it by
		// Time.deltaTime.
		trexSpeed = 15f;
		petroSpeed = 1f;
		m_PlayObsAnimOnce = true;
		startPos = transform.localPosition;
		// Objects named with "T-rex" start idle in state E_NONE where they stand. This runs before
		// anim is cached and uses the legacy animation property instead.
		if(gameObject.name.Contains("T-rex"))
			ResetTrex();
		anim = gameObject.GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () {

		// Update runs every frame, so each case calls ObsAnimHandler over and over; the handler's
		// gate decides whether anything actually starts.
		switch(m_obsType)
		{
		case ObstacleType.E_RESET:
			ObsAnimHandler("Reset");
			break;
		case ObstacleType.E_JE_FOREST_TREXIDLE:
			ObsAnimHandler(JEForestTrexIdle);
			break;
			
		case ObstacleType.E_JE_FOREST_TREXRUN:
			ObsAnimHandler(JEForestTrexRun);
			// Moves the object platform_Speed units per frame, with no Time.deltaTime scaling, and
			// only while the game is not paused.
			if(!GameManager.instance.isGamePaused())
				gameObject.transform.Translate(Vector3.forward * SpeedVariation.platform_Speed);
			break;

		case ObstacleType.E_JE_FOREST_TREXATTACK:
			ObsAnimHandler(JEForestTrexAttack);
			// ObsAnimHandler runs first in this case, so in the frame it starts the attack clip
			// IsPlaying is already true. Once the clip ends, or if it never started because the
			// camera was not in gameplay, the state switches to the fast run and the two-second
			// coroutine begins. The state change means this runs once per entry into the attack
			// state.
			if(!animation.IsPlaying(JEForestTrexAttack) && !GameManager.instance.isGamePaused())
			{
				changeObstacleAnimState(ObstacleType.E_JE_FOREST_TREXONLYRUN);
				StartCoroutine(dealyToNoneAnimationState());
			}
			if(!GameManager.instance.isGamePaused())
				gameObject.transform.Translate(Vector3.forward * Time.deltaTime * trexSpeed);
			break;

		// This state moves at twice trexSpeed, which is 30 units per second, for the two seconds
		// that the coroutine started on entering it allows; then it sets the state to E_NONE.
		case ObstacleType.E_JE_FOREST_TREXONLYRUN:
			ObsAnimHandler(JEForestTrexRun);
			if(!GameManager.instance.isGamePaused())
				gameObject.transform.Translate(Vector3.forward * Time.deltaTime * trexSpeed * 2);
			break;
			
		case ObstacleType.E_JE_FOREST_MANEATIN1:
			ObsAnimHandler(JEManeating1Attack);
			break;

		case ObstacleType.E_JE_FOREST_MANEATIN2:
			ObsAnimHandler(JEManeating2Attack);
			break;

		case ObstacleType.E_JE_FOREST_BRANONEARMISS:
			ObsAnimHandler(JEForestBranoNearMiss);
			break;

		case ObstacleType.E_JE_FOREST_RAPTORNEARMISS:
			ObsAnimHandler(JERaptorNearMiss);
			break;

		case ObstacleType.E_JE_GROUND_PETROATTACK:
			ObsAnimHandler(JEGroundPetroAttack);
			break;

		case ObstacleType.E_JE_GROUND_PETRORESET:
			// This state skips ObsAnimHandler: it cross-fades the reset clip every frame with no
			// pause handling, gate or speed scaling.
			gameObject.GetComponent<Animation>().CrossFade(JEGroundPetroReset);
			break;
			
		case ObstacleType.E_JE_GROUND_PETRONEARMISS:
			ObsAnimHandler(JEGroundPetroNearMiss);
			break;

		case ObstacleType.E_FE_OPN_DIGITALBOARDFALL:
			ObsAnimHandler(FEOpenDigitalBoardFall);
			break;

		case ObstacleType.E_FE_OPN_SPACESHIPFALL:
			ObsAnimHandler(FEOpenSpaceShipFall);
			break;

		case ObstacleType.E_FE_OPN_TRACKOPEN:
			ObsAnimHandler(FEOpenTrackOpen);
			break;

		case ObstacleType.E_FE_OPN_CARMOVE:
			ObsAnimHandler(FECarMove);
			break;
		case ObstacleType.E_FE_OPN_CARNEARMISS:
			ObsAnimHandler(FECarNearMiss);
			break;
		case ObstacleType.E_FE_OPN_SPACESHIPNEARMISS:
			ObsAnimHandler(FEOpenSpaceShipNearMiss);
			break;

		case ObstacleType.E_FE_SPACE_DOORDOWN:
			ObsAnimHandler(FESpaceDoorDown);
			break;

		case ObstacleType.E_FE_SPACE_DOORCLOSE:
			ObsAnimHandler(FESpaceDoorClose);
			break;
		case ObstacleType.E_FE_SPACE_DOORCLOSENEARMISS:
			ObsAnimHandler(FESpaceDoorCloseNearMiss);
			break;

		case ObstacleType.E_FE_SPACE_ROBO1:
			ObsAnimHandler(FESpaceRobo1);
			break;

		case ObstacleType.E_FE_SPACE_ROBO2:
			ObsAnimHandler(FESpaceRobo2);
			break;

		case ObstacleType.E_RE_MKT_PILLERDOWN:
			ObsAnimHandler(REMKTPillerDown);
			break;

		case ObstacleType.E_RE_MKT_CART:
			ObsAnimHandler(REMKTCart);
			break;

		case ObstacleType.E_RE_MKT_GATEFALL:
			ObsAnimHandler(REMKTGateFall);
			break;

		case ObstacleType.E_RE_MKT_SOLDIERATTACK:
			ObsAnimHandler(REMKTSoldierAttack);
			break;

		case ObstacleType.E_RE_MKT_ROCKNEARMISS:
			ObsAnimHandler(REMKTRockNearMiss);
			break;

		case ObstacleType.E_RE_INT_STATUE:
			ObsAnimHandler(REINTStatueDown);
			break;

		case ObstacleType.E_RE_INT_CART:
			ObsAnimHandler(REINTCart);
			break;

		case ObstacleType.E_RE_INT_PILLERDOWN:
			ObsAnimHandler(REINTPillerDown);
			break;

		case ObstacleType.E_RE_INT_DRUMNEARMISS:
			ObsAnimHandler(REINTDrumNearMiss);
			break;

		case ObstacleType.E_RE_INT_BARRIELEARMISS:
			ObsAnimHandler(REINTBarrielMiss);
			break;

		case ObstacleType.E_RE_INT_PILLERNEARMISS:
			ObsAnimHandler(REINTPillerNearMiss);
			break;


		case ObstacleType.E_NE_NYC1_CARTBREAK:
			ObsAnimHandler(NENYC1CartBreak);
			break;

		case ObstacleType.E_NE_NYC1_DRUMROLL:
			ObsAnimHandler(NENYC1DrumRoll);
			break;

		case ObstacleType.E_NE_NYC1_LAMPDOWN:
			ObsAnimHandler(NENYC1LampDown);
			break;
			
		case ObstacleType.E_NE_NYC1_Police1:
			ObsAnimHandler(NENYC1Police1);
			break;

		case ObstacleType.E_NE_NYC1_DRUMNEARMISS:
			ObsAnimHandler(NENYC1DrumNearMiss);
			break;

		case ObstacleType.E_NE_NYC1_LAMPDOWNNEARMISS:
			ObsAnimHandler(NENYC1LampDownNearMiss);
			break;
			
		case ObstacleType.E_NE_NYC2_BOXDOWN:
			ObsAnimHandler(NENYC2BoxDown);
			break;

		case ObstacleType.E_NE_NYC2_CARTMOVE:
			ObsAnimHandler(NENYC2CartMove);
			break;
		
		case ObstacleType.E_NE_NYC2_DUBLELAMPDOWN:
			ObsAnimHandler(NENYC2DoubleLampDown);
			break;
			
		case ObstacleType.E_NE_NYC2_Police2:
			ObsAnimHandler(NENYC2Police2);
			break;

		case ObstacleType.E_NE_NYC2_BOXFALLNEARMISS:
			ObsAnimHandler(NEBoxFallNearMiss);
			break;

		case ObstacleType.E_SE_V1_BROKENROCK:
			ObsAnimHandler(SEV1BrockenRock);
			break;

		case ObstacleType.E_SE_V1_CATAPALT:
			ObsAnimHandler(SEV1Catapult);
			break;

		case ObstacleType.E_SE_V1_ROPEROCK:
			ObsAnimHandler(SERopeRock);
			break;

		case ObstacleType.E_SE_V1_ROPEROCKNEARMISS:
			// This state plays the same clip as E_SE_V1_ROPEROCK.
			ObsAnimHandler(SERopeRock);
			break;

		case ObstacleType.E_SE_V1_TREEBROCK:
			ObsAnimHandler(SETreeBrock);
			break;
		}

	}
	//FOREST
	void ResetTrex()
	{
		// Plays the idle clip directly through the Animation component, without the handler's gate
		// or speed scaling.
		animation.Play(JEForestTrexIdle);
		changeObstacleAnimState(ObstacleType.E_NONE);
		transform.localPosition = startPos;
	}

	/// <summary>
	/// Starts, pauses or resumes the named clip depending on the game state. Only one branch runs
	/// per call: the pause branch, then the resume branch, then the gameplay start.
	/// </summary>
	void ObsAnimHandler(string animName)
	{

		if(GameManager.instance.isGamePaused())
		{
			// On pause, stores the clip's time and stops every clip on the component. Setting the
			// gate again lets one of the later branches restart the clip after the pause.
			if(gameObject.GetComponent<Animation>().IsPlaying(animName))
			{
				animFrameValue = anim[animName].time;
				animation.Stop();
				m_PlayObsAnimOnce = true;
			}
			
		}else if(InGameUi.instance != null && InGameUi.instance.m_isStartAnimFromPause && m_PlayObsAnimOnce)
		{
				// Resume uses the saved time and clears the shared UI flag, so only the first
				// obstacle whose clip is still to play resumes from it; others the pause stopped
				// resume from their saved time in the gameplay branch below.
				anim[animName].time = animFrameValue;
				anim.Play(animName);
				InGameUi.instance.m_isStartAnimFromPause = false;
				animFrameValue = 0;
				m_PlayObsAnimOnce = false;
		}
		else if(!gameObject.GetComponent<Animation>().IsPlaying(animName) && m_PlayObsAnimOnce && CameraMovement.instance.m_currCameraState == CameraMovement.CAMERA_STATE.E_GAMEPLAY)
		{
			if(animName == JEForestTrexIdle)
			{
				// Re-anchors startPos to wherever the T-rex stands when its idle clip starts, so a
				// later ResetTrex returns here rather than to the position saved in Start.
				startPos = transform.localPosition;
			}

			m_PlayObsAnimOnce = false;
			if(animName == JEForestTrexRun)
			{
				// The run clip plays at double platform_Speed. With platform_Speed 0.4 it plays at
				// 0.8, and a speedFactor of 2 raises that to 1.6.
				animSpeed = SpeedVariation.platform_Speed/0.5f;
			}else
			{
				// Other clips slow down as the player's power-up speed increase grows. For
				// example, platform_Speed 0.4 with powerUpSpeedIncrease 2 gives a speed of 0.2.
				animSpeed = SpeedVariation.platform_Speed/PlayerController.instance.powerUpSpeedIncrease;
			}
			// speedFactor is 1 until changeObstacleAnimState sets it, for an obstacle whose
			// m_obsType was only set in the Inspector.
			anim[animName].speed = animSpeed * speedFactor;
			// A fresh clip starts at 0. It starts at a pause-saved time instead if the resume
			// branch did not use that time.
			anim[animName].time = animFrameValue;
			anim.Play(animName);
		}
	}

	/// <summary>
	/// Public way to set the state. Passing playOnce as false leaves the gate closed, so
	/// ObsAnimHandler will not start the new clip until a pause reopens it. factor scales the clip
	/// speed in the gameplay branch.
	/// </summary>
	public void changeObstacleAnimState(ObstacleType m_state, bool playOnce = true, float factor = 1)
	{
		m_obsType = m_state;
		m_PlayObsAnimOnce = playOnce;
		speedFactor = factor;
	}

	/// <summary>
	/// Waits two seconds of scaled game time, so changes to Time.timeScale stretch or shorten the
	/// wait. It then drops to E_NONE, which has no Update case, so the fast-run movement stops.
	/// </summary>
	IEnumerator dealyToNoneAnimationState()
	{
		yield return new WaitForSeconds(2f);

		changeObstacleAnimState(ObstacleType.E_NONE);
	}
}
