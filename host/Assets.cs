using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The game's content as Unity would load it: the era asset bundles' prefabs (platforms and
    /// their blank scenery), the portal pieces kept in the scene, pickups and characters. Build runs
    /// once with Engine.CreatingAssets set, so everything here is a prefab.
    /// Track geometry: a piece's origin is its start on the centre line at floor level, it runs
    /// along +z, lanes are 2 apart (4 in the portal), and its "Length" box gives its length.
    /// </summary>
    public static partial class Assets
    {
        public static GameObject[] Characters;        // 4 player character prefabs (StaticData.characterPrefab), shop order
        public static GameObject[] GrabCharacters;    // 4 (GameManager.m_grabCharacters): the chaser holding each character
        public static GameObject[] PowerUps;          // 5 PowerUpsObject prefabs, index = (int)PowerType - 1
        public static GameObject Diamond, Crystal, BonusCoins;   // DiamondObject, CrystalObject, a CoinParentObject row
        public static List<GameObject>[] Collectables;          // [era 0..4]: 5 Collectables prefabs each, in GameInfo slot order
        public static List<PlatformObject> BasePlatforms;       // 5: InfiniteObjectManager.platforms entries 0..4 (kept across eras)
        public static List<SceneObject> BaseScenes;             // 5: InfiniteObjectManager.scenes entries 0..4
        public static TextAsset[] PlatformLists, SceneLists;    // [era]: AssetBundleManager.platforms_file / scenes_file
        public static string[] BundleNames, BundleUrls;         // [era]: assetBundleName / m_url
        public static float[] BundleSizes;                      // [era]: m_assetBundleSize (MB, two decimals)
        public static Material[] Skyboxes;                      // 6: the five eras' skyboxes, then the portal's

        /// <summary>Era codes in SectionManager.E_Era order.</summary>
        public static readonly string[] EraCodes = { "JE", "RE", "FE", "NE", "SE" };

        /// <summary>Shop order (LabManager.CurrentCharacter: Mad, Lady, BadMan, Simple).</summary>
        public static readonly string[] CharacterNames = { "MadScientist", "LadyScientist", "BadManScientist", "SimpleScientist" };

        /// <summary>Collectables.cs's names, per era in GameInfo's slot order.</summary>
        public static readonly string[][] CollectableNames =
        {
            new[] { "Egg", "Bone", "Tooth", "FootPrints", "Claw" },
            new[] { "RomanHelmet", "RomanShield", "BodyArmour", "Sword", "Sandal" },
            new[] { "Microchip", "RobotHead", "RobotEye", "Wheel", "RobotHand" },
            new[] { "PoliceCap", "PoliceBadge", "PoliceBat", "PoliceStar", "Policehandcuffs" },
            new[] { "DwarfSheild", "DwarfHelmet", "DwarfCrossbow", "DwarfHammer", "DwarfAxe" },
        };

        /// <summary>Each era's prefabs by name (platforms and scenes), as its bundle holds them.</summary>
        public static Dictionary<string, GameObject>[] BundleContents;

        const int PlatformLayer = 9;      // "Platform"
        const int PlayerLayer = 8;        // "Player"
        const float Width = 7f;           // normal track: lanes at -2, 0, +2
        const float PortalWidth = 13f;    // portal track: lanes at -4, 0, +4
        const float StraightLength = 20f;
        const float TurnLength = 8f;
        const float PortalSkyLength = 30f;

        public static void Build()
        {
            Skyboxes = new Material[6];
            for (int i = 0; i < 6; i++)
            {
                Skyboxes[i] = new Material(Shader.Find("RenderFX/Skybox"));
                Skyboxes[i].name = (i < 5 ? EraCodes[i] : "Portal") + "_Skybox";
            }

            BundleNames = new string[5];
            BundleUrls = new string[5];
            BundleSizes = new float[5];
            for (int era = 0; era < 5; era++)
            {
                BundleNames[era] = EraCodes[era] + ".unity3d";
                BundleUrls[era] = "file://" + AppContext.BaseDirectory + "Bundles/" + BundleNames[era];
                BundleSizes[era] = 0.01f;    // the blank bundle files are 10240 bytes
            }

            BuildPickups();
            BuildCharacters();

            // The portal pieces live in the scene (entries 0..4 of both lists) and serve every era.
            BasePlatforms = new List<PlatformObject>
            {
                PortalGate("Portal_Entry", "Entry"),
                PortalSky("Portal_Sky", false),
                PortalSky("Portal_SkyCoins", true),
                PortalGate("Portal_Exit", "Exit"),
                Piece("Portal_Straight", StraightLength, PortalWidth).Floor(0f, StraightLength).Platform,
            };
            BaseScenes = new List<SceneObject>();
            foreach (PlatformObject platform in BasePlatforms)
            {
                BaseScenes.Add(Scene(platform.name + "_Scene"));
            }

            PlatformLists = new TextAsset[5];
            SceneLists = new TextAsset[5];
            BundleContents = new Dictionary<string, GameObject>[5];
            for (int era = 0; era < 5; era++)
            {
                List<PlatformObject> platforms = EraPlatforms(EraCodes[era]);
                Dictionary<string, GameObject> contents = new Dictionary<string, GameObject>();
                List<string> platformNames = new List<string>();
                List<string> sceneNames = new List<string>();
                foreach (PlatformObject platform in platforms)
                {
                    SceneObject scene = Scene(platform.name + "_Scene");
                    contents[platform.name] = platform.gameObject;
                    contents[scene.name] = scene.gameObject;
                    platformNames.Add(platform.name);
                    sceneNames.Add(scene.name);
                }
                PlatformLists[era] = AssetList("Platforms", EraCodes[era] + "_Platforms", platformNames);
                SceneLists[era] = AssetList("Scenes", EraCodes[era] + "_Scenes", sceneNames);
                BundleContents[era] = contents;
                Engine.AddBundle(BundleNames[era], name => contents.TryGetValue(name, out GameObject go) ? go : null);
            }
        }

        // ---------------------------------------------------------------- pickups

        static void BuildPickups()
        {
            PowerUps = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                PowerUps[i] = PowerUp((PowerType)(i + 1), null, Vector3.zero).gameObject;
            }
            Diamond = NewDiamond(null, Vector3.zero).gameObject;
            Crystal = NewCrystal(null, Vector3.zero).gameObject;
            // A coin row the generator can drop on a piece: place it at the piece's origin and
            // shift it sideways to a lane; the coins stand 1 above the floor at z 4..16.
            BonusCoins = CoinRow("BonusCoins", null, 0f, 4f, 3f);

            Collectables = new List<GameObject>[5];
            for (int era = 0; era < 5; era++)
            {
                Collectables[era] = new List<GameObject>();
                foreach (string name in CollectableNames[era])
                {
                    Collectables c = Pickup<Collectables>(name, null, Vector3.zero);
                    c.m_RotateObject = true;
                    c.m_speed = 3f;
                    Collectables[era].Add(c.gameObject);
                }
            }
        }

        /// <summary>The pickup shape: the script and a trigger sphere of radius 0.8.</summary>
        static T Pickup<T>(string name, GameObject parent, Vector3 position) where T : Component
        {
            GameObject go = Kit.Obj(name, parent);
            go.transform.localPosition = position;
            SphereCollider sphere = Kit.Add<SphereCollider>(go);
            sphere.radius = 0.8f;
            sphere.isTrigger = true;
            return Kit.Add<T>(go);
        }

        static PowerUpsObject PowerUp(PowerType type, GameObject parent, Vector3 position)
        {
            PowerUpsObject p = Pickup<PowerUpsObject>("PowerUp_" + type.ToString().Substring(2), parent, position);
            p.m_powerType = type;
            p.m_speed = 3f;
            return p;
        }

        static DiamondObject NewDiamond(GameObject parent, Vector3 position)
        {
            DiamondObject d = Pickup<DiamondObject>("Diamond", parent, position);
            d.m_rotate_Diamond = true;
            d.m_speed = 3f;
            return d;
        }

        static CrystalObject NewCrystal(GameObject parent, Vector3 position)
        {
            CrystalObject c = Pickup<CrystalObject>("Crystal", parent, position);
            c.m_rotate_Crystal = true;
            c.m_speed = 3f;
            return c;
        }

        /// <summary>A CoinParentObject with 5 coins at height 1 in lane x, from z0 every step.</summary>
        static GameObject CoinRow(string name, GameObject parent, float x, float z0, float step)
        {
            GameObject row = Kit.Obj(name, parent);
            Kit.Add<CoinParentObject>(row);
            for (int i = 0; i < 5; i++)
            {
                GameObject coin = Kit.Obj("Coin" + (i + 1), row);
                coin.transform.localPosition = new Vector3(x, 1f, z0 + i * step);
                SphereCollider sphere = Kit.Add<SphereCollider>(coin);
                sphere.radius = 0.5f;
                sphere.isTrigger = true;
                Kit.Add<CoinObject>(coin);
            }
            return row;
        }

        // ---------------------------------------------------------------- characters

        static void BuildCharacters()
        {
            Characters = new GameObject[4];
            GrabCharacters = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                GameObject c = Kit.Obj(CharacterNames[i]);
                c.layer = PlayerLayer;
                PlayerAnimation anim = Kit.Add<PlayerAnimation>(c);
                Kit.Anim(c, true, anim.runAnimationName, 1, anim.idleAnimationName, 1);
                Kit.Anim(c, false,
                    anim.runJumpAnimationName, 0.8, anim.runJumpAnimationName2, 0.8,
                    anim.ForwardSlideAnimationName, 0.8, anim.BackSlideAnimationName, 0.8,
                    anim.trip, 0.6, anim.fall, 1,
                    anim.backwardDeathAnimationName, 1.5, anim.forwardDeathAnimationName, 1.5,
                    "ScientistCaught", 1,
                    anim.rollAnimationName, 1, anim.slideAnimationName, 1,
                    anim.turnLeftBalance, 1, anim.turnLeftSlide, 1, anim.turnRightBalance, 1, anim.turnRightSlide, 1,
                    anim.ScientistFlip, 1, anim.DinoSlide, 1, anim.SkyDiving, 1, anim.SkyDivingLeft, 1);
                CapsuleCollider capsule = Kit.Add<CapsuleCollider>(c);
                capsule.center = new Vector3(0f, 1.63f, 0.24f);
                capsule.height = 3.26f;
                capsule.radius = 0.4f;
                capsule.direction = 1;
                GameObject mesh = Kit.Obj("Mesh", c);
                mesh.layer = PlayerLayer;
                Kit.Add<SkinnedMeshRenderer>(mesh);
                anim.m_CharComponents.Add(mesh);
                Characters[i] = c;

                // The chaser holding this character: ChaseController plays grabAnimationName ("Grab").
                GameObject grab = Kit.Obj("Grab_" + CharacterNames[i]);
                Kit.Anim(grab, false, "Grab", 1.5);
                Kit.Add<SkinnedMeshRenderer>(Kit.Obj("Mesh", grab));
                GrabCharacters[i] = grab;
            }
        }

        // ---------------------------------------------------------------- platform shapes

        /// <summary>A platform prefab under construction; the shape methods chain.</summary>
        sealed class PieceBuilder
        {
            public PlatformObject Platform;
            public GameObject Root => Platform.gameObject;
            public float Length, TrackWidth;

            /// <summary>A solid floor on layer Platform, top at y 0, over z0..z1 (full width unless given).</summary>
            public PieceBuilder Floor(float z0, float z1, float width = 0f)
            {
                GameObject floor = Kit.Obj("Floor", Root);
                floor.layer = PlatformLayer;
                Kit.Box(floor, new Vector3(0f, -0.5f, (z0 + z1) / 2f), new Vector3(width > 0f ? width : TrackWidth, 1f, z1 - z0), false);
                return this;
            }

            /// <summary>A low obstacle (jump over) at z 10, over x from..to (the whole width by default).</summary>
            public PieceBuilder Barrier(float from = -3.5f, float to = 3.5f)
            {
                Obstacle("Barrier", new Vector3((from + to) / 2f, 0.6f, 10f), new Vector3(to - from, 1.2f, 0.6f));
                return this;
            }

            /// <summary>A high obstacle (slide under) at z 10.</summary>
            public PieceBuilder HighBar()
            {
                Obstacle("HighBar", new Vector3(0f, 2.6f, 10f), new Vector3(TrackWidth, 1.8f, 0.6f));
                return this;
            }

            void Obstacle(string name, Vector3 center, Vector3 size)
            {
                GameObject go = Kit.Obj(name, Root);
                Kit.Box(go, center, size, true);
                Kit.Add<ObstacleTrigger>(go).m_death = false;
            }

            public PieceBuilder Coins(float lane, float z0 = 4f, float step = 3f)
            {
                CoinRow("Coins", Root, lane, z0, step);
                return this;
            }

            /// <summary>A trigger box across the track at z carrying T (e.g. Tutorial, PortalEntryExit).</summary>
            public PieceBuilder Across<T>(string name, float z) where T : Component
            {
                Trigger<T>(name, Root, new Vector3(0f, 1.5f, z), new Vector3(TrackWidth, 3f, 1f));
                return this;
            }

            public PieceBuilder Tut(string name, float z) => Across<Tutorial>(name, z);

            public PieceBuilder Child(Action<GameObject> build)
            {
                build(Root);
                return this;
            }
        }

        /// <summary>A platform root with PlatformObject and its disabled "Length" box.</summary>
        static PieceBuilder Piece(string name, float length, float width, bool leftTurn = false, bool rightTurn = false)
        {
            GameObject root = Kit.Obj(name);
            PlatformObject platform = Kit.Add<PlatformObject>(root);
            platform.leftTurn = leftTurn;
            platform.rightTurn = rightTurn;
            platform.slope = PlatformSlope.None;
            BoxCollider box = Kit.Box(Kit.Obj("Length", root), new Vector3(0f, 0f, length / 2f), new Vector3(width, 0f, length), false);
            box.enabled = false;
            return new PieceBuilder { Platform = platform, Length = length, TrackWidth = width };
        }

        /// <summary>A trigger box child carrying T; RequireComponent's Rigidbody is made kinematic.</summary>
        static T Trigger<T>(string name, GameObject parent, Vector3 center, Vector3 size) where T : Component
        {
            GameObject go = Kit.Obj(name, parent);
            T script = Kit.Add<T>(go);
            BoxCollider box = go.GetComponent<BoxCollider>();
            if (box == null)
            {
                box = Kit.Add<BoxCollider>(go);
            }
            box.center = center;
            box.size = size;
            box.isTrigger = true;
            Rigidbody body = go.GetComponent<Rigidbody>();
            if (body != null)
            {
                body.isKinematic = true;
                body.useGravity = false;
            }
            return script;
        }

        static PieceBuilder Straight(string name) => Piece(name, StraightLength, Width).Floor(0f, StraightLength);

        /// <summary>
        /// A single turn: an 8x8 square floor; the player turns at (0,0,4) and the next piece starts
        /// at (+-4,0,4). No wall: missing the turn runs off the far edge.
        /// </summary>
        static PieceBuilder Turn(string name, bool right)
        {
            PieceBuilder p = Piece(name, TurnLength, Width, !right, right).Floor(0f, TurnLength, TurnLength);
            Trigger<EnableTurn>("EnableTurn", p.Root, new Vector3(0f, 1f, 4f), new Vector3(7f, 2f, 5f));
            Trigger<TurnTrigger>("TurnTrigger", p.Root, new Vector3(0f, 1f, 0.75f), new Vector3(7f, 2f, 1.5f));
            return p;
        }

        /// <summary>A pit over z 7..13 whose FallColliderTriger turns solid in god mode.</summary>
        static PieceBuilder Gap(string name)
        {
            PieceBuilder p = Piece(name, StraightLength, Width).Floor(0f, 7f).Floor(13f, StraightLength);
            GameObject fall = Kit.Obj("FallCollider", p.Root);
            fall.layer = 0;
            Kit.Box(fall, new Vector3(0f, -0.5f, 10f), new Vector3(Width, 1f, 6f), true);
            Kit.Add<MeshRenderer>(fall).enabled = false;
            Kit.Add<FallColliderTriger>(fall);
            return p;
        }

        static PlatformObject PortalGate(string name, string gate)
        {
            return Piece(name, StraightLength, PortalWidth).Floor(0f, StraightLength)
                .Across<PortalEntryExit>(gate + "_Start_Portal", 2f)
                .Across<PortalEntryExit>(gate + "_End_Portal", 18f).Platform;
        }

        static PlatformObject PortalSky(string name, bool coins)
        {
            PieceBuilder p = Piece(name, PortalSkyLength, PortalWidth).Floor(0f, PortalSkyLength)
                .Across<DeathTrigger>("CenterSlot", 2f)
                .Across<DeathTrigger>("ExitSlot", PortalSkyLength - 2f);
            if (coins)
            {
                p.Coins(0f, 7f, 4f);
            }
            return p.Platform;
        }

        static SceneObject Scene(string name) => Kit.Add<SceneObject>(Kit.Obj(name));

        // ---------------------------------------------------------------- era content

        /// <summary>One era's platform prefabs, in the order of its asset list (and scene list).</summary>
        static List<PlatformObject> EraPlatforms(string e)
        {
            List<PlatformObject> list = new List<PlatformObject>
            {
                Straight(e + "_Straight").Platform,
                Straight(e + "_Coins").Coins(0f).Platform,
                Straight(e + "_CoinsSide").Coins(-2f).Platform,
                Turn(e + "_LeftTurn", false).Platform,
                Turn(e + "_RightTurn", true).Platform,
                Straight(e + "_Jump").Barrier().Platform,
                Straight(e + "_Slide").HighBar().Platform,
                Gap(e + "_Gap").Platform,
            };
            if (e == "FE")
            {
                list.AddRange(TutorialPlatforms(e));
            }
            list.AddRange(SetPieces(e));    // host/AssetsSetPieces.cs
            return list;
        }

        /// <summary>
        /// The Futuristic tutorial, in Tutorial.cs's order: each step has its start trigger before
        /// the challenge and its short-named end trigger after it.
        /// </summary>
        static IEnumerable<PlatformObject> TutorialPlatforms(string e)
        {
            // Swipe left / right: the end trigger stands at the turn's side exit, past the window.
            PieceBuilder left = Turn(e + "_Tut_SwipeLeft", false).Tut("swipeleft", 0.5f);
            Trigger<Tutorial>("swplft", left.Root, new Vector3(-3.8f, 1.5f, 4f), new Vector3(0.4f, 3f, 7f));
            yield return left.Platform;
            PieceBuilder right = Turn(e + "_Tut_SwipeRight", true).Tut("swiperight", 0.5f);
            Trigger<Tutorial>("swprgt", right.Root, new Vector3(3.8f, 1.5f, 4f), new Vector3(0.4f, 3f, 7f));
            yield return right.Platform;
            yield return Straight(e + "_Tut_Jump").Tut("jump", 3f).Barrier().Tut("jmp", 16f).Platform;
            yield return Straight(e + "_Tut_Slide").Tut("slide", 3f).HighBar().Tut("sld", 16f).Platform;
            // Tilt right: the barrier covers the left and middle lanes; tilt left is its mirror.
            yield return Straight(e + "_Tut_TiltRight").Tut("tiltright", 3f).Barrier(-3.5f, 1f).Tut("tltrgt", 16f).Platform;
            yield return Straight(e + "_Tut_TiltLeft").Tut("tiltleft", 3f).Barrier(-1f, 3.5f).Tut("tltlft", 16f).Platform;
            yield return Straight(e + "_Tut_PowerUp").Tut("Tutorial_powerup", 3f)
                .Child(root => PowerUp(PowerType.E_CrystalShield, root, new Vector3(0f, 1f, 10f))).Tut("Tutorial_pwrp", 16f).Platform;
            yield return Straight(e + "_Tut_Diamond").Tut("Tutorial_diamond", 3f)
                .Child(root => NewDiamond(root, new Vector3(0f, 1f, 10f))).Tut("Tutorial_dmnd", 16f).Platform;
            yield return Straight(e + "_Tut_Crystal").Tut("CrystalTutorial", 2f).Tut("crystal_start", 4f)
                .Child(root => NewCrystal(root, new Vector3(0f, 1f, 10f))).Tut("crystal_end", 16f).Platform;
            yield return Straight(e + "_Tut_End").Tut("endtutorial", 10f).Platform;
        }

        /// <summary>An asset list in readAssetXml's form: &lt;tag&gt;&lt;Group&gt;&lt;P&gt;name&lt;/P&gt;...</summary>
        static TextAsset AssetList(string tag, string name, List<string> names)
        {
            StringBuilder xml = new StringBuilder("<" + tag + "><Group>");
            foreach (string n in names)
            {
                xml.Append("<P>").Append(n).Append("</P>");
            }
            xml.Append("</Group></" + tag + ">");
            TextAsset asset = new TextAsset(xml.ToString());
            asset.name = name;
            return asset;
        }
    }
}
