/*
 * Builds the in-run and result parts of the GUI under uiRoot: the HUD and chase meter, the in-run
 * objective panel, pause, game over, revival, the multiplayer objects, the objectives screen, the
 * pop-ups and the label fonts. Each builder creates inactive screens and registers them in uiGsm,
 * so GUIStateManager can switch them, and fills the fields of the scripts it adds with child
 * objects made by the shared helpers. State carries between the builders in BuildUi's order.
 * UiBuildHud sets pauseButton before UiBuildObjectivePanel hands it on. UiBuildPause and
 * UiBuildGameOver fill uiLangTexts, which UiBuildLanguage, called last, turns into the labels
 * Language switches. The objective row prefabs and the fonts are made with Engine.CreatingAssets
 * set and have no parent.
 */
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The GUI's in-run and result parts: HUD, chase meter, the in-run objective panel, pause,
    /// game over, revival, multiplayer, the objectives screen, the pop-ups and the fonts that
    /// Language switches. See GameScene.Ui.cs for the layout rules.
    /// </summary>
    public partial class GameScene
    {
        // ---------------------------------------------------------------- in-run HUD

        void UiBuildHud()
        {
            // The HUD is registered in uiGsm.m_IngameHud so GUIStateManager can show it, and its
            // InGameUi does not wake until then.
            GameObject hud = UiObj("m_IngameHud", uiRoot, false);
            uiGsm.m_IngameHud = hud;
            InGameUi ui = Kit.Add<InGameUi>(hud);
            ui.m_distanceTextMesh = UiText("m_distanceTextMesh", hud);
            ui.m_coinTextMesh = UiText("m_coinTextMesh", hud);
            ui.CheckPointFrame = UiObj("CheckPointFrame", hud, false);
            ui.m_CheckPointDistance = UiText("m_CheckPointDistance", ui.CheckPointFrame);
            // UiCountdown returns four hidden texts whose index is the digit shown: timeobject[3]
            // shows "3", timeobject[1] shows "1" and timeobject[0] shows "GO".
            ui.timeobject = UiCountdown(hud);
            // The pause button is shown by the run (LabManager.startGame, Revival), not in the tutorial.
            pauseButton = UiButton("PauseGame", hud, ui, false);

            // Tutorial pieces the Tutorial triggers switch.
            ui.m_crystalTutorial = UiText("m_crystalTutorial", hud, "Collect crystals to fill the bar", false).gameObject;
            ui.m_unllockYrsTutorial = UiText("m_unllockYrsTutorial", hud, "Unlock new years with diamonds", false).gameObject;
            // The blinking frame is a child of the years hint, so it shows and hides with that
            // text.
            Kit.Add<BlinkUnlockYearFrame>(UiSprite("UnlockYearFrame", ui.m_unllockYrsTutorial, "UnlockYearFrame").gameObject);
            ui.m_ChaseMeterStartText = UiText("m_ChaseMeterStartText", hud, "Stay ahead of the agent", false).gameObject;
            ui.m_ChaseMeterEndText = UiText("m_ChaseMeterEndText", hud, "The meter shows how far behind he is", false).gameObject;
            ui.m_tutorialChaseMeterArrow = UiSprite("m_tutorialChaseMeterArrow", hud, "Arrow", false).gameObject;

            // Tutorial hints: TutorialTextScript shows objects[m_action - 1]; 12 entries (steps 11, 12).
            GameObject hints = UiObj("TutorialText", hud);
            // TutorialTextScript sits on an active holder, while every hint under it starts
            // hidden.
            TutorialTextScript tutorial = Kit.Add<TutorialTextScript>(hints);
            // Each row is the object name, the hint text and an optional icon sprite (null means
            // no icon). The filler rows Hint8 and Hint9 keep the indices aligned, so step 11 maps
            // to objects[10], "PowerUpText", and step 12 maps to objects[11], "DiamondText".
            string[,] steps =
            {
                { "SlideText", "Swipe down to slide", "Down_Arrow" }, { "JumpText", "Swipe up to jump", "Up_Arrow" },
                { "TiltRightText", "Tilt right to move right", "Right_ico" }, { "TiltLeftText", "Tilt left to move left", "Left_ico" },
                { "SwipeRightText", "Swipe right to turn right", "Right_Arrow" }, { "SwipeLeftText", "Swipe left to turn left", "Left_Arrow" },
                { "WellDoneText", "Well done!", null }, { "Hint8", "", null }, { "Hint9", "", null },
                { "CrystalText", "Crystals fill the crystal bar", null }, { "PowerUpText", "Pick up power-ups", null },
                { "DiamondText", "Diamonds unlock new years", null },
            };
            // GetLength(0) is the row count, 12, so adding a row to the table also grows the
            // array.
            tutorial.objects = new GameObject[steps.GetLength(0)];
            for (int i = 0; i < tutorial.objects.Length; i++)
            {
                // The hint texts start hidden. Their order in objects follows the table rows, not
                // the creation order of anything else.
                GameObject hint = UiText(steps[i, 0], hints, steps[i, 1], false).gameObject;
                if (steps[i, 2] != null)
                {
                    // The icon uses its sprite name as the object name too, and is a child of the
                    // hint, so it only shows while the hint does. Rows 6 to 11 have no icon, and
                    // none of them get a FadeTk2dSprite.
                    Kit.Add<FadeTk2dSprite>(UiSprite(steps[i, 2], hint, steps[i, 2]).gameObject).timeInterval = 1f;
                }
                tutorial.objects[i] = hint;
            }

            // Power-up bar and its icons (PowerType order), and the double-coin effect.
            powerUpProgressBar = UiClip("powerUpProgressBar", hud, false);
            // Index i here must be PowerType value i. The upgrade rows in UiBuildStores use a
            // different order and other names, so their indices do not match these.
            string[] powers = { "CrystalShield", "DoubleCoin", "InvincibleCloack", "Magnet", "SpeedingBullet" };
            powerUpIcons = new GameObject[powers.Length];
            for (int i = 0; i < powers.Length; i++)
            {
                // Each icon is named after its sprite plus "Icon" and starts hidden.
                powerUpIcons[i] = UiSprite(powers[i] + "Icon", hud, powers[i], false).gameObject;
            }
            doubleCoinEffect = UiSprite("doubleCoinEffect", hud, "2x", false).gameObject;
            // The effect starts hidden at the HUD origin. The named tween moves it to local (0,
            // 60, 0) in 0.5, linearly (UiTween's ease).
            UiTween(doubleCoinEffect, "DoubleCoinEffect", new Vector3(0, 60, 0), 0.5f);
            // This solo HUD gets its own ProgressBar. UiBuildMultiplayer builds a second one for
            // the race HUD.
            UiHealthBar(hud);

            // The chase meter: GUIStateManager toggles it beside the HUD (off in the tutorial).
            GameObject meter = UiObj("m_chaseMeter", uiRoot, false);
            // The meter is a sibling of the HUD under uiRoot rather than its child, so it can stay
            // hidden while the HUD is shown.
            uiGsm.m_chaseMeter = meter;
            ChaseMeter chase = Kit.Add<ChaseMeter>(meter);
            chase.m_meterBar = UiSprite("m_meterBar", meter, "green").gameObject;
            chase.m_Meterglow = UiSprite("m_Meterglow", meter, "glow", false).gameObject;
            chase.m_charDot = UiSprite("m_charDot", meter, "char_dot", true, 0, 380).gameObject;
            chase.m_bttDot = UiSprite("m_bttDot", meter, "btt_dot", true, 0, 380).gameObject;
            chase.m_distText = UiText("m_distText", meter).gameObject;
        }

        /// <summary>A ProgressBar (health and crystal bars) as the HUDs hold it.</summary>
        static void UiHealthBar(GameObject hud)
        {
            // The bar object carries the crystal bar sprite itself, and the health and critical
            // bars are nested below it.
            GameObject bar = UiObj("ProgressBar", hud);
            Kit.Add<MeshRenderer>(bar);
            // The sprite name is set here directly because UiClip always uses "progress_bar",
            // which both health clips below take.
            Kit.Add<tk2dClippedSprite>(bar).spriteName = "crystal_bar";
            ProgressBar progress = Kit.Add<ProgressBar>(bar);
            progress.HealthProgressParent = UiObj("HealthProgressParent", bar);
            progress.HealthProgressBar = UiClip("HealthProgressBar", progress.HealthProgressParent).gameObject;
            // Only the critical-health parent starts inactive. The normal health parent is active
            // from the start.
            progress.CriticalHealthParent = UiObj("CriticalHealthParent", bar, false);
            progress.CriticalHealth = UiClip("CriticalHealth", progress.CriticalHealthParent).gameObject;
        }

        // ---------------------------------------------------------------- in-run objective panel (always active)

        void UiBuildObjectivePanel()
        {
            // Always active: its Start hooks the ObjectivesManager callbacks (0.5 s after boot) and
            // sets Instance, which LabManager.startGame uses the frame the HUD opens. It rests above
            // the screen; startObjectiveWork slides it to (0,0,-100).
            GameObject panel = UiObj("IngameObjectiveController", uiRoot, true, 0, 1800, -100);
            // The panel rests at y 1800, beyond the 1000-unit off-screen margin, and at z -100, in
            // front of the HUD.
            IngameObjectiveController objective = Kit.Add<IngameObjectiveController>(panel);
            objective.m_PrefabItem_JE = UiObjectivePanel("m_PrefabItem_JE", panel);
            objective.m_PrefabItem_RE = UiObjectivePanel("m_PrefabItem_RE", panel);
            objective.m_PrefabItem_FE = UiObjectivePanel("m_PrefabItem_FE", panel);
            objective.m_PrefabItem_NE = UiObjectivePanel("m_PrefabItem_NE", panel);
            objective.m_PrefabItem_SE = UiObjectivePanel("m_PrefabItem_SE", panel);
            // The five era panels start active and only the chase panel starts hidden. In the
            // pause screen all six start hidden.
            objective.m_PrefabItem_Chase = UiObjectivePanel("m_PrefabItem_Chase", panel, false);
            // m_Start and m_End sit at x -300 and 300, the same span that UiItems fills with its
            // item slots at -300, -150, 0, 150 and 300.
            objective.m_Start = UiObj("m_Start", panel, true, -300).transform;
            objective.m_End = UiObj("m_End", panel, true, 300).transform;
            // This reads the button UiBuildHud created. The panel and the HUD share one pause
            // button object.
            objective.m_PauseButton = pauseButton;
            // The continue button is a direct child of the panel, so it slides in and out with it.
            UiButton("OnObjectiveContinue", panel, objective);

            // The "completed" pop-up rests below the screen and rises to the reference point.
            objective.m_ObjCompletePopupRefrencePoint = UiObj("m_ObjCompletePopupRefrencePoint", uiRoot, true, 0, -300, -20);
            objective.m_CollectionPopup = UiObj("m_CollectionPopup", uiRoot, true, 0, -1700, -20);
            UiText("Heading", objective.m_CollectionPopup);
            UiText("Desc", objective.m_CollectionPopup);
        }

        /// <summary>An era objective panel: Container/{Title, Message, Item1..5 (sprite + Count)}.</summary>
        static GameObject UiObjectivePanel(string name, GameObject parent, bool active = true)
        {
            // Only the outer panel takes the active flag. Its Container, texts and slots are
            // always created active.
            GameObject panel = UiObj(name, parent, active);
            GameObject container = UiObj("Container", panel);
            UiText("Title", container);
            UiText("Message", container);
            // Panels always build their slots active. Only the chase list rows pass false.
            UiItems(container, true);
            return panel;
        }

        /// <summary>Item1..Item5 collectable slots, each a sprite with a "Count" text.</summary>
        static void UiItems(GameObject container, bool active)
        {
            // i runs from 1 to 5, so the x positions are -300 + 150 × (i - 1): -300, -150, 0, 150,
            // 300.
            for (int i = 1; i <= 5; i++)
            {
                // Count is a child of its slot sprite, so hiding a slot hides its count too.
                UiText("Count", UiSprite("Item" + i, container, "objBase_unselected", active, -300 + 150 * (i - 1)).gameObject);
            }
        }

        // ---------------------------------------------------------------- pause

        void UiBuildPause()
        {
            GameObject screen = UiObj("m_pause", uiRoot, false);
            uiGsm.m_pause = screen;
            PauseMenu pause = Kit.Add<PauseMenu>(screen);
            // The label is a child of its button. The button's name, "MainMenu_", is the handler
            // it sends to PauseMenu.
            pause.m_Menu = UiText("m_Menu", UiButton("MainMenu_", screen, pause), "MENU");
            pause.m_Replay = UiText("m_Replay", UiButton("replayclick", screen, pause), "REPLAY");
            pause.m_Resume = UiText("m_Resume", UiButton("ResumeGame", screen, pause), "RESUME");
            // Only labels added to uiLangTexts get their font switched by Language. The three
            // pause button labels are added here.
            uiLangTexts.AddRange(new[] { pause.m_Menu, pause.m_Replay, pause.m_Resume });

            // The pause objective panel sits 200 units up inside the pause screen, so it shows and
            // hides with the screen.
            GameObject panel = UiObj("PauseScreenObjective", screen, true, 0, 200);
            PauseScreenObjectiveController objective = Kit.Add<PauseScreenObjectiveController>(panel);
            objective.m_PrefabItem_JE = UiObjectivePanel("m_PrefabItem_JE", panel, false);
            objective.m_PrefabItem_RE = UiObjectivePanel("m_PrefabItem_RE", panel, false);
            objective.m_PrefabItem_FE = UiObjectivePanel("m_PrefabItem_FE", panel, false);
            objective.m_PrefabItem_NE = UiObjectivePanel("m_PrefabItem_NE", panel, false);
            objective.m_PrefabItem_SE = UiObjectivePanel("m_PrefabItem_SE", panel, false);
            objective.m_PrefabItem_Chase = UiObjectivePanel("m_PrefabItem_Chase", panel, false);
            objective.m_Start = UiObj("m_Start", panel, true, -300).transform;
            objective.m_End = UiObj("m_End", panel, true, 300).transform;
        }

        // ---------------------------------------------------------------- game over

        void UiBuildGameOver()
        {
            // Unlike the HUD, the game-over screen holds its own coin and diamond totals directly
            // on the screen object.
            GameObject screen = UiObj("m_gameOver", uiRoot, false);
            uiGsm.m_gameOver = screen;
            Gameover over = Kit.Add<Gameover>(screen);
            over.m_TotalCoinCount = UiText("m_TotalCoinCount", screen);
            over.m_DiamondCount = UiText("m_DiamondCount", screen);

            // Three frames slide in; when the top one arrives it plays the high-score animation.
            GameObject top = UiFrame("m_Topframe", screen, "TopFrameMoveTo", new Vector3(0, 1200, 0), new Vector3(0, 250, 0), "MenuFrameTransition", screen);
            over.m_Topframe = top;
            over.m_Score = UiText("m_Score", top, "SCORE");
            over.m_ScoreCount = UiText("m_ScoreCount", top);
            over.m_Distance = UiText("m_Distance", top, "DISTANCE");
            over.m_DistanceCount = UiText("m_DistanceCount", top);
            over.m_Coin = UiText("m_Coin", top, "COINS");
            over.m_CoinCount = UiText("m_CoinCount", top);
            over.m_Multiplier = UiText("m_Multiplier", top, "MULTIPLIER");
            over.m_MultiplierCount = UiText("m_MultiplierCount", top);
            GameObject highscore = UiSprite("m_highscoreAnim", top, "HighScore", false).gameObject;
            // The animator is added to the hidden high-score sprite, with "HighScore" as its
            // default clip.
            over.m_highscoreAnim = Kit.Add<tk2dSpriteAnimator>(highscore);
            over.m_highscoreAnim.defaultClipName = "HighScore";

            // The side frames mirror each other. The left frame moves from x -1500 to -350 and the
            // right from 1500 to 350, both at y -100, with no completion call.
            GameObject left = UiFrame("m_LeftFrame", screen, "LeftFrameMoveTo", new Vector3(-1500, -100, 0), new Vector3(-350, -100, 0));
            over.m_LeftFrame = left;
            over.m_Replay = UiText("m_Replay", UiButton("replayclick", left, over), "REPLAY");
            over.m_Share = UiText("m_Share", UiButton("Share", left, over), "SHARE");

            GameObject right = UiFrame("m_RightFrame", screen, "RightFrameMoveTo", new Vector3(1500, -100, 0), new Vector3(350, -100, 0));
            over.m_RightFrame = right;
            GameObject shop = UiButton("OnShopClick", right, over);
            over.m_Shop = UiText("m_Shop", shop, "SHOP");
            // The "new" badge is a child of the shop button and starts hidden.
            over.m_Notification = UiSprite("m_Notification", shop, "New", false).gameObject;
            over.m_Menu = UiText("m_Menu", UiButton("OnMainMenuClick", right, over), "MENU");
            // Eight labels are added: four button labels and four headings. The count texts such
            // as m_ScoreCount are left out and keep their default font.
            uiLangTexts.AddRange(new[] { over.m_Replay, over.m_Share, over.m_Shop, over.m_Menu, over.m_Score, over.m_Coin, over.m_Distance, over.m_Multiplier });
        }

        // ---------------------------------------------------------------- revival

        void UiBuildRevival()
        {
            // The revival pop-up shows its own coin and diamond totals at the top.
            GameObject screen = UiObj("m_revivalPopUp", uiRoot, false);
            uiGsm.m_revivalPopUp = screen;
            RevivalLoading revival = Kit.Add<RevivalLoading>(screen);
            revival.m_topframeCoinText = UiText("m_topframeCoinText", screen);
            revival.m_topframeDiamondtext = UiText("m_topframeDiamondtext", screen);
            // OnEnable picks the ad or the gems panel; in the tutorial the panels stay as they are,
            // so the tutorial panel is the one the scene shows first.
            GameObject withAd = UiObj("m_revivalWithAd", screen, false);
            revival.m_revivalWithAd = withAd;
            // Both revival panels have a diamondClick button with its own price text. Both send to
            // the same RevivalLoading handler.
            revival.m_revivalAdDiamondtext = UiText("m_revivalAdDiamondtext", UiButton("diamondClick", withAd, revival));
            UiButtons(withAd, revival, "videoAdClick", "skipClick");
            GameObject withoutAd = UiObj("m_revivalWithoutAd", screen, false);
            revival.m_revivalWithoutAd = withoutAd;
            revival.m_revivalDiamondtext = UiText("m_revivalDiamondtext", UiButton("diamondClick", withoutAd, revival));
            UiButtons(withoutAd, revival, "skipClick");
            // The tutorial panel is created active, unlike the two panels above, and offers only
            // skip.
            GameObject tutorial = UiObj("m_revivalTutorial", screen);
            revival.m_revivalTutorial = tutorial;
            UiText("Text", tutorial, "Don't worry, you get another try!");
            UiButtons(tutorial, revival, "skipClick");
        }

        // ---------------------------------------------------------------- multiplayer

        void UiBuildMultiplayer()
        {
            // Always active: it runs the lab countdown and sends the scores while no multiplayer
            // screen needs to be up.
            GameObject handlerObject = UiObj("MultiplayerHandler", uiRoot);
            // The handler has its own four countdown texts, separate from the HUD's timeobject, so
            // its countdown works while the HUD is hidden.
            MultiplayerHandler handler = Kit.Add<MultiplayerHandler>(handlerObject);
            handler.timeobject = UiCountdown(handlerObject);

            // Always active: Multiplayer calls InvitePopupHandler.Instance when an invitation
            // arrives, on any screen. The toast rests above the screen.
            GameObject invite = UiObj("InvitePopupHandler", uiRoot, true, 0, 1700, -1000);
            // The toast rests at y 1700 and z -1000, in front of everything. Its reference point,
            // at y 600, hangs from uiRoot so it stays fixed while the toast moves.
            InvitePopupHandler invites = Kit.Add<InvitePopupHandler>(invite);
            UiText("name", invite);
            invites.m_InviteNotificationRefrencePoint = UiObj("m_InviteNotificationRefrencePoint", uiRoot, true, 0, 600, -1000).transform;

            GameObject lobby = UiObj("m_Multiplayer", uiRoot, false);
            uiGsm.m_Multiplayer = lobby;
            MultiplayerUI ui = Kit.Add<MultiplayerUI>(lobby);
            ui.m_CoinText = UiText("m_CoinText", lobby);
            UiButtons(lobby, ui, "QuickMatch", "InviteFriends", "menuClick", "ShowMultiplayerLeaderboard");
            // The inbox badge is a child of the Inbox button and starts hidden.
            ui.m_MultiplayerNotification = UiSprite("m_MultiplayerNotification", UiButton("Inbox", lobby, ui), "Notification", false).gameObject;

            GameObject hud = UiObj("m_MultiplayerInGame", uiRoot, false);
            uiGsm.m_MultiplayerInGame = hud;
            MultiplayerInGame race = Kit.Add<MultiplayerInGame>(hud);
            race.m_MyScore = UiText("m_MyScore", hud);
            race.m_OppScore = UiText("m_OppScore", hud);
            // Both race markers start at y 13, 40 units apart (x -560 and -520).
            race.m_MyObject = UiSprite("m_MyObject", hud, "my_marker", true, -560, 13).transform;
            race.m_OppObject = UiSprite("m_OppObject", hud, "opponent_marker", true, -520, 13).transform;
            // The race HUD builds its own ProgressBar instead of sharing the solo HUD's.
            UiHealthBar(hud);

            GameObject screen = UiObj("m_MultiplayerGameOver", uiRoot, false);
            uiGsm.m_MultiplayerGameOver = screen;
            MultiplayerGameOver result = Kit.Add<MultiplayerGameOver>(screen);
            // The result frames start and end where the solo game-over frames do, but the top
            // frame has no completion callback.
            GameObject top = UiFrame("m_Topframe", screen, "TopFrameMoveTo", new Vector3(0, 1200, 0), new Vector3(0, 250, 0));
            result.m_Topframe = top;
            result.mWinner = UiSprite("mWinner", top, "Winner", false).gameObject;
            result.mLoser = UiSprite("mLoser", top, "Loser", false).gameObject;
            GameObject left = UiFrame("m_LeftFrame", screen, "LeftFrameMoveTo", new Vector3(-1500, -100, 0), new Vector3(-350, -100, 0));
            result.m_LeftFrame = left;
            result.m_MyName = UiText("m_MyName", left);
            result.m_MyScore = UiText("m_MyScore", left);
            result.m_MyDistance = UiText("m_MyDistance", left);
            result.m_MyCoins = UiText("m_MyCoins", left);
            GameObject right = UiFrame("m_RightFrame", screen, "RightFrameMoveTo", new Vector3(1500, -100, 0), new Vector3(350, -100, 0));
            result.m_RightFrame = right;
            result.m_OpponentName = UiText("m_OpponentName", right);
            result.m_OpponentScore = UiText("m_OpponentScore", right);
            result.m_OpponentDistance = UiText("m_OpponentDistance", right);
            result.m_OpponentCoins = UiText("m_OpponentCoins", right);
            UiButtons(screen, result, "FindNewOpponent", "Share");
            // This return button sends returnTomult to GUIStateManager, not to MultiplayerGameOver
            // like the two buttons above.
            UiButton("returnTomult", screen, uiGsm);
        }

        // ---------------------------------------------------------------- objectives screen

        void UiBuildObjectiveScreen()
        {
            GameObject screen = UiObj("m_ObjectiveScreen", uiRoot, false);
            uiGsm.m_ObjectiveScreen = screen;
            ObjectivesController objectives = Kit.Add<ObjectivesController>(screen);
            objectives.m_CoinText = UiText("m_CoinText", screen);
            objectives.m_DiamondText = UiText("m_DiamondText", screen);
            objectives.m_SelectedEra = UiSprite("m_SelectedEra", screen, "Future 01");
            UiButtons(screen, objectives, "OnMenuClick", "EraClick");
            // m_Start and m_End span x -300 to 300, as in the objective panels.
            objectives.m_Start = UiObj("m_Start", screen, true, -300).transform;
            objectives.m_End = UiObj("m_End", screen, true, 300).transform;
            GameObject area = UiObj("autoScrollableArea", screen);
            // The scrollable area's content container is the Content child, where the rows go.
            objectives.autoScrollableArea = Kit.Add<tk2dUIScrollableArea>(area);
            objectives.autoScrollableArea.contentLayoutContainer = Kit.Add<tk2dUILayoutContainer>(UiObj("Content", area));

            // The row prefabs Start instantiates into the list (assets, outside the scene).
            bool assets = Engine.CreatingAssets;
            Engine.CreatingAssets = true;
            try
            {
                // Only the chase row passes collect = false, so it gets no Tag and its five slots
                // start hidden.
                objectives.prefabItem_JE = UiObjectiveRow("prefabItem_JE", objectives, true);
                objectives.prefabItem_RE = UiObjectiveRow("prefabItem_RE", objectives, true);
                objectives.prefabItem_FE = UiObjectiveRow("prefabItem_FE", objectives, true);
                objectives.prefabItem_NE = UiObjectiveRow("prefabItem_NE", objectives, true);
                objectives.prefabItem_SE = UiObjectiveRow("prefabItem_SE", objectives, true);
                objectives.prefabItem_Chase = UiObjectiveRow("prefabItem_Chase", objectives, false);
                // Separators are built in the same era order as the rows and hold only a title
                // text: "Era - 1" to "Era - 5" and "Chase".
                objectives.prefabItem_JE_Seperator = UiSeparator("prefabItem_JE_Seperator", "Era - 1");
                objectives.prefabItem_RE_Seperator = UiSeparator("prefabItem_RE_Seperator", "Era - 2");
                objectives.prefabItem_FE_Seperator = UiSeparator("prefabItem_FE_Seperator", "Era - 3");
                objectives.prefabItem_NE_Seperator = UiSeparator("prefabItem_NE_Seperator", "Era - 4");
                objectives.prefabItem_SE_Seperator = UiSeparator("prefabItem_SE_Seperator", "Era - 5");
                objectives.prefabItem_Chase_Seperator = UiSeparator("prefabItem_Chase_Seperator", "Chase");
            }
            finally
            {
                Engine.CreatingAssets = assets;
            }
        }

        /// <summary>
        /// An objectives list row: Container/{Background, Title, Message, Collected, Claim (tk2dButton
        /// "OnClaim" + ButtonId), Reward/Count, Tag/tag_text (collect rows), Item1..5}. Chase rows keep
        /// their slots hidden (the list re-arranges them for every row).
        /// </summary>
        static tk2dUILayout UiObjectiveRow(string name, ObjectivesController target, bool collect)
        {
            // A null parent makes the row a root object rather than part of the GUI tree.
            GameObject row = UiObj(name, null);
            tk2dUILayout layout = Kit.Add<tk2dUILayout>(row);
            GameObject container = UiObj("Container", row);
            UiSprite("Background", container, "objBg");
            UiText("Title", container);
            UiText("Message", container);
            UiSprite("Collected", container, "Collected", false);
            GameObject claim = UiSprite("Claim", container, "btn_claimUnselected").gameObject;
            // Claim uses a tk2dButton that sends OnClaim to the ObjectivesController's object, not
            // the tk2dUIItem that UiButton builds. ButtonId sits on the same object.
            tk2dButton button = Kit.Add<tk2dButton>(claim);
            button.targetObject = target.gameObject;
            button.messageName = "OnClaim";
            Kit.Add<ButtonId>(claim);
            // The reward is a coin sprite with its Count text as a child.
            UiText("Count", UiSprite("Reward", container, "Coins_01").gameObject);
            if (collect)
            {
                UiText("tag_text", UiObj("Tag", container));
            }
            // Passing collect as the active flag builds the chase row's slots hidden.
            UiItems(container, collect);
            return layout;
        }

        static tk2dUILayout UiSeparator(string name, string title)
        {
            GameObject row = UiObj(name, null);
            UiText("Title", row, title);
            // The layout is added after the title, on the row object itself, and returned as the
            // prefab reference.
            return Kit.Add<tk2dUILayout>(row);
        }

        // ---------------------------------------------------------------- pop-ups

        void UiBuildPopUps()
        {
            GUIStateManager gsm = uiGsm;
            // UiPopUp places each pop-up inactive at z -50 under uiRoot, in front of the screens.
            GameObject confirm = UiPopUp("m_ConfirmationPopUp");
            gsm.m_ConfirmationPopUp = confirm;
            gsm.m_PopUpText = UiText("m_PopUpText", confirm);
            // The confirmation buttons send to GUIStateManager, which also owns m_PopUpText.
            UiButtons(confirm, gsm, "OnConfirmationYesClick", "OnConfirmationNoClick");

            GameObject message = UiPopUp("m_ComingSoon");
            gsm.m_ComingSoon = message;
            gsm.m_Text = UiText("m_Text", message);
            UiButtons(message, gsm, "OnOKClick");

            GameObject waiting = UiPopUp("m_WaitingForPlayer");
            gsm.m_WaitingForPlayer = waiting;
            UiText("Text", waiting, "Waiting For Opponent...");
            // The waiting pop-up's progress clip is driven by its own WaitingProgress script.
            Kit.Add<WaitingProgress>(waiting).m_Progress = UiClip("m_Progress", waiting).gameObject;
            UiButtons(waiting, gsm, "OnCancelClick");

            // The please-wait and connection-check pop-ups have no buttons, so only code closes
            // them.
            gsm.m_PleaseWait = UiPopUp("m_PleaseWait");
            UiText("Text", gsm.m_PleaseWait, "Please Wait...");

            // Error / room-setup-failed / G+ login failed: OK leaves through returnTomult, and the
            // room-setup failure through OnCancelClick (back to the lobby).
            GameObject back = UiPopUp("m_ReturnPopUp");
            gsm.m_ReturnPopUp = back;
            gsm.m_ReturnText = UiText("m_ReturnText", back);
            // Both exits sit on one pop-up, and the existing rule decides which one leaves.
            UiButtons(back, gsm, "returnTomult", "OnCancelClick");

            gsm.m_checkLoding = UiPopUp("m_checkLoding");
            UiText("Text", gsm.m_checkLoding, "Checking internet connection...");

            GameObject share = UiPopUp("m_Sharing");
            gsm.m_Sharing = share;
            gsm.m_shareText = UiText("m_shareText", share);
            // The share pop-up offers two share targets and a cancel, all handled by
            // GUIStateManager.
            UiButtons(share, gsm, "FBShare", "GooglePlusShare", "OnCancelClick");

            GameObject credit = UiPopUp("m_AppCreditPopUp");
            gsm.m_AppCreditPopUp = credit;
            UiText("Text", credit, "Galaxy gift: 30000 coins and 200 diamonds!");
            // The gift sprite blinks through Blinker, and the single button collects the credit.
            Kit.Add<Blinker>(UiSprite("Gift", credit, "Coins_02").gameObject);
            UiButtons(credit, gsm, "AppCreditCollected");

            // The notification pop-up drops in by its tween; GUIStateManager picks its buttons.
            GameObject note = UiObj("m_notificationPopUp", uiRoot, false, 0, 1500, -50);
            gsm.m_notificationPopUp = note;
            UiTween(note, "NotificationMoveTo", new Vector3(0, 0, -50), 0.5f);
            gsm.m_notificationBG = UiSprite("m_notificationBG", note, "Character").gameObject;
            gsm.m_eraNotification = UiSprite("m_eraNotification", note, "EraNotification", false).gameObject;
            gsm.m_newEraBG = UiSprite("m_newEraBG", note, "NewEra", false).gameObject;
            gsm.m_googlelogo = UiSprite("m_googlelogo", note, "GoogleLogo", false).gameObject;
            gsm.m_notificationTitle = UiText("m_notificationTitle", note);
            gsm.m_notificationText = UiText("m_notificationText", note);
            // Two buttons share the name and handler OnOKClick. GUIStateManager tells them apart
            // only through m_OkBtn and m_mulOkBtn.
            gsm.m_OkBtn = UiButton("OnOKClick", note, gsm, false);
            gsm.m_mulOkBtn = UiButton("OnOKClick", note, gsm, false);
            // Cancel and login reuse the confirmation handlers: No for cancel and Yes for login.
            // All four buttons start hidden.
            gsm.m_cancelBtn = UiButton("OnConfirmationNoClick", note, gsm, false);
            gsm.m_loginBtn = UiButton("OnConfirmationYesClick", note, gsm, false);

            // The main-menu overlay: its hints come back on at every showing.
            GameObject overlay = UiPopUp("m_mainMenuTut");
            gsm.m_mainMenuTut = overlay;
            Kit.Add<EnableChild>(overlay);
            UiText("PlayHint", overlay, "Tap Play to start running");
            UiText("YearsHint", overlay, "Visit new years");
            UiText("ShopHint", overlay, "Upgrade in the shop");
            UiButtons(overlay, gsm, "OnOKClick");

            GameObject invitation = UiPopUp("m_MultiplayerInvitation");
            gsm.m_MultiplayerInvitation = invitation;
            gsm.m_InvitationText = UiText("m_InvitationText", invitation);
            UiButtons(invitation, gsm, "AcceptInvitation", "RejectInvitation");
        }

        // ---------------------------------------------------------------- language fonts

        void UiBuildLanguage()
        {
            // Language (on the core's Services) switches the fonts of the pause and game-over labels.
            Language language = Object.FindObjectOfType<Language>();
            if (language == null)
            {
                language = Kit.Add<Language>(uiRoot);
            }
            // The font index is the language ID, so fonts[0] is the English font.
            string[] names = { "English", "French", "German", "Russian", "Chinese" };   // Language_ID order
            tk2dFontData[] fonts = new tk2dFontData[names.Length];
            // Saved and restored as in UiBuildObjectiveScreen, so the fonts are made as assets and
            // the flag recovers even after a throw.
            bool assets = Engine.CreatingAssets;
            Engine.CreatingAssets = true;
            try
            {
                for (int i = 0; i < names.Length; i++)
                {
                    // Each font is a parentless object named "Font_" plus the language name.
                    fonts[i] = Kit.Child<tk2dFontData>("Font_" + names[i], null);
                }
            }
            finally
            {
                Engine.CreatingAssets = assets;
            }
            // This overwrites whatever fonts and labels a Language found in the scene already
            // held.
            language.m_font = fonts;
            // ToArray takes a snapshot of the 11 labels gathered so far (3 pause, 8 game over).
            // Labels added to uiLangTexts after this are never switched.
            language.m_textMesh = uiLangTexts.ToArray();
            foreach (tk2dTextMesh mesh in uiLangTexts)
            {
                // Every collected label starts on fonts[0], the English font, until Language
                // switches it.
                mesh.font = fonts[0];
            }
        }
    }
}
