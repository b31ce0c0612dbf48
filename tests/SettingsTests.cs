/*
 * Drives the game through the shared Game and Pilot helpers to check settings and menu side paths.
 * Most tests start from a clean save made by Game.NewDataDir, act with Do commands such as taps,
 * keys, waits, calls and network switches, and read results back through Show, Text, Get, Call and
 * Log. A saved setting is checked by starting a second Game on the same data directory after the
 * first has acted. Icon, Effects and EffectHeard read sprite names and audio sources out of live
 * game objects, so tests can check state that the screen text does not show.
 */
using System.Reflection;
using Xunit;

namespace TimeRunner.Tests
{
    /// <summary>
    /// Settings (music, effects, tutorial, language), credits, the page buttons, the back key, the
    /// Samsung gift, phone calls, analytics and the cheat buttons.
    /// </summary>
    public class SettingsTests
    {
        /// <summary>
        /// Maps a button name to one of three sprites on the SlidingButton singleton: "Sound" and
        /// "Music" pick their own fields, and any other name, such as "Tutorial", falls through to
        /// the tutorial icon. The tk2dSprite sprite name it returns is what the settings tests
        /// compare, e.g. "SoundIcon_02" before OnSoundClick and "SoundIcon_01" after it.
        /// </summary>
        static string Icon(Game game, string button)
        {
            dynamic sliding = game.Get("SlidingButton", "instance");
            dynamic icon = button == "Sound" ? sliding.Sound : button == "Music" ? sliding.Music : sliding.Tutorial;
            return (string)icon.GetComponent("tk2dSprite").spriteName;
        }

        /// <summary>
        /// Reads the SoundManager singleton's non-public instance field sfxSource by reflection,
        /// since the tests need the effect audio sources directly. Callers loop over the result and
        /// index it from zero.
        /// </summary>
        static dynamic Effects(Game game)
        {
            dynamic sound = game.Get("SoundManager", "instance");
            return game.Type("SoundManager").GetField("sfxSource", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(sound);
        }

        /// <summary>
        /// Returns true as soon as any effect source holds a clip of the given name, whether or not
        /// that clip is still playing. Sources with no clip are skipped so the name read never
        /// meets null, and an empty set gives false.
        /// </summary>
        static bool EffectHeard(Game game, string clip)
        {
            foreach (dynamic source in Effects(game))
            {
                if (source.clip != null && (string)source.clip.name == clip)
                    return true;
            }
            return false;
        }

        [Fact]
        public void MusicOffSurvivesARestartAndNoMusicPlays()
        {
            string data = Game.NewDataDir();
            Game game = Game.ToMenu(data);
            // The sound button stops the menu track and switches its icon from _02 to _01. The
            // second Game on the same data shows the choice was saved, because its menu starts
            // with the track already stopped.
            Assert.Equal("music: TR Main Menu playing", game.Show("music:"));
            game.Do("tap OnSettingclick");
            Assert.Equal("SoundIcon_02", Icon(game, "Sound"));
            game.Do("tap OnSoundClick");
            Assert.Equal("music: TR Main Menu stopped", game.Show("music:"));
            Assert.Equal("SoundIcon_01", Icon(game, "Sound"));

            Game again = Game.ToMenu(data);
            Assert.Equal("music: TR Main Menu stopped", again.Show("music:"));
            again.Do("tap OnSettingclick");
            Assert.Equal("SoundIcon_01", Icon(again, "Sound"));
            again.Do("tap OnMenuClick");
            again.Do("tap play_Button_Click");
            // With music off, the run's LabExit track is loaded but stopped, so the saved setting
            // reaches play as well as the menu.
            Assert.Equal("music: LabExit stopped", again.Show("music:"));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void EffectsOffAreSavedAndARunPlaysNoEffect(bool on)
        {
            // With on true, effects keep their default. With on false, the music button is tapped,
            // its icon reads _01, and the run started on the same data must then hold no
            // coin_collection clip in any effect source.
            string data = Game.NewDataDir();
            Game game = Game.ToMenu(data);
            game.Do("tap OnSettingclick");
            if (!on)
                game.Do("tap OnMusicClick");
            Assert.Equal(on ? "Musicicon_02" : "Musicicon_01", Icon(game, "Music"));

            Game run = Pilot.StartRun(data);
            // The run goes on until more than three coins are collected, so with effects on a
            // coin_collection clip has had the chance to reach a source.
            Assert.True(Pilot.RunUntil(run, (piece, along) => (int)((dynamic)run.Call("GameInfo", "Instance")).getCoins() > 3));
            Assert.Equal(on, EffectHeard(run, "coin_collection"));
        }

        [Fact]
        public void AnEffectPausedWithTheGameResumesWithItsOwnClip()
        {
            Game game = Pilot.StartRun();
            // Waits until the first effect source is playing and is under 0.3 s into its clip, so
            // the pause lands mid-clip and the clip name captured next is the one that must come
            // back.
            Assert.True(Pilot.RunUntil(game, (piece, along) => (bool)Effects(game)[0].isPlaying && (float)Effects(game)[0].time < 0.3f));
            string clip = Effects(game)[0].clip.name;
            game.Do("tap PauseGame");
            game.Do("tap ResumeGame");                                  // the countdown beeps
            // Once E_Countdown has left the run status, within 6 s, source 0 must again hold the
            // clip it had before the pause, not a countdown beep.
            Assert.True(game.WaitFor(() => !game.Show("run:").Contains("E_Countdown"), 6));
            Assert.Equal(clip, (string)Effects(game)[0].clip.name);
        }

        [Fact]
        public void TheTutorialSettingIsSavedAndTheNextPlayFollowsIt()
        {
            string data = Game.NewDataDir();
            Game first = Game.ToMenu(data);
            first.Do("tap play_Button_Click");
            first.Do("tap OnConfirmationNoClick");          // tutorial declined: Tutorial 0

            // A fresh launch reads the declined tutorial as off. Tapping the icon turns it on, and
            // the third launch must see that setting saved without any further step.
            Game second = Game.ToMenu(data);
            second.Do("tap OnSettingclick");
            Assert.Equal("Tutorial off", Icon(second, "Tutorial"));
            second.Do("tap OnTutorialClick");
            Assert.Equal("Tutorial on", Icon(second, "Tutorial"));

            Game third = Game.ToMenu(data);
            third.Do("tap OnSettingclick");
            Assert.Equal("Tutorial on", Icon(third, "Tutorial"));
            third.Do("tap OnMenuClick");
            third.Do("tap play_Button_Click");
            Assert.Contains("popup: E_NONE", third.Show("screen:"));   // asked once only
            // With the tutorial on, the run must reach pieces whose names contain FE_Tut_.
            Assert.True(Pilot.RunUntil(third, (piece, along) => piece.Contains("FE_Tut_")));
            Assert.Null(third.Text("m_distText"));                     // no chase meter in the tutorial
        }

        [Fact]
        public void EachLanguageButtonSetsItsNumberAndFontsAndIsSavedAtOnce()
        {
            string data = Game.NewDataDir();
            Game game = Game.ToMenu(data);
            game.Do("tap OnSettingclick");
            dynamic language = game.Get("Language", "m_instance");
            string[] buttons = { "English", "French", "German", "Russian", "Chinese" };   // Language 0..4
            // Walks the buttons from Chinese down to English, so each tap changes the value from
            // the one before. After each tap the stored language equals the button's index, and
            // every text mesh under the Language singleton uses the font named after that button.
            for (int i = buttons.Length - 1; i >= 0; i--)
            {
                game.Do("tap " + buttons[i]);
                Assert.Equal(i, (int)((dynamic)game.Call("GameInfo", "Instance")).getLanguage());
                foreach (dynamic mesh in language.m_textMesh)
                    Assert.Equal("Font_" + buttons[i], (string)mesh.font.name);
            }
            // Ends on German, index 2, so the relaunch checks a value set after the loop's last
            // tap (English) and not one left over from it.
            game.Do("tap German");

            // A relaunch on the same data has language 2 and the German font before settings are
            // opened, which shows the choice was written when it was tapped.
            Game again = Game.ToMenu(data);
            Assert.Equal(2, (int)((dynamic)again.Call("GameInfo", "Instance")).getLanguage());
            Assert.Equal("Font_German", (string)again.Get("Language", "m_instance").m_textMesh[0].font.name);
        }

        [Fact]
        public void CreditsScrollWithTheVersionAndTheMenuButtonReturns()
        {
            Game game = Game.ToMenu(Game.NewDataDir());
            game.Do("tap OnSettingclick");
            // Opens the credits twice, so the scroll must start again on the second visit. Each
            // time the version text is checked, and after five seconds the scroll offset must lie
            // between 100 and 300.
            for (int visit = 0; visit < 2; visit++)
            {
                game.Do("tap OnCreditClick");
                Assert.StartsWith("screen: E_CREDITS", game.Show("screen:"));
                Assert.Equal("Version Number : 0.0.1", game.Text("m_VersionName"));
                game.Do("wait 5");
                Assert.InRange(ScrollY(game), 100f, 300f);
                game.Do("tap OnMenuClick");
                Assert.StartsWith("screen: E_MAINMENU", game.Show("screen:"));
                game.Do("tap OnSettingclick");
            }
        }

        /// <summary>
        /// Reads the local y of m_ScollingScreens on the Credits component of the GUIStateManager's
        /// m_Credits object. The credits test uses it as the scroll offset.
        /// </summary>
        static float ScrollY(Game game)
        {
            dynamic credits = ((dynamic)game.Get("GUIStateManager", "instance")).m_Credits.GetComponent("Credits");
            return (float)credits.m_ScollingScreens.transform.localPosition.y;
        }

        [Fact]
        public void ThePageButtonsOpenTheirAddressesOnlineAndGooglePlusSignsInFirst()
        {
            Game game = Game.ToMenu(Game.NewDataDir());
            // Each page button's command output must log an OpenURL to its page. The player starts
            // signed in, so the Google+ tap pays nothing.
            Assert.Contains("OpenURL: https://www.facebook.com/", game.Do("tap onFacebookClick"));
            Assert.Contains("OpenURL: https://plus.google.com/", game.Do("tap OnGoogleClick"));
            Assert.Equal("500", game.Text("m_CoinText"));              // signed in already: no reward

            game.Do("tap OnSettingclick");
            game.Do("tap GoogleLogin");                                 // signs out
            game.Do("tap OnMenuClick");
            // After sign-out, the same tap opens the page and pays a share reward: coins go from
            // 500 to 5500 and the share-success pop-up opens.
            Assert.Contains("OpenURL: https://plus.google.com/", game.Do("tap OnGoogleClick"));
            Assert.Contains("popup: E_SHARE_SUCCESS", game.Show("screen:"));
            Assert.Equal("5500", game.Text("m_CoinText"));

            game.Do("tap OnOKClick");
            // With the network off, neither button opens a page. Each shows the no-internet
            // pop-up, which is closed with OK before the next tap.
            game.Do("net off");
            Assert.DoesNotContain("OpenURL", game.Do("tap onFacebookClick"));
            Assert.Contains("popup: E_NO_INTERNET", game.Show("screen:"));
            game.Do("tap OnOKClick");
            Assert.DoesNotContain("OpenURL", game.Do("tap OnGoogleClick"));
            Assert.Contains("popup: E_NO_INTERNET", game.Show("screen:"));
        }

        [Fact]
        public void TheBackKeyAsksAndYesEndsTheProgram()
        {
            Game game = Game.Launch(Game.NewDataDir());
            Assert.True(game.WaitFor(() => game.Show("screen:").StartsWith("screen: E_MAINMENU"), 15));
            game.Do("key back");                                        // a pop-up is open: ignored
            Assert.Contains("popup: E_AWARDED", game.Show("screen:"));
            // A full launch, unlike ToMenu, meets its opening pop-ups first. The test taps OK
            // twice to clear them before the back key is tried on a bare menu.
            game.Do("tap OnOKClick");
            game.Do("tap OnOKClick");

            game.Do("key back");
            Assert.Contains("popup: E_EXIT", game.Show("screen:"));
            Assert.Equal("Do You Really Want To Exit?", game.Text("m_PopUpText"));
            game.Do("tap OnConfirmationNoClick");
            Assert.Equal("screen: E_MAINMENU  popup: E_NONE", game.Show("screen:"));
            // No closes the exit prompt and leaves QuitRequested false on UnityEngine.Engine. Only
            // Yes, tapped after a second back key, sets it.
            Assert.False((bool)game.Get("UnityEngine.Engine", "QuitRequested"));

            game.Do("key back");
            game.Do("tap OnConfirmationYesClick");
            Assert.True((bool)game.Get("UnityEngine.Engine", "QuitRequested"));
        }

        [Fact]
        public void TheBackKeyMidRunAsksNothingAndTheRunGoesOn()
        {
            Game game = Pilot.StartRun();
            game.Do("wait 0.25");
            // The distance is sampled before the back key and again half a second after it. The
            // run must still be on the HUD with no pop-up, the player alive, and the distance
            // grown.
            dynamic data = game.Get("DataManager", "instance");
            int metres = (int)data.getDistance();
            game.Do("key back");
            game.Do("wait 0.5");
            Assert.Equal("screen: E_INGAME_HUD  popup: E_NONE", game.Show("screen:"));
            Assert.False(Pilot.Dead(game));
            Assert.True((int)data.getDistance() > metres);
        }

        [Fact]
        public void TheGalaxyGiftIsGivenOnceOnAListedDevice()
        {
            string data = Game.NewDataDir();
            // The store and device arguments select the gift path. After the first award pop-up
            // the offer shows, and collecting it lifts coins from 500 to 30500 and diamonds from
            // 110 to 310 before the menu tutorial pop-up opens.
            Game game = Game.Launch(data, "--store", "samsung", "--device", "SM-G920F");
            Assert.True(game.WaitFor(() => game.Show("screen:").StartsWith("screen: E_MAINMENU"), 15));
            game.Do("tap OnOKClick");                                   // the award comes first
            Assert.Contains("popup: E_APPCREDIT_OFFER", game.Show("screen:"));
            game.Do("tap AppCreditCollected");
            Assert.Contains("popup: E_MAINMENUTUT", game.Show("screen:"));
            Assert.Equal("30500", game.Text("m_CoinText"));
            Assert.Equal("310", game.Text("m_DiamondText"));

            // A second launch on the same data with the same arguments must not offer the gift
            // again and keeps both totals, so the gift is recorded in the save.
            Game again = Game.Launch(data, "--store", "samsung", "--device", "SM-G920F");
            Assert.True(again.WaitFor(() => again.Show("screen:").StartsWith("screen: E_MAINMENU"), 15));
            Assert.DoesNotContain("E_APPCREDIT_OFFER", again.Show("screen:"));
            Assert.Equal("30500", again.Text("m_CoinText"));
            Assert.Equal("310", again.Text("m_DiamondText"));
        }

        [Theory]
        [InlineData("samsung", "Pixel 7")]
        [InlineData("google", "SM-G920F")]
        public void NoGiftOnAnotherDeviceOrStore(string store, string device)
        {
            // Each case changes only one of store or device. After the award pop-up, the menu
            // tutorial comes straight next and coins stay at 500.
            Game game = Game.Launch(Game.NewDataDir(), "--store", store, "--device", device);
            Assert.True(game.WaitFor(() => game.Show("screen:").StartsWith("screen: E_MAINMENU"), 15));
            game.Do("tap OnOKClick");
            Assert.Contains("popup: E_MAINMENUTUT", game.Show("screen:"));
            Assert.Equal("500", game.Text("m_CoinText"));
        }

        [Fact]
        public void ACallPausesTheMusicAndIdleResumesIt()
        {
            Game game = Game.ToMenu(Game.NewDataDir());
            // Ringing stops the current track and idle resumes it. The same is checked on the
            // run's FE_BG_Sound track after the tutorial is declined, waiting up to 10 s for that
            // track to start.
            game.Do("call ringing");
            Assert.Equal("music: TR Main Menu stopped", game.Show("music:"));
            game.Do("call idle");
            Assert.Equal("music: TR Main Menu playing", game.Show("music:"));

            game.Do("tap play_Button_Click");
            game.Do("tap OnConfirmationNoClick");
            Assert.True(game.WaitFor(() => game.Show("music:") == "music: FE_BG_Sound playing", 10));
            game.Do("call ringing");
            Assert.Equal("music: FE_BG_Sound stopped", game.Show("music:"));
            game.Do("call idle");
            Assert.Equal("music: FE_BG_Sound playing", game.Show("music:"));
        }

        [Fact]
        public void ACallKeepsTheMusicAndEffectsTurnedOff()
        {
            Game game = Game.ToMenu(Game.NewDataDir());
            game.Do("tap OnSettingclick");
            // With both buttons tapped off, a ringing-then-idle call must not restart the track or
            // reset either icon, as checked after settings are reopened.
            game.Do("tap OnSoundClick");
            game.Do("tap OnMusicClick");
            game.Do("call ringing");
            game.Do("call idle");
            Assert.Equal("music: TR Main Menu stopped", game.Show("music:"));
            game.Do("tap OnMenuClick");
            game.Do("tap OnSettingclick");
            Assert.Equal("SoundIcon_01", Icon(game, "Sound"));
            Assert.Equal("Musicicon_01", Icon(game, "Music"));
        }

        [Fact]
        public void AnalyticsStartAtBootAndEveryEventIsLogged()
        {
            Game game = Game.ToMenu(Game.NewDataDir());
            // The session-start line is logged from boot. Tapping settings and then sound logs one
            // Game_Enter event for each, and the sound tap is recorded as Music=Off.
            Assert.Contains("Flurry: session started (key YOUR_FLURRY_API_KEY_SAMSUNG)", game.Log);
            game.Do("tap OnSettingclick");
            game.Do("tap OnSoundClick");
            Assert.Contains("Flurry: Game_Enter {Click On Settings Button=On Enter}", game.Log);
            Assert.Contains("Flurry: Game_Enter {Music=Off}", game.Log);
        }

        [Theory]
        [InlineData("0", "Skipped")]
        [InlineData("40", "Fully watched")]
        public void TheCutsceneIsLoggedWatchedOnlyWhenItRanItsLength(string seconds, string logged)
        {
            // With --movie 0 the log must read Skipped, and with 40 it must read Fully watched,
            // one second after the tutorial is declined.
            Game game = Game.ToMenu(Game.NewDataDir(), "--movie", seconds);
            game.Do("tap play_Button_Click");
            game.Do("tap OnConfirmationNoClick");
            game.Do("wait 1");
            Assert.Contains("Flurry: Game_Enter {Cutscene=" + logged + "}", game.Log);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TheCheatButtonsAddOnlyWithTheCheatSetting(bool cheats)
        {
            // Without --cheats the two cheat taps change nothing. With it they add 5000 each:
            // coins go from 500 to 5500 and diamonds from 110 to 5110.
            Game game = cheats ? Game.ToMenu(Game.NewDataDir(), "--cheats") : Game.ToMenu(Game.NewDataDir());
            game.Do("tap AddCoinTrick");
            game.Do("tap AddDiamondTrick");
            Assert.Equal(cheats ? "5500" : "500", game.Text("m_CoinText"));
            Assert.Equal(cheats ? "5110" : "110", game.Text("m_DiamondText"));
        }
    }
}
