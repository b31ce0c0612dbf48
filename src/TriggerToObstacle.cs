/*
 * Starts scripted obstacle animations and their sound effects when the player runs into this
 * trigger. The trigger's own GameObject name picks the obstacle. Each case-sensitive substring
 * check that matches asks the assigned AnimatedObstacleController to enter one ObstacleType state,
 * and plays one named sound through SoundManager. Entries are first filtered to the Player layer
 * and then throttled per trigger instance, so repeated entries within 0.1 seconds produce a single
 * reaction.
 */
using UnityEngine;

public class TriggerToObstacle: MonoBehaviour 
{
	/// <summary>
	/// Every branch except the "JE_Forest_TrexRoar" one calls this reference directly. It must
	/// therefore be set on any trigger whose name holds one of the other keys, or that branch
	/// throws when the player enters.
	/// </summary>
	public  AnimatedObstacleController m_animatedObstacleController;
	
	/// <summary>
	/// Level time of the last accepted player entry on this instance. It starts at 0, so an entry
	/// in the first 0.1 seconds after the level loads is also swallowed by the throttle.
	/// </summary>
	private float lastTriggeredTime; 
    
	void OnTriggerEnter(Collider coll)
    {
        // Only colliders on the Player layer count. Anything else that enters returns without
        // touching the throttle time.
        if (coll.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            // Throttle example: an entry at 12.00 s is accepted. A second entry at 12.08 s gives
            // 0.08 ≤ 0.1 and returns. One at 12.15 s gives 0.15 and goes through.
            if (Time.timeSinceLevelLoad - lastTriggeredTime <= 0.1f)
            {
                return;
            }
            // The time is recorded before any name check. So an entry whose name matches no key
            // still restarts the 0.1 second window.
            lastTriggeredTime = Time.timeSinceLevelLoad;
            // The checks below are separate ifs, not a switch. Every check whose substring occurs
            // in the name runs, in this order, so a name holding two keys sets two states and
            // starts two sounds. Only the space ship fall group further down is an else-if chain
            // that stops at its first match.
            if (gameObject.name.Contains("JE_Forest_TrexRoar"))
            {
                // This key only plays a sound. It makes no controller call, so it is the one
                // branch that works without m_animatedObstacleController.
                SoundManager.instance.playeSfxSound("DinoRoar", 1f, false);
            }
 
 
            // The "FEGRDTREXRun" check further down sets this same TREXRUN state with the same
            // "Running dino" sound, so either key gives an identical reaction. Matching is
            // case-sensitive, so neither key catches the other.
            if (gameObject.name.Contains("JE_Forest_TrexRun"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_JE_FOREST_TREXRUN, true, 1.0f);
                SoundManager.instance.playeSfxSound("Running dino", 1f, false);
            }
            if (gameObject.name.Contains("JE_Forest_TrexAttack"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_JE_FOREST_TREXATTACK, true, 1.0f);
                SoundManager.instance.playeSfxSound("DINO GRAB", 1f, false);
            }
            // "JEForestManeating1" and "JEForestManeating2" set different states but share the
            // "ManEatingPlant" sound. Neither key contains the other, so a name fires only one of
            // them.
            if (gameObject.name.Contains("JEForestManeating1"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_JE_FOREST_MANEATIN1, true, 1.0f);
                SoundManager.instance.playeSfxSound("ManEatingPlant", 1f, false);
            }
            if (gameObject.name.Contains("JEForestManeating2"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_JE_FOREST_MANEATIN2, true, 1.0f);
                 SoundManager.instance.playeSfxSound("ManEatingPlant", 1f, false);
            }
            // This near-miss key reuses the "DINO GRAB" sound of the "JE_Forest_TrexAttack" key,
            // with its own state.
            if (gameObject.name.Contains("BranoNearMiss"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_JE_FOREST_BRANONEARMISS, true, 1.0f);
                SoundManager.instance.playeSfxSound("DINO GRAB", 1f, false);
            }

            if (gameObject.name.Contains("RaptorNearMiss"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_JE_FOREST_RAPTORNEARMISS, true, 1.0f);
                SoundManager.instance.playeSfxSound("SmallDinosaur", 1f, false);
                
            }
            // "JE_Ground_AttackPetra" and the "PetroNearMiss" key below both play "FLYING DINO"
            // but set separate states.
            if (gameObject.name.Contains("JE_Ground_AttackPetra"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_JE_GROUND_PETROATTACK, true, 1.0f);
                SoundManager.instance.playeSfxSound("FLYING DINO", 1f, false);
            }
            // This reset key sets its state and plays no sound.
            if (gameObject.name.Contains("JE_Ground_ResetPetra"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_JE_GROUND_PETRORESET, true, 1.0f);

                
            }
            // Same state and sound as the "JE_Forest_TrexRun" check above.
            if (gameObject.name.Contains("FEGRDTREXRun"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_JE_FOREST_TREXRUN, true, 1.0f);
                SoundManager.instance.playeSfxSound("Running dino", 1f, false);

            }
            if (gameObject.name.Contains("PetroNearMiss"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_JE_GROUND_PETRONEARMISS, true, 1.0f);
                SoundManager.instance.playeSfxSound("FLYING DINO", 1f, false);

            }
            if (gameObject.name.Contains("FEOpenDigitalBoard"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_FE_OPN_DIGITALBOARDFALL, true, 1.0f);
                SoundManager.instance.playeSfxSound("FE_C_Track1_Slide_OBS", 1f, false);
            }
            // Only the first matching key in this else-if chain runs. A name holding both
            // "SpaceShipFallTiltRight" and "FEOpenSpaceShipFall" sets the state once and plays
            // "drop_spaceship_02", never "drop_spaceship_01". All four branches set the same
            // SPACESHIPFALL state and differ only in the sound.
            if (gameObject.name.Contains("SpaceShipFallTiltRight"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_FE_OPN_SPACESHIPFALL, true, 1.0f);
                SoundManager.instance.playeSfxSound("drop_spaceship_02", 1f, false);
            }
            else if (gameObject.name.Contains("SpaceShipFallTiltLeft"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_FE_OPN_SPACESHIPFALL, true, 1.0f);
                 SoundManager.instance.playeSfxSound("drop_spaceship_03", 1f, false);
            }
            else if (gameObject.name.Contains("SpaceShipFallTrack3TiltLeft"))
            {
                // Reached only for names holding "SpaceShipFallTrack3TiltLeft". The "Track3" in
                // the middle keeps the "SpaceShipFallTiltLeft" check above from catching them.
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_FE_OPN_SPACESHIPFALL, true, 1.0f);
                SoundManager.instance.playeSfxSound("drop_spaceship_04", 1f, false);
            }
            else if (gameObject.name.Contains("FEOpenSpaceShipFall"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_FE_OPN_SPACESHIPFALL, true, 1.0f);
                SoundManager.instance.playeSfxSound("drop_spaceship_01", 1f, false);
            }
            // This check stands outside the chain above. "FEOpenSpaceShipNearMiss" holds no
            // "SpaceShipFall" text, so none of those four branches fires for it. It shares
            // "drop_spaceship_04" with the Track3 branch.
            if (gameObject.name.Contains("FEOpenSpaceShipNearMiss"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_FE_OPN_SPACESHIPNEARMISS, true, 1.0f);
                 SoundManager.instance.playeSfxSound("drop_spaceship_04", 1f, false);                
            }
            // The track-open key is the only one here that plays "FE_Straight_Track_Jump_OBS".
            if (gameObject.name.Contains("FEOpenTrackOpen"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_FE_OPN_TRACKOPEN, true, 1.0f);
                SoundManager.instance.playeSfxSound("FE_Straight_Track_Jump_OBS", 1f, false);                
            }
            if (gameObject.name.Contains("FEOpenCarTrigger"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_FE_OPN_CARMOVE, true, 1.0f);
                SoundManager.instance.playeSfxSound("FE_Straight_Track2_Car_OBS", 1f, false);
            }
            // The car trigger and the car near-miss keys set different states but play the same
            // "FE_Straight_Track2_Car_OBS" sound. Neither key contains the other.
            if (gameObject.name.Contains("FEOpenCarNearMiss"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_FE_OPN_CARNEARMISS, true, 1.0f);
                SoundManager.instance.playeSfxSound("FE_Straight_Track2_Car_OBS", 1f, false);

            }
            // "FESpaceSpaceshipRobo1" and "FESpaceSpaceshipRobo2" differ only in the final digit,
            // so a name matches at most one of them. Each plays its own sound.
            if (gameObject.name.Contains("FESpaceSpaceshipRobo1"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_FE_SPACE_ROBO1, true, 1.0f);
                SoundManager.instance.playeSfxSound("FE_Space_Straight_Track3_Robo_OBS", 1f, false);
 

            }
            if (gameObject.name.Contains("FESpaceSpaceshipRobo2"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_FE_SPACE_ROBO2, true, 1.0f);
                 SoundManager.instance.playeSfxSound("ROBOT", 1f, false);
            }
            // The door-down, door-close and door-close near-miss keys all play
            // "FE_Space_C_Slide_OBS" with separate states.
            if (gameObject.name.Contains("FESpaceDoorDown"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_FE_SPACE_DOORDOWN, true, 1.0f);
                SoundManager.instance.playeSfxSound("FE_Space_C_Slide_OBS", 1f, false);

            }
            if (gameObject.name.Contains("FESpaceDoorClose"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_FE_SPACE_DOORCLOSE, true, 1.0f);
                SoundManager.instance.playeSfxSound("FE_Space_C_Slide_OBS", 1f, false);
 

            }
            // This key starts with "FEDoor" rather than "FESpaceDoor", so the "FESpaceDoorClose"
            // check above never also matches it.
            if (gameObject.name.Contains("FEDoorCloseNearMiss"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_FE_SPACE_DOORCLOSENEARMISS, true, 1.0f);
                SoundManager.instance.playeSfxSound("FE_Space_C_Slide_OBS", 1f, false);
 
            }
            // The four market keys ("MKTPillerDown", "MKTCart", "MKTGateFall", "MKTSoldier") each
            // have their own state and sound. "MKTCart" is distinct from the later "INTCart" key,
            // so the two cart states never fire together.
            if (gameObject.name.Contains("MKTPillerDown"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_RE_MKT_PILLERDOWN, true, 1.0f);
                SoundManager.instance.playeSfxSound("RE_Mkt_S_Piler_OBS", 1f, false);
 

            }
            if (gameObject.name.Contains("MKTCart"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_RE_MKT_CART, true, 1.0f);
                SoundManager.instance.playeSfxSound("RE_Mkt_Straight_Cart_OBS", 1f, false);
 

            }
            if (gameObject.name.Contains("MKTGateFall"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_RE_MKT_GATEFALL, true, 1.0f);
                SoundManager.instance.playeSfxSound("RE_Mkt_T_gate_Anim_OBS", 1f, false);

            }
            if (gameObject.name.Contains("MKTSoldier"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_RE_MKT_SOLDIERATTACK, true, 1.0f);
                SoundManager.instance.playeSfxSound("soldier", 1f, false);

            }
            // "RERockNearMiss" and "INTStatue" set different states but share "RE_V2_C_Jump_OBS".
            if (gameObject.name.Contains("RERockNearMiss"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_RE_MKT_ROCKNEARMISS, true, 1.0f);
                SoundManager.instance.playeSfxSound("RE_V2_C_Jump_OBS", 1f, false);
            }
            if (gameObject.name.Contains("INTStatue"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_RE_INT_STATUE, true, 1.0f);
                SoundManager.instance.playeSfxSound("RE_V2_C_Jump_OBS", 1f, false);

            }
            if (gameObject.name.Contains("INTCart"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_RE_INT_CART, true, 1.0f);
                SoundManager.instance.playeSfxSound("RE_v2_Straight1_Slide_OBS", 1f, false);

            }
            // Any name holding "INTPillerNearMiss" also holds "PillerNearMiss". Such a name would
            // set both pillar states and start "RE_v2_Down_Slide_OBS" twice, because these checks
            // are independent ifs.
            if (gameObject.name.Contains("INTPiller"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_RE_INT_PILLERDOWN, true, 1.0f);
                SoundManager.instance.playeSfxSound("RE_v2_Down_Slide_OBS", 1f, false);

            }
            // Contains is case-sensitive here. This upper-case key stays distinct from
            // "NENYC1DrumRoll" and "NENYC1DRUMNEARMISS" below, although all three play
            // "NYC_Straight_Track_Skip_OBS".
            if (gameObject.name.Contains("REINTDRUMNEARMISS"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_RE_INT_DRUMNEARMISS, true, 1.0f);
                SoundManager.instance.playeSfxSound("NYC_Straight_Track_Skip_OBS", 1f, false);
            }
            // This is the only call in the method that passes 0.6 instead of 1.0 as the third
            // argument. Its sound, "RE_v2_Down_Slide_OBS", is shared with the two pillar keys.
            if (gameObject.name.Contains("REBarrielNearMiss"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_RE_INT_BARRIELEARMISS, true, 0.6f);
                SoundManager.instance.playeSfxSound("RE_v2_Down_Slide_OBS", 1f, false);
            }
            if (gameObject.name.Contains("PillerNearMiss"))
            {
                 m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_RE_INT_PILLERNEARMISS, true, 1.0f);
                 SoundManager.instance.playeSfxSound("RE_v2_Down_Slide_OBS", 1f, false);

            }
            // "NELampDownNearMiss" below lacks the "NENYC1" prefix, so it never also matches this
            // lamp-down key, though both play "NYC_L_Track01_Jump_OBS".
            if (gameObject.name.Contains("NENYC1LampDown"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_NE_NYC1_LAMPDOWN, true, 1.0f);
                SoundManager.instance.playeSfxSound("NYC_L_Track01_Jump_OBS", 1f, false);

            }
            if (gameObject.name.Contains("NENYC1DrumRoll"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_NE_NYC1_DRUMROLL, true, 1.0f);
                SoundManager.instance.playeSfxSound("NYC_Straight_Track_Skip_OBS", 1f, false);

            }
            // The "NENYC1Police1" and "NENYC1Police2" keys differ only in the final digit, so a
            // name fires at most one of them. The two play "Cops" and "Cops_1" respectively.
            if (gameObject.name.Contains("NENYC1Police1"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_NE_NYC1_Police1, true, 1.0f);
                SoundManager.instance.playeSfxSound("Cops", 1f, false);

            }
            if (gameObject.name.Contains("NENYC1CartBreak"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_NE_NYC1_CARTBREAK, true, 1.0f);
                SoundManager.instance.playeSfxSound("cart break", 1f, false);

            }
            if (gameObject.name.Contains("NENYC1DRUMNEARMISS"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_NE_NYC1_DRUMNEARMISS, true, 1.0f);
                SoundManager.instance.playeSfxSound("NYC_Straight_Track_Skip_OBS", 1f, false);

            }
            if (gameObject.name.Contains("NELampDownNearMiss"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_NE_NYC1_LAMPDOWNNEARMISS, true, 1.0f);
                SoundManager.instance.playeSfxSound("NYC_L_Track01_Jump_OBS", 1f, false);

            }
            // The box-down key and the "NEBoxFallEARMISS" key share "NYC_V2_End
            // Straight_Track_Jump_OBS" but set separate states.
            if (gameObject.name.Contains("NENYC2BoxDown"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_NE_NYC2_BOXDOWN, true, 1.0f);
                SoundManager.instance.playeSfxSound("NYC_V2_End Straight_Track_Jump_OBS", 1f, false);

            }
            if (gameObject.name.Contains("NENYC1Police2"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_NE_NYC2_Police2, true, 1.0f);
                SoundManager.instance.playeSfxSound("Cops_1", 1f, false);
            }
            if (gameObject.name.Contains("NENYC2DoubleLampDown"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_NE_NYC2_DUBLELAMPDOWN, true, 1.0f);
                SoundManager.instance.playeSfxSound("NYC_V2_Left_Track_Slide_OBS", 1f, false);

            }
            if (gameObject.name.Contains("NENYC2CartMove"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_NE_NYC2_CARTMOVE, true, 1.0f);
                SoundManager.instance.playeSfxSound("NYC_V2_UP_Track_Tilt_OBS", 1f, false);
            }
            if (gameObject.name.Contains("NEBoxFallEARMISS"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_NE_NYC2_BOXFALLNEARMISS, true, 1.0f);
                SoundManager.instance.playeSfxSound("NYC_V2_End Straight_Track_Jump_OBS", 1f, false);

            }
            // From here on the SEV1 keys overlap by prefix. The catapult and rope-rock checks
            // exclude their near-miss names so that each name takes exactly one branch.
            if (gameObject.name.Contains("SEV1BrockenRock"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_SE_V1_BROKENROCK, true, 1.0f);                                
                 SoundManager.instance.playeSfxSound("broken wall", 1f, false);
            }
            // Because of the exclusion, a "SEV1CutapultNearMiss" name plays "catapult" once,
            // through the near-miss block, instead of twice.
            if (gameObject.name.Contains("SEV1Cutapult") && !gameObject.name.Contains("SEV1CutapultNearMiss"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_SE_V1_CATAPALT, true, 1.0f);                
                SoundManager.instance.playeSfxSound("catapult", 1f, false);
            }
            // Names containing "SEV1RoperockNearMiss" also contain "SEV1Roperock", so they are
            // left to the near-miss branch below.
            if (gameObject.name.Contains("SEV1Roperock") && !gameObject.name.Contains("SEV1RoperockNearMiss"))
            {                
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_SE_V1_ROPEROCK, true, 1.0f);
                SoundManager.instance.playeSfxSound("swing stone", 1f, false);
            }
            if (gameObject.name.Contains("SEV1RoperockNearMiss"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_SE_V1_ROPEROCKNEARMISS, true, 1.0f);
                SoundManager.instance.playeSfxSound("swing stone", 1f, false);
            }
            // "SEV1TreeRock" shares no prefix with the rope-rock keys, so it always fires alone
            // among the SEV1 checks.
            if (gameObject.name.Contains("SEV1TreeRock"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_SE_V1_TREEBROCK, true, 1.0f);
                SoundManager.instance.playeSfxSound("Tree Broken", 1f, false);
            }
            // Names containing "SEV1CutapultNearMiss" also contain "SEV1Cutapult", so the catapult
            // block above leaves them to this one; there is no near-miss type for the catapult, so
            // this block uses the same catapult type.
            if (gameObject.name.Contains("SEV1CutapultNearMiss"))
            {
                m_animatedObstacleController.changeObstacleAnimState(AnimatedObstacleController.ObstacleType.E_SE_V1_CATAPALT, true, 1.0f);
                SoundManager.instance.playeSfxSound("catapult", 1f, false);
            }
          
        }
	}
	
}
