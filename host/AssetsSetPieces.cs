using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The eras' set pieces: one animated set piece per era (TriggerToObstacle cues that switch an
    /// AnimatedObstacleController and play the era's sound, a ResetAnimatedObs "Reset" at the end),
    /// a deadly wall, a waterfall, a broken track, and an up and a down slope. Clips only keep
    /// their state here, so what the player must clear stands where the animation leaves it.
    /// </summary>
    public static partial class Assets
    {
        const float SetPieceLength = 40f;   // the T-rex and the space doors need a longer run-up
        const float SlopeRise = 3f;         // the height an Up piece climbs or a Down piece drops
        const int SlopeSteps = 10;

        /// <summary>The era's set pieces, appended to its bundle after the plain pieces.</summary>
        static IEnumerable<PlatformObject> SetPieces(string e)
        {
            switch (e)
            {
                case "JE": yield return Trex(e); break;
                case "RE": yield return Cart(e); break;
                case "FE": yield return Door(e); break;
                case "NE": yield return Lamp(e); break;
                case "SE": yield return Catapult(e); break;
            }
            // The wall leaves the right lane free in JE, FE and SE, the left one in RE and NE.
            yield return Wall(e, e != "RE" && e != "NE");
            yield return Waterfall(e);
            yield return BrokenTrack(e);
            yield return Slope(e, true);
            yield return Slope(e, false);
        }

        // ---------------------------------------------------------------- shapes

        /// <summary>An empty part of a piece at a local position.</summary>
        static GameObject Part(string name, GameObject parent, Vector3 position)
        {
            GameObject go = Kit.Obj(name, parent);
            go.transform.localPosition = position;
            return go;
        }

        /// <summary>An AnimatedObstacleController with its own Animation holding the given clips (1 s each) and "Reset".</summary>
        static AnimatedObstacleController Animated(string name, GameObject parent, Vector3 position, params string[] clips)
        {
            GameObject go = Part(name, parent, position);
            foreach (string clip in clips)
            {
                Kit.Anim(go, false, clip, 1);
            }
            Kit.Anim(go, false, "Reset", 0.5);
            return Kit.Add<AnimatedObstacleController>(go);
        }

        /// <summary>An ObstacleTrigger on a trigger box (local to parent); deadly ones end the run.</summary>
        static ObstacleTrigger Block(string name, GameObject parent, Vector3 center, Vector3 size, bool death)
        {
            GameObject go = Kit.Obj(name, parent);
            Kit.Box(go, center, size, true);
            ObstacleTrigger obstacle = Kit.Add<ObstacleTrigger>(go);
            obstacle.m_death = death;
            return obstacle;
        }

        /// <summary>A TriggerToObstacle named after its set piece, across the track (or over x from..to) at z.</summary>
        static void Cue(PieceBuilder p, string name, float z, AnimatedObstacleController target, float from = -3.5f, float to = 3.5f)
        {
            Trigger<TriggerToObstacle>(name, p.Root, new Vector3((from + to) / 2f, 1.5f, z), new Vector3(to - from, 3f, 1f))
                .m_animatedObstacleController = target;
        }

        /// <summary>The ResetAnimatedObs trigger that rewinds the set piece once the player is past it.</summary>
        static void ResetCue(PieceBuilder p, float z, AnimatedObstacleController target)
        {
            Trigger<ResetAnimatedObs>("Reset", p.Root, new Vector3(0f, 1.5f, z), new Vector3(Width, 3f, 1f)).m_animObs = target.gameObject;
        }

        // ---------------------------------------------------------------- era set pieces

        /// <summary>
        /// The T-rex stands at the far end facing the player, its legs in the side lanes and its
        /// head low over the whole track. "JE_Forest_TrexRoar" roars; "JE_Forest_TrexAttack" sends
        /// it at the player (15 m/s while the 2 s attack clip plays): slide in the middle lane under
        /// the head (HeadCollider, deadly) between the legs (LegCollider, a stumble). Past it,
        /// "JE_Forest_TrexRun" sends it running on behind the player for good.
        /// </summary>
        static PlatformObject Trex(string e)
        {
            PieceBuilder p = Piece(e + "_Trex", SetPieceLength, Width).Floor(0f, SetPieceLength);
            GameObject spot = Part("TrexSpot", p.Root, new Vector3(0f, 0f, SetPieceLength - 2f));
            spot.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
            // Named "T-rex": its Start plays TrexIdle and sets it at its spot's origin.
            GameObject trex = Kit.Obj("T-rex", spot);
            Kit.Anim(trex, true, "TrexIdle", 2, "TrexRun", 1);
            Kit.Anim(trex, false, "TrexAttack", 2, "Reset", 0.5);
            AnimatedObstacleController controller = Kit.Add<AnimatedObstacleController>(trex);
            // In the T-rex's own frame (+z is where it faces) the head is 3 ahead of the legs.
            Block("HeadCollider", trex, new Vector3(0f, 2.6f, 3f), new Vector3(Width, 1.8f, 2f), true);
            Block("LegCollider", trex, new Vector3(-2f, 1.5f, 0f), new Vector3(1.2f, 3f, 1f), false);
            Block("LegCollider", trex, new Vector3(2f, 1.5f, 0f), new Vector3(1.2f, 3f, 1f), false);
            Cue(p, "JE_Forest_TrexRoar", 2f, controller);
            Cue(p, "JE_Forest_TrexAttack", 4f, controller);
            Cue(p, "JE_Forest_TrexRun", SetPieceLength - 3f, controller);
            ResetCue(p, SetPieceLength - 1f, controller);
            return p.Platform;
        }

        /// <summary>"MKTCart" rolls a market cart across the track at z 12: jump over it.</summary>
        static PlatformObject Cart(string e)
        {
            PieceBuilder p = Straight(e + "_Cart");
            AnimatedObstacleController cart = Animated("MarketCart", p.Root, new Vector3(0f, 0f, 12f), "MarketCart");
            Block("Cart", cart.gameObject, new Vector3(0f, 0.6f, 0f), new Vector3(Width, 1.2f, 1.5f), false);
            Cue(p, "MKTCart", 2f, cart);
            ResetCue(p, 19f, cart);
            return p.Platform;
        }

        /// <summary>
        /// "FESpaceDoorDown" lowers a door at z 12 (slide under it); "FESpaceDoorClose" closes two
        /// leaves over the side lanes at z 32 (run through the middle, where "FEDoorCloseNearMiss"
        /// plays the near miss). A warning light pulses over the doors.
        /// </summary>
        static PlatformObject Door(string e)
        {
            PieceBuilder p = Piece(e + "_Door", SetPieceLength, Width).Floor(0f, SetPieceLength);
            AnimatedObstacleController door = Animated("SpaceDoor", p.Root, Vector3.zero, "DoorDown", "DoorClose", "FEDoorOpenNearMiss");
            Block("DoorPanel", door.gameObject, new Vector3(0f, 2.6f, 12f), new Vector3(Width, 1.8f, 0.6f), false);
            Block("DoorLeaf", door.gameObject, new Vector3(-2.25f, 2f, 32f), new Vector3(2.5f, 4f, 0.6f), false);
            Block("DoorLeaf", door.gameObject, new Vector3(2.25f, 2f, 32f), new Vector3(2.5f, 4f, 0.6f), false);
            GameObject light = Part("WarningLight", p.Root, new Vector3(0f, 5f, 12f));
            Kit.Add<Light>(light);
            Light_Pulse pulse = Kit.Add<Light_Pulse>(light);
            pulse.minIntensity = 0.2f;
            pulse.pulseSpeed = 2f;
            Cue(p, "FESpaceDoorDown", 2f, door);
            Cue(p, "FESpaceDoorClose", 20f, door);
            Cue(p, "FEDoorCloseNearMiss", 32f, door, -1f, 1f);
            ResetCue(p, SetPieceLength - 1f, door);
            return p.Platform;
        }

        /// <summary>"NENYC1LampDown" drops a street lamp across the track at z 12: jump over it.</summary>
        static PlatformObject Lamp(string e)
        {
            PieceBuilder p = Straight(e + "_Lamp");
            AnimatedObstacleController lamp = Animated("StreetLamp", p.Root, new Vector3(0f, 0f, 12f), "LampDown", "LampDownNearMiss");
            Block("LampPost", lamp.gameObject, new Vector3(0f, 0.6f, 0f), new Vector3(Width, 1.2f, 0.6f), false);
            Cue(p, "NENYC1LampDown", 2f, lamp);
            Cue(p, "NELampDownNearMiss", 14f, lamp);
            ResetCue(p, 19f, lamp);
            return p.Platform;
        }

        /// <summary>
        /// "SEV1Cutapult" hurls a boulder onto the middle and right lanes at z 12: change to the
        /// left lane (coins show it), where "SEV1CutapultNearMiss" fires.
        /// </summary>
        static PlatformObject Catapult(string e)
        {
            PieceBuilder p = Straight(e + "_Catapult").Coins(-2f);
            AnimatedObstacleController catapult = Animated("Catapult", p.Root, new Vector3(0f, 0f, 12f), "Catapult");
            Block("Boulder", catapult.gameObject, new Vector3(1.25f, 1.5f, 0f), new Vector3(4.5f, 3f, 1.5f), false);
            Cue(p, "SEV1Cutapult", 2f, catapult);
            Cue(p, "SEV1CutapultNearMiss", 12f, catapult, -3.5f, -1f);
            ResetCue(p, 19f, catapult);
            return p.Platform;
        }

        // ---------------------------------------------------------------- every era

        /// <summary>A deadly "Wall" over two lanes at z 12; coins lead through the free one.</summary>
        static PlatformObject Wall(string e, bool freeRight)
        {
            float from = freeRight ? -3.5f : -1f;
            float to = freeRight ? 1f : 3.5f;
            PieceBuilder p = Straight(e + "_Wall").Coins(freeRight ? 2f : -2f);
            Block("Wall", p.Root, new Vector3((from + to) / 2f, 2f, 12f), new Vector3(to - from, 4f, 1f), true);
            return p.Platform;
        }

        /// <summary>Water pours across the track over z 9..11 and washes away whoever runs into it: jump over it.</summary>
        static PlatformObject Waterfall(string e)
        {
            PieceBuilder p = Straight(e + "_Waterfall");
            WaterFallDeath water = Trigger<WaterFallDeath>("Waterfall", p.Root, new Vector3(0f, 0.6f, 10f), new Vector3(Width, 1.2f, 2f));
            Kit.Add<MeshRenderer>(water.gameObject).sharedMaterial = new Material(Shader.Find("Diffuse")) { name = e + "_Water" };
            // AnimateTiledTexture is internal to the game's assembly: added by its type.
            water.gameObject.AddComponent(typeof(PlatformObject).Assembly.GetType("AnimateTiledTexture"));
            return p.Platform;
        }

        /// <summary>
        /// The track breaks over z 7..13 ("KhaliPadnaraRasta" plays the break on the BrokenTrack
        /// object); BrokenTrackDeath lies on the broken stretch: jump over it. The floor stays, so
        /// those the death ignores (bullet, god mode) run on. Past it the track is put back.
        /// </summary>
        static PlatformObject BrokenTrack(string e)
        {
            PieceBuilder p = Straight(e + "_BrokenTrack");
            GameObject broken = Kit.Obj("BrokenTrack", p.Root);
            Kit.Anim(broken, false, "KhaliPadnaraRasta", 1, "ReSetKhaliPadnaraRasta", 1);
            Trigger<TriggerToBrockenTrack>("KhaliPadnaraRasta", broken, new Vector3(0f, 1.5f, 2f), new Vector3(Width, 3f, 1f));
            Trigger<BrokenTrackDeath>("BrokenTrackDeath", broken, new Vector3(0f, 0f, 10f), new Vector3(Width, 1f, 6f));
            Trigger<TriggerToResetBrockenTrack>("ResetKhaliPadnaraRasta", broken, new Vector3(0f, 1.5f, 19f), new Vector3(Width, 3f, 1f));
            Trigger<TriggerCameraMovement>("Broken_Entry", p.Root, new Vector3(0f, 1.5f, 1f), new Vector3(Width, 3f, 1f));
            Trigger<TriggerCameraMovement>("Broken_Exit", p.Root, new Vector3(0f, 1.5f, 18f), new Vector3(Width, 3f, 1f));
            return p.Platform;
        }

        /// <summary>
        /// A slope of 20 climbing (or dropping) 3 in 10 solid steps; UpDownTrigger "UpStart"/"UpEnd"
        /// ("DwnStart"/"DwnEnd") at its ends and camera triggers that follow the height.
        /// </summary>
        static PlatformObject Slope(string e, bool up)
        {
            float sign = up ? 1f : -1f;
            PieceBuilder p = Piece(e + (up ? "_Up" : "_Down"), StraightLength, Width);
            p.Platform.slope = up ? PlatformSlope.Up : PlatformSlope.Down;
            BoxCollider length = p.Root.transform.FindChild("Length").GetComponent<BoxCollider>();
            length.size = new Vector3(Width, SlopeRise, StraightLength);
            length.center = new Vector3(0f, sign * SlopeRise / 2f, StraightLength / 2f);
            float step = StraightLength / SlopeSteps;
            for (int i = 0; i < SlopeSteps; i++)
            {
                GameObject floor = Kit.Obj("Step" + (i + 1), p.Root);
                floor.layer = PlatformLayer;
                float top = sign * SlopeRise * (i + 0.5f) / SlopeSteps;
                Kit.Box(floor, new Vector3(0f, top - 0.5f, (i + 0.5f) * step), new Vector3(Width, 1f, step), false);
            }
            Vector3 size = new Vector3(Width, 4f, 1f);
            Trigger<UpDownTrigger>(up ? "UpStart" : "DwnStart", p.Root, new Vector3(0f, 2f, 0.5f), size);
            Trigger<UpDownTrigger>(up ? "UpEnd" : "DwnEnd", p.Root, new Vector3(0f, 2f + sign * SlopeRise, StraightLength - 0.5f), size);
            Trigger<TriggerCameraMovement>(up ? "UpCamera" : "DownUpstraight", p.Root, new Vector3(0f, 2f, 1.5f), size);
            Trigger<TriggerCameraMovement>(up ? "CenterCamera" : "CenterUpStraight", p.Root, new Vector3(0f, 2f + sign * SlopeRise, StraightLength - 1.5f), size);
            return p.Platform;
        }
    }
}
