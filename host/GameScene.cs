/*
 * Builds the whole scene in code at start-up by creating Unity objects and components and filling
 * their fields from Settings and Assets. Build runs three steps in a fixed order: BuildServices
 * makes the long-lived services and returns the AssetBundleManager, BuildUi makes the GUI, and
 * BuildGame makes the runner, the camera rig and the lab. BuildGame reads GUI fields of this
 * partial class and wires them into game components, so it has to come after BuildUi. The bundle
 * manager ends up holding references to the game's main roots.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The "TimeRunner" scene as Unity loads it: the services, AssetBundleManager, the GUI
    /// (GameScene.Ui*.cs), then the game objects, which stay inactive until the first era loads.
    /// Objects are made in the order their Awake and OnEnable need each other.
    /// </summary>
    public partial class GameScene
    {
        /// <summary>
        /// Takes no input and keeps nothing: the new GameScene is used only to share GUI fields
        /// between the steps, and the bundle manager returned by BuildServices is the only value
        /// passed on to BuildGame.
        /// </summary>
        public static void Build()
        {
            GameScene scene = new GameScene();
            AssetBundleManager bundles = scene.BuildServices();
            scene.BuildUi();
            scene.BuildGame(bundles);
        }

        /// <summary>
        /// Puts each service on one "Services" object, except AddsUI, CallHandler, UserInfo and the
        /// store pair, which go on child objects. The AssetBundleManager is made separately with a
        /// null parent, as its own object, and is returned so that BuildGame can fill in the rest
        /// of its references.
        /// </summary>
        AssetBundleManager BuildServices()
        {
            GameObject services = Kit.Obj("Services");
            AddsController ads = Kit.Add<AddsController>(services);
            ads.m_isDebugUI = Settings.AdsDebugPanel;
            ads.AddsUI = Kit.Obj("AddsUI", services);
            Kit.Add<AddsUiController>(ads.AddsUI).m_addsController = ads;
            Kit.Add<SoundManager>(services);
            Kit.Add<TR_xmlParser>(services);
            Kit.Add<ObjectivesManager>(services);
            CollectiblesManager collectibles = Kit.Add<CollectiblesManager>(services);
            // Assets.Collectables must have at least five entries; a shorter collection makes
            // indexes 3 or 4 throw before the rest of the services are created.
            collectibles.m_JECollectablesList = Assets.Collectables[0];
            collectibles.m_RECollectablesList = Assets.Collectables[1];
            collectibles.m_FECollectablesList = Assets.Collectables[2];
            collectibles.m_NECollectablesList = Assets.Collectables[3];
            collectibles.m_SECollectablesList = Assets.Collectables[4];
            Kit.Add<Achievements>(services);
            Kit.Add<BuildUpdate>(services);
            IAPHandler iap = Kit.Add<IAPHandler>(services);
            iap.m_coinOffer = Settings.CoinOffer;
            iap.m_diamondOffer = Settings.DiamondOffer;
            iap.m_specialOfferId = Settings.SpecialOfferId;
            iap.m_specialOfferCategory = Settings.SpecialOfferCategory;
            iap.m_specialOfferCount = Settings.SpecialOfferCount;
            iap.m_specialOfferCost = Settings.SpecialOfferCost;
            iap.m_specialOfferTime = Settings.SpecialOfferTime;
            Kit.Child<CallHandler>("CallHandler", services);
            Kit.Child<UserInfo>("UserInfo", services);
            GameObject store = Kit.Obj("IAPSamsungManager", services);
            Kit.Add<IAPSamsungManager>(store);
            Kit.Add<SamsungIAPEventListener>(store);

            // Most of these fields are copied straight from Settings and Assets. The only literal
            // values are m_useAssetBundle, m_SamsungGalaxyGifts and buildVersion, which are fixed
            // here.
            AssetBundleManager bundles = Kit.Child<AssetBundleManager>("AssetBundleManager", null);
            bundles.m_useAssetBundle = true;
            bundles.version = Settings.GameVersion;
            bundles.buildVersion = "1";
            bundles.isDebug = Settings.Debug;
            bundles.m_useCheatCodes = Settings.Cheats;
            bundles.m_platform = Settings.Store;
            bundles.m_SamsungGalaxyGifts = true;
            bundles.m_lastEraAdded = Settings.NewEra;
            bundles.m_url = Assets.BundleUrls;
            bundles.assetBundleName = Assets.BundleNames;
            bundles.m_assetBundleSize = Assets.BundleSizes;
            bundles.platforms_file = Assets.PlatformLists;
            bundles.scenes_file = Assets.SceneLists;
            bundles.m_skybox = Assets.Skyboxes;
            return bundles;
        }

        /// <summary>
        /// Creates the infinite-object, game, follow, camera and lab roots, some with a false flag.
        /// Each root is then handed to the bundle manager by reference rather than looked up by
        /// name.
        /// </summary>
        void BuildGame(AssetBundleManager bundles)
        {
            // These GUI references come from fields of this partial class. BuildUi runs before
            // this method, so they are already set by this point.
            bundles.downloadProgressText = downloadProgressText;
            bundles.updateTextMesh = updateTextMesh;

            InfiniteObjectManager objects = Kit.Child<InfiniteObjectManager>("InfiniteObjects", null, false);
            // Copies the base prefabs into new lists, so anything added to objects.platforms or
            // objects.scenes later does not change the Assets arrays.
            objects.platforms = new List<PlatformObject>(Assets.BasePlatforms);
            objects.scenes = new List<SceneObject>(Assets.BaseScenes);
            // The manager keeps the GameObject itself, not the InfiniteObjectManager component.
            bundles.m_infiniteObject = objects.gameObject;

            GameObject game = Kit.Obj("Game", null, false);
            bundles.m_game = game;
            GameManager manager = Kit.Add<GameManager>(game);
            manager.m_grabCharacters = Assets.GrabCharacters;
            Kit.Add<StaticData>(game).characterPrefab = Assets.Characters;
            Kit.Add<DataManager>(game);
            Kit.Add<InputController>(game);
            Kit.Add<InfiniteObjectHistory>(game);
            Kit.Add<InfiniteSetGenerator>(game);
            Kit.Add<InfiniteSetManager>(game);
            Kit.Add<SectionManager>(game);
            Kit.Add<InfiniteObjectGenerator>(game).bonusCoins = Assets.BonusCoins;
            Revival revival = Kit.Add<Revival>(game);
            revival.pausebutton = pauseButton;
            PowerUpController powerUps = Kit.Add<PowerUpController>(game);
            powerUps.powerIcon = Assets.PowerUps;
            powerUps.diamondIcon = Assets.Diamond;
            powerUps.crystalIcon = Assets.Crystal;
            powerUps.progressBar = powerUpProgressBar;
            powerUps.m_PowerUpProgressBarIcon = powerUpIcons;
            powerUps.m_doublecoinEfffect = doubleCoinEffect;
            SpeedVariation speed = Kit.Add<SpeedVariation>(game);
            // Starts the platform and animation values at 1 with a maximum multiplier of 2. The
            // distances are 500 to begin and 5000 to end, so the end must stay above the start.
            speed.m_startvalue_Platform_ = 1f;
            speed.m_startValue_Animation_ = 1f;
            speed.m_multiplier_Maxvalue = 2f;
            speed.m_startDistance = 500;
            speed.endDistance_ = 5000;

            // The player: the character is put in at run time; the camera looks at its target.
            GameObject player = Kit.Obj("Player", game);
            PlayerController controller = Kit.Add<PlayerController>(player);
            // The player's Rigidbody is kinematic, so physics does not move the player; its
            // transform is moved directly.
            Kit.Add<Rigidbody>(player).isKinematic = true;
            // The magnet is made as its own child with the false flag, so its box moves with the
            // player.
            controller.m_coinMagnet = Kit.Obj("CoinMagnet", player, false);
            controller.m_coinMagnet.layer = 12;
            Kit.Box(controller.m_coinMagnet, new Vector3(0, 1, 4), new Vector3(9, 4, 14), true);
            // Named without "Scientist": the game's gates take any collider so named for the runner.
            GameObject behind = Kit.Obj("BehindPlayer", player);
            // BehindPlayer and the chaser share layer 13.
            behind.layer = 13;
            // The box is placed 8 units behind and 1 unit above the player.
            Kit.Box(behind, Vector3.zero, new Vector3(9, 4, 1), true).transform.localPosition = new Vector3(0, 1, -8);
            // The array length 5 has to match the number of names below; adding a name without
            // growing the array throws in the loop.
            controller.m_powerEffects = new GameObject[5];
            string[] effects = { "CrystalShieldEffect", "DoubleCoinEffect", "InvincibleCloakEffect", "MagnetEffect", "SpeedingBulletEffect" };
            for (int i = 0; i < effects.Length; i++)
            {
                controller.m_powerEffects[i] = Kit.Obj(effects[i], player, false);
            }
            controller.m_godEffect = Kit.Obj("GodModeEffect", player, false);

            // The chaser runs behind the player.
            GameObject chaser = Kit.Obj("Chaser", game);
            // The chaser's looping "Run" clip runs at speed 1. The other clips are registered with
            // their own speeds, from 0.8 to 1.5.
            chaser.layer = 13;
            ChaseController chase = Kit.Add<ChaseController>(chaser);
            Kit.Anim(chaser, true, "Run", 1f);
            Kit.Anim(chaser, false, "BttAgentJump", 0.8f, "BttAgentStop", 1f, "BttAgentGrab", 1.5f, "BttAgentFrontSlide", 0.8f);
            chase.jumpAnimationName = "BttAgentJump";
            chase.stopAnimationName = "BttAgentStop";
            chase.grabAnimationName = "Grab";
            chase.frontSlideAnimationName = "BttAgentFrontSlide";
            // With this spawn position the chaser appears 25 units behind the chaser root on z.
            chase.spawnPosition = new Vector3(0, 0, -25);
            chase.visibleDuration = 5f;
            chase.m_timeToDisableJump = 1f;
            chase.m_bttComponents.Add(Kit.Obj("Mesh", chaser));

            // Follow keeps above the ground under the player; the camera looks at its target.
            GameObject follow = Kit.Obj("Follow", null, false);
            Kit.Add<FollowTarget>(follow);
            // The capsule is centred 1 unit up and starts disabled, and the kinematic Rigidbody
            // keeps physics from pushing Follow.
            CapsuleCollider probe = Kit.Add<CapsuleCollider>(follow);
            probe.center = new Vector3(0, 1, 0);
            probe.enabled = false;
            Kit.Add<Rigidbody>(follow).isKinematic = true;
            GameObject cameraTarget = Kit.Obj("CameraTarget", follow);
            // The camera aims at a point 1.5 units above Follow. It sits 6 units away and 3 units
            // up, and turns toward the target with damping 6.
            cameraTarget.transform.localPosition = new Vector3(0, 1.5f, 0);
            manager.m_CameraDirection = follow;
            bundles.m_follow = follow;

            GameObject mainCamera = Kit.Obj("MainCamera", null, false);
            Kit.Add<Camera>(mainCamera);
            CameraMovement cameraMovement = Kit.Add<CameraMovement>(mainCamera);
            // The camera script starts disabled, and the bundle manager receives the component so
            // that it can be switched on later.
            cameraMovement.enabled = false;
            cameraMovement.target = cameraTarget.transform;
            cameraMovement.rotationDamping = 6f;
            cameraMovement.distance = 6f;
            cameraMovement.height = 3f;
            cameraMovement.shakeIntensity = 1f;
            cameraMovement.shakeDuration = 0.3f;
            bundles.m_cameraMovement = cameraMovement;
            // The screen fade draws over whichever camera renders: it is there from the start,
            // since the multiplayer countdown fades the lab before the game camera is on.
            Kit.Child<CameraFade>("CameraFade", null);

            // The lab: its intro runs before the menu and its exit before a run.
            GameObject labRoot = Kit.Obj("LabRoot", null, false);
            bundles.m_lab = labRoot;
            LabManager lab = Kit.Add<LabManager>(labRoot);
            // The same "LabEntryCam" name is registered on both LabRoot and Lab, each with speed
            // 3.
            Kit.Anim(labRoot, false, "LabEntryCam", 3f);
            lab.Lab = Kit.Obj("Lab", labRoot);
            Kit.Anim(lab.Lab, false, "LabEntryCam", 3f, "LabExitCam", 2f);
            lab.LabCamEntry = "LabEntryCam";
            lab.LabCamExit = "LabExitCam";
            manager.LabCam = Kit.Obj("LabCam", lab.Lab);
            Kit.Add<Camera>(manager.LabCam);
            lab.LabBtt = Kit.Obj("LabBtt", lab.Lab);
            Kit.Anim(lab.LabBtt, false, "LabAgentRun", 2f);
            lab.LabBTTAgentRun = "LabAgentRun";
            lab.LabCharIdle = "LabIdle";
            lab.LabCharRun = "LabRun";
            // Makes one lab object per entry in Assets.Characters, named "Lab" plus the prefab
            // name; for example, a prefab named X becomes "LabX". The entries are added in array
            // order, and the same array is given to StaticData.characterPrefab, so index i refers
            // to the same character in both lists.
            for (int i = 0; i < Assets.Characters.Length; i++)
            {
                GameObject character = Kit.Obj("Lab" + Assets.Characters[i].name, lab.Lab, false);
                Kit.Anim(character, true, "LabIdle", 1f);
                Kit.Anim(character, false, "LabRun", 2f);
                lab.m_character.Add(character);
            }
            // Putting the menu under LabRoot means it is active only while LabRoot is active.
            mainMenuHolder.transform.parent = labRoot.transform;
            lab.Follow = follow;
            lab.MainCamera = mainCamera;
        }
    }
}
