using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The "TimeRunner" scene's GUI: the root "GUI" with GUIStateManager and every screen, pop-up,
    /// HUD and menu the UI scripts use, as the scene file holds them (blank art, placeholder texts).
    /// Screens and pop-ups start inactive; GUIStateManager switches them. A script whose static
    /// instance or Update is needed while its screen is hidden sits on an always-active parent
    /// whose child is the screen (MainMenu, EraSelection, DownloadProgress), or on an always-active
    /// object of its own (SpecialOfferManager, IngameObjectiveController, InvitePopupHandler,
    /// MultiplayerHandler). Buttons are named after the handler they send. Panels that the scripts
    /// slide in and out with tweens rest off screen, 1000 GUI units or more from the centre (the
    /// GUI root sits at the origin); on screen everything lies within that.
    /// This file: root, helpers, menu, years, downloads/loading, stores, settings, credits.
    /// GameScene.UiGame.cs: HUD, chase meter, objectives, pause, game over, revival,
    /// multiplayer, pop-ups, language.
    /// </summary>
    public partial class GameScene
    {
        // Read by the core (BuildGame).
        public GameObject pauseButton;                 // Revival.pausebutton, IngameObjectiveController.m_PauseButton
        public tk2dTextMesh downloadProgressText;      // AssetBundleManager.downloadProgressText
        public tk2dTextMesh updateTextMesh;            // AssetBundleManager.updateTextMesh
        public tk2dClippedSprite powerUpProgressBar;   // PowerUpController.progressBar
        public GameObject[] powerUpIcons;              // PowerUpController.m_PowerUpProgressBarIcon (PowerType order)
        public GameObject doubleCoinEffect;            // PowerUpController.m_doublecoinEfffect

        GameObject uiRoot;
        GameObject mainMenuHolder;
        GUIStateManager uiGsm;
        readonly List<tk2dTextMesh> uiLangTexts = new List<tk2dTextMesh>();   // Language.m_textMesh

        void BuildUi()
        {
            uiRoot = Kit.Obj("GUI");
            uiGsm = Kit.Add<GUIStateManager>(uiRoot);
            // Active objects first, in the order their Awake/OnEnable need each other:
            // SpecialOfferManager before MainMenu (MainMenu.OnEnable reads it).
            UiBuildOffers();
            UiBuildMainMenu();
            UiBuildEraSelection();
            UiBuildDownloads();
            UiBuildHud();
            UiBuildObjectivePanel();
            UiBuildMultiplayer();
            UiBuildPause();
            UiBuildGameOver();
            UiBuildRevival();
            UiBuildStores();
            UiBuildSettings();
            UiBuildCredits();
            UiBuildObjectiveScreen();
            UiBuildPopUps();
            UiBuildLanguage();
        }

        // ---------------------------------------------------------------- helpers

        static GameObject UiObj(string name, GameObject parent, bool active = true, float x = 0, float y = 0, float z = 0)
        {
            GameObject go = Kit.Obj(name, parent, active);
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        static tk2dTextMesh UiText(string name, GameObject parent, string text = "", bool active = true)
        {
            tk2dTextMesh mesh = Kit.Text(name, parent, text);
            mesh.gameObject.SetActive(active);
            return mesh;
        }

        /// <summary>A sprite placeholder (with its MeshRenderer, as tk2d sprites have) showing sprite.</summary>
        static tk2dSprite UiSprite(string name, GameObject parent, string sprite, bool active = true, float x = 0, float y = 0)
        {
            GameObject go = UiObj(name, parent, active, x, y);
            Kit.Add<MeshRenderer>(go);
            tk2dSprite s = Kit.Add<tk2dSprite>(go);
            s.spriteName = sprite;
            return s;
        }

        static tk2dClippedSprite UiClip(string name, GameObject parent, bool active = true)
        {
            GameObject go = UiObj(name, parent, active);
            Kit.Add<MeshRenderer>(go);
            tk2dClippedSprite s = Kit.Add<tk2dClippedSprite>(go);
            s.spriteName = "progress_bar";
            return s;
        }

        /// <summary>A tk2dUIItem named after method that sends it to target.</summary>
        static GameObject UiButton(string method, GameObject parent, Component target, bool active = true)
        {
            GameObject go = Kit.Button(method, parent, target, method).gameObject;
            go.SetActive(active);
            return go;
        }

        static void UiButtons(GameObject parent, Component target, params string[] methods)
        {
            foreach (string method in methods)
            {
                UiButton(method, parent, target);
            }
        }

        /// <summary>An iTweenEvent (MoveTo in local space) named name, optionally calling oncomplete on target.</summary>
        static iTweenEvent UiTween(GameObject go, string name, Vector3 to, float time, string oncomplete = null, GameObject target = null)
        {
            iTweenEvent e = Kit.Add<iTweenEvent>(go);
            e.tweenName = name;
            e.Values["position"] = to;
            e.Values["time"] = time;
            e.Values["islocal"] = true;
            e.Values["easetype"] = "linear";
            if (oncomplete != null)
            {
                e.Values["oncomplete"] = oncomplete;
                e.Values["oncompletetarget"] = target;
            }
            return e;
        }

        /// <summary>A panel that slides from its resting place to `to` by the named tween.</summary>
        static GameObject UiFrame(string name, GameObject parent, string tween, Vector3 from, Vector3 to, string oncomplete = null, GameObject target = null)
        {
            GameObject frame = UiObj(name, parent, true, from.x, from.y, from.z);
            UiTween(frame, tween, to, 0.5f, oncomplete, target);
            return frame;
        }

        /// <summary>A pop-up object under the GUI root, inactive, in front of the screens.</summary>
        GameObject UiPopUp(string name)
        {
            return UiObj(name, uiRoot, false, 0, 0, -50);
        }

        /// <summary>Countdown digits: entry i shows i, entry 0 shows "GO" (InGameUi/MultiplayerHandler.timeobject).</summary>
        static GameObject[] UiCountdown(GameObject parent)
        {
            string[] digits = { "GO", "1", "2", "3" };
            GameObject[] objects = new GameObject[digits.Length];
            for (int i = 0; i < digits.Length; i++)
            {
                objects[i] = UiText("timeobject" + i, parent, digits[i], false).gameObject;
            }
            return objects;
        }

        // ---------------------------------------------------------------- special offer (always active)

        void UiBuildOffers()
        {
            GameObject holder = UiObj("SpecialOfferManager", uiRoot);
            SpecialOfferManager offers = Kit.Add<SpecialOfferManager>(holder);
            GameObject special = UiObj("m_SpecialOffer", holder, false, 0, 0, -50);
            uiGsm.m_SpecialOffer = special;
            UiText("Title", special, "SPECIAL OFFER");
            offers.m_CoinsSpecialOffer = UiSprite("m_CoinsSpecialOffer", special, "Coins_02", false).gameObject;
            offers.m_DiamondsSpecialOffer = UiSprite("m_DiamondsSpecialOffer", special, "Diamonds", false).gameObject;
            offers.m_TextMeshCost = UiText("m_TextMeshCost", special);
            offers.m_TextMeshQuantity = UiText("m_TextMeshQuantity", special);
            offers.m_TextMeshTimer = UiText("m_TextMeshTimer", special);
            UiButtons(special, offers, "SpecialOfferClick", "SpecialOfferDenyClick", "CheckShopForOffer");

            GameObject discount = UiObj("m_DiscountOffer", holder, false, 0, 0, -50);
            uiGsm.m_DiscountOffer = discount;
            UiText("Text", discount, "Discounts running in the store!");
            UiButtons(discount, offers, "CheckShopForOffer", "DiscountOfferDenyClick");
        }

        // ---------------------------------------------------------------- main menu

        void UiBuildMainMenu()
        {
            // MainMenu stays active once the lab is: its LateUpdate starts a replay while the menu
            // is hidden. The core moves it under the lab, so it wakes with the game's first load.
            // It starts disabled: GameManager enables it (OnEnable) on each entry to the menu.
            GameObject holder = mainMenuHolder = UiObj("MainMenu", uiRoot);
            MainMenu menu = Kit.Add<MainMenu>(holder);
            menu.enabled = false;
            GameObject screen = UiObj("m_mainMenu", holder, false);
            uiGsm.m_mainMenu = screen;
            menu.m_CoinText = UiText("m_CoinText", screen);
            menu.m_DiamondText = UiText("m_DiamondText", screen);
            menu.m_ScoreText = UiText("m_ScoreText", screen);
            menu.m_SelectedEra = UiSprite("m_SelectedEra", screen, "Future 01").gameObject;
            UiButtons(screen, menu, "play_Button_Click", "Years_Click", "OnSettingclick", "OnObjectivesClick",
                "onFacebookClick", "OnGoogleClick", "OnAchievementClick", "OnLeaderboardClick", "AddDiamondTrick", "AddCoinTrick");
            menu.m_Notification = UiSprite("m_Notification", UiButton("shop_Button_Click", screen, menu), "New", false).gameObject;
            menu.m_MultiplayerNotification_MAIN = UiSprite("m_MultiplayerNotification_MAIN", UiButton("Multiplayer_Click", screen, menu), "Notification", false).gameObject;

            // The offer timer rests off screen; TimerMoveTo brings it in, TimerMoveFrom takes it out.
            GameObject timer = UiObj("m_MenuTimer", screen, true, 700, -1200, 5);
            menu.m_MenuTimer = timer;
            UiTween(timer, "TimerMoveTo", new Vector3(500, -300, 5), 0.5f);
            UiTween(timer, "TimerMoveFrom", new Vector3(700, -1200, 5), 0.5f);
            menu.m_SpecialOffer = UiSprite("m_SpecialOffer", timer, "Coins_02");
            menu.m_TextMeshTimer = UiText("m_TextMeshTimer", timer);
            UiButton("MenuTimerClick", timer, menu);
        }

        // ---------------------------------------------------------------- years (era selection)

        void UiBuildEraSelection()
        {
            // EraSelection stays active: SectionManager.loadEra calls EraSelection.instance at boot.
            GameObject holder = UiObj("EraSelection", uiRoot);
            EraSelection era = Kit.Add<EraSelection>(holder);
            GameObject screen = UiObj("m_EraSelection", holder, false);
            uiGsm.m_EraSelection = screen;
            era.m_MenuFrame = UiObj("m_MenuFrame", screen);
            era.m_TotalCoinCount = UiText("m_TotalCoinCount", era.m_MenuFrame);
            era.m_DiamondCount = UiText("m_DiamondCount", era.m_MenuFrame);
            UiButtons(era.m_MenuFrame, era, "BackToMenu", "ObjectiveClick");
            era.CheckPointFrame = UiObj("CheckPointFrame", screen, false);
            era.m_CheckPointDistance = UiText("m_CheckPointDistance", era.CheckPointFrame);

            // Unlock prices (diamonds) are read back from the labels with int.Parse.
            var je = UiEra(screen, era, "Jurassic", "m_jurassicIcon", "Dino 02", "m_jurrasicDiamonds", "60", "JurrasicUnlock", "JurrasicPlayClick", "m_JurrasicSelected");
            era.m_jurassicIcon = je.icon; era.m_jurrasicDiamonds = je.price; era.m_JurrasicUnlock = je.unlock; era.m_JurassicPlay = je.play; era.m_JurrasicSelected = je.selected;
            var re = UiEra(screen, era, "Roman", "m_romanIcon", "Sold 02", "m_RomanDiamonds", "20", "RomanUnlock", "RomanOnPlayClick", "m_RomanSelected");
            era.m_romanIcon = re.icon; era.m_RomanDiamonds = re.price; era.m_RomanUnlock = re.unlock; era.m_RomanPlay = re.play; era.m_RomanSelected = re.selected;
            var fe = UiEra(screen, era, "Futuristic", "m_futuristicIcon", "Future 02", "m_futuristicDiamonds", "0", "FuturisticUnlock", "FuturisticOnPlayClick", "m_FuturisticSelected");
            era.m_futuristicIcon = fe.icon; era.m_futuristicDiamonds = fe.price; era.m_FuturisticUnlock = fe.unlock; era.m_FuturisticPlay = fe.play; era.m_FuturisticSelected = fe.selected;
            var ne = UiEra(screen, era, "NewYork", "m_newYorkIcon", "1920_02", "m_newYorkDiamonds", "40", "NewYorkUnlock", "NewyorkOnPlayClick", "m_NewyorkSelected");
            era.m_newYorkIcon = ne.icon; era.m_newYorkDiamonds = ne.price; era.m_NewyorkUnlock = ne.unlock; era.m_NewyorkPlay = ne.play; era.m_NewyorkSelected = ne.selected;
            var se = UiEra(screen, era, "Svartalfheim", "m_swartalIcon", "Dark_Age_02", "m_swartalDiamonds", "80", "SwartalUnlock", "SwartalOnPlayClick", "m_SwartalSelected");
            era.m_swartalIcon = se.icon; era.m_swartalDiamonds = se.price; era.m_SwartalUnlock = se.unlock; era.m_SwartalPlay = se.play; era.m_SwartalSelected = se.selected;
        }

        /// <summary>One era's block: icon, unlock button with its price label, play button (hidden), selected mark (hidden).</summary>
        static (GameObject icon, tk2dTextMesh price, GameObject unlock, GameObject play, GameObject selected) UiEra(
            GameObject screen, EraSelection era, string group, string icon, string sprite, string price, string cost,
            string unlock, string play, string selected)
        {
            GameObject block = UiObj(group, screen);
            GameObject unlockButton = UiButton(unlock, block, era);
            return (UiSprite(icon, block, sprite).gameObject, UiText(price, unlockButton, cost), unlockButton,
                UiButton(play, block, era, false), UiSprite(selected, block, "Selected", false).gameObject);
        }

        // ---------------------------------------------------------------- downloads, loading, update check

        void UiBuildDownloads()
        {
            // DownloadProgress stays active: the update download calls DownloadProgress.instance.init()
            // while only m_downloadUpdate is shown, and the boot calls EraImage() before any screen.
            GameObject holder = UiObj("DownloadProgress", uiRoot);
            DownloadProgress progress = Kit.Add<DownloadProgress>(holder);
            GameObject era = UiObj("m_DownloadEra", holder, false);
            uiGsm.m_DownloadEra = era;
            UiText("Title", era, "DOWNLOADING YEAR");
            progress.m_ImageSprite = UiSprite("m_ImageSprite", era, "FuturisticImage");
            progress.Loader = UiClip("Loader", era).gameObject;
            downloadProgressText = UiText("downloadProgressText", era, "", false);
            UiButton("AbortDownload", era, progress);

            GameObject update = UiObj("m_downloadUpdate", holder, false);
            uiGsm.m_downloadUpdate = update;
            UiText("Title", update, "DOWNLOADING UPDATE");
            updateTextMesh = UiText("updateTextMesh", update);
            UiButton("AbortDownload", update, progress);

            GameObject loading = UiObj("m_Loading", uiRoot, false);
            uiGsm.m_Loading = loading;
            Loading load = Kit.Add<Loading>(loading);
            UiText("Title", loading, "LOADING");
            load.Loader = UiClip("Loader", loading).gameObject;

            uiGsm.m_checkForUpdate = UiObj("m_checkForUpdate", uiRoot, false);
            UiText("Title", uiGsm.m_checkForUpdate, "CHECKING FOR UPDATES");
            // The loading tip, shared by the loading-type screens.
            uiGsm.m_tipsManager = UiText("m_tipsManager", uiRoot, "", false).gameObject;
        }

        // ---------------------------------------------------------------- stores

        void UiBuildStores()
        {
            // Character shop (E_SHOP): ShopMenu header + CharacterSelection carousel.
            GameObject shopScreen = UiObj("m_Shop", uiRoot, false);
            uiGsm.m_Shop = shopScreen;
            ShopMenu shop = Kit.Add<ShopMenu>(shopScreen);
            var header = UiStoreHeader(shopScreen, shop, "OnPowerUpClick", "OnCoinFrameClick", "OnDiamondFrameClick", "OnMainMenuClick", "InsufficientCoins");
            shop.m_Coins = header.coins; shop.m_Diamonds = header.diamonds; shop.m_Notification = header.badge; shop.m_BackToRevivalButton = header.back;

            CharacterSelection characters = Kit.Add<CharacterSelection>(shopScreen);
            characters.m_cost = "0";
            // Swipes anywhere on the screen page the carousel.
            Kit.Set(characters, "m_rect", new Rect(0f, 0f, Screen.width, Screen.height));
            characters.m_parentObject = UiObj("m_parentObject", shopScreen);
            string[] names = { "DrCrazy", "AngelaFinn", "SludgeMaston", "Hank" };
            characters.m_dots = new List<tk2dSprite>();
            for (int i = 0; i < names.Length; i++)
            {
                characters.m_characters.Add(UiSprite(names[i], characters.m_parentObject, names[i], true, 1400 * i).gameObject);
                characters.m_dots.Add(UiSprite("m_dots" + i, shopScreen, "black_dot", true, -60 + 40 * i, -300));
            }
            GameObject info = UiObj("m_characterInfo", shopScreen);
            characters.m_characterInfo = info;
            characters.m_charTitle = UiText("m_charTitle", info);
            characters.m_selectedText = UiText("m_selectedText", info, "SELECTED").gameObject;
            characters.m_purchaseBtn = UiButton("Purchase", info, characters);
            characters.m_useMeBtn = UiButton("UseMe", info, characters);
            characters.m_charCost = UiText("m_charCost", UiObj("CostFrame", info));

            // Power-up upgrades (E_POWERUP): PowerUp rows; a ShopMenu gives the screen its header.
            GameObject powerScreen = UiObj("m_PowerUp", uiRoot, false);
            uiGsm.m_PowerUp = powerScreen;
            PowerUp power = Kit.Add<PowerUp>(powerScreen);
            ShopMenu powerNav = Kit.Add<ShopMenu>(powerScreen);
            header = UiStoreHeader(powerScreen, powerNav, "OnCoinFrameClick", "OnDiamondFrameClick", "OnMainMenuClick");
            powerNav.m_Coins = header.coins; powerNav.m_Diamonds = header.diamonds; powerNav.m_Notification = header.badge; powerNav.m_BackToRevivalButton = header.back;
            power.m_Coins = header.coins;
            string[] rows = { "Magnet", "DoubleCoin", "InvisibleCloak", "CrystalShield", "SpeedingBullet", "HealthPack" };
            power.m_levelText = new tk2dTextMesh[rows.Length];
            power.m_durationText = new tk2dTextMesh[rows.Length];
            power.m_costText = new tk2dTextMesh[rows.Length];
            for (int i = 0; i < rows.Length; i++)
            {
                GameObject row = UiObj(rows[i], powerScreen, true, 0, 250 - 100 * i);
                UiSprite("Icon", row, rows[i]);
                power.m_levelText[i] = UiText("m_levelText", row);
                power.m_durationText[i] = UiText("m_durationText", row);
                power.m_costText[i] = UiText("m_costText", UiButton("Upgrade" + rows[i], row, power));
            }

            // Coin store (E_COINS) and diamond store (E_DIAMONDS): five packs each.
            GameObject coinScreen = UiObj("m_CoinFrame", uiRoot, false);
            uiGsm.m_CoinFrame = coinScreen;
            BuyCoinScript coins = Kit.Add<BuyCoinScript>(coinScreen);
            header = UiStoreHeader(coinScreen, coins, "OnDiamondFrameClick", "OnPowerUpClick", "characterSelectionClick", "OnMainMenuClick");
            coins.m_CoinText = header.coins; coins.m_DiamondText = header.diamonds; coins.m_Notification = header.badge; coins.m_BackToRevivalButton = header.back;
            coins.m_CoinParent = UiPacks("m_CoinParent", "BuyCoins", coinScreen, coins);

            GameObject diamondScreen = UiObj("m_DiamondFrame", uiRoot, false);
            uiGsm.m_DiamondFrame = diamondScreen;
            BuyDiamond diamonds = Kit.Add<BuyDiamond>(diamondScreen);
            header = UiStoreHeader(diamondScreen, diamonds, "OnCoinFrameClick", "OnPowerUpClick", "characterSelectionClick", "OnMainMenuClick");
            diamonds.m_Coins = header.coins; diamonds.m_Diamonds = header.diamonds; diamonds.m_Notification = header.badge; diamonds.m_BackToRevivalButton = header.back;
            diamonds.m_DiamondParent = UiPacks("m_DiamondParent", "BuyDiamonds", diamondScreen, diamonds);
        }

        /// <summary>
        /// A store screen's header: coin and diamond totals, the "new" badge, the navigation
        /// buttons and the back-to-revival button (shown by the script only after a death).
        /// </summary>
        static (tk2dTextMesh coins, tk2dTextMesh diamonds, GameObject badge, GameObject back) UiStoreHeader(
            GameObject screen, Component target, params string[] nav)
        {
            GameObject top = UiObj("TopFrame", screen, true, 0, 320);
            UiButtons(top, target, nav);
            return (UiText("m_Coins", top), UiText("m_Diamonds", top), UiSprite("m_Notification", top, "New", false).gameObject,
                UiButton("BackToRevival", top, target, false));
        }

        /// <summary>
        /// Five packs as BuyCoinScript/BuyDiamond look them up: prefix+i/Bg/{name, quantity,
        /// BuyNormal/cost, BuyDiscount/{old_cost, new_cost}, Discount/amount}, and the pack's buy button.
        /// </summary>
        static GameObject UiPacks(string name, string prefix, GameObject screen, Component target)
        {
            GameObject parent = UiObj(name, screen);
            for (int i = 1; i <= 5; i++)
            {
                GameObject pack = UiObj(prefix + i, parent, true, -500 + 250 * (i - 1));
                GameObject bg = UiObj("Bg", pack);
                UiText("name", bg);
                UiText("quantity", bg);
                UiText("cost", UiObj("BuyNormal", bg));
                GameObject discounted = UiObj("BuyDiscount", bg, false);
                UiText("old_cost", discounted);
                UiText("new_cost", discounted);
                UiText("amount", UiObj("Discount", bg, false));
                UiButton("OnBuy" + i + "Click", pack, target);
            }
            return parent;
        }

        // ---------------------------------------------------------------- settings, credits

        void UiBuildSettings()
        {
            GameObject screen = UiObj("m_Setting", uiRoot, false);
            uiGsm.m_Setting = screen;
            SlidingButton sliding = Kit.Add<SlidingButton>(screen);
            settings languages = Kit.Add<settings>(screen);
            languages.m_mainMenu = uiGsm.m_mainMenu;
            languages.m_settingsMenu = screen;
            sliding.m_CoinText = UiText("m_CoinText", screen);
            sliding.m_DiamondText = UiText("m_DiamondText", screen);
            // The icons show the state; each has its toggle button on it.
            sliding.Sound = UiSprite("Sound", screen, "SoundIcon_02").gameObject;
            UiButton("OnSoundClick", sliding.Sound, sliding);
            sliding.Music = UiSprite("Music", screen, "Musicicon_02").gameObject;
            UiButton("OnMusicClick", sliding.Music, sliding);
            sliding.Tutorial = UiSprite("Tutorial", screen, "Tutorial on").gameObject;
            UiButton("OnTutorialClick", sliding.Tutorial, sliding);
            // settings.Start looks this sprite up by name (it must be active then).
            UiSprite("MusicOnOff_button", screen, "Musicicon_02");
            sliding.m_fbLogin = UiText("m_fbLogin", UiButton("FacebookLogin", screen, sliding), "Login");
            sliding.m_googleLogin = UiText("m_googleLogin", UiButton("GoogleLogin", screen, sliding), "Login");
            sliding.m_TextForGoogleLogin = UiText("m_TextForGoogleLogin", screen, "Login to Google+ to play with friends").gameObject;
            UiButtons(screen, sliding, "OnRestoreClick", "OnCreditClick", "OnMenuClick");
            UiButtons(screen, languages, "English", "German", "French", "Russian", "Chinese");
        }

        void UiBuildCredits()
        {
            GameObject screen = UiObj("m_Credits", uiRoot, false);
            uiGsm.m_Credits = screen;
            Credits credits = Kit.Add<Credits>(screen);
            // The names scroll up from the rest position; at the top OnScroolingcomlete restarts them.
            GameObject scroll = UiObj("m_ScollingScreens", screen, true, 0f, 8.7f, 33f);
            credits.m_ScollingScreens = scroll;
            UiTween(scroll, "Credit", new Vector3(0f, 830f, 33f), 30f, "OnScroolingcomlete", screen);
            UiText("Names", scroll, "TIME RUNNER");
            credits.m_VersionName = UiText("m_VersionName", scroll);
            GameObject frame = UiFrame("m_MenuFrame", screen, "MenuFrameMoveTo", new Vector3(0, -1200, 0), new Vector3(0, -300, 0));
            credits.m_MenuFrame = frame;
            credits.m_CoinCount = UiText("m_CoinCount", frame);
            credits.m_DiamondCount = UiText("m_DiamondCount", frame);
            UiButton("OnMenuClick", frame, credits);
        }
    }
}
