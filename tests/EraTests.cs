/*
 * Drives fresh launches of the game through Game's text commands and checks the era flow end to
 * end: buying an era on the years screen, the diamond charge, the bundle file written into the
 * data folder, cancelled and failed downloads, the update check at launch, and the notices that
 * follow some game counts. Each test starts from Game.ToMenu or Game.Launch. A second launch on
 * the same data folder checks what the first one saved. The helpers read lines of the `show`
 * output or query GameInfo through reflection, and WaitFor loops advance the game a quarter second
 * at a time until a condition holds or its time runs out.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace TimeRunner.Tests
{
    /// <summary>
    /// Eras: the years screen, buying an era by download, cancelled and failed downloads, the game
    /// update, and the notices after a number of games.
    /// </summary>
    public class EraTests
    {
        /// <summary>
        /// Matches the screen name followed by a space, so a name cannot match a longer one that
        /// starts with it; whatever follows on the line, such as the popup, is ignored.
        /// </summary>
        static bool Screen(Game game, string screen)
        {
            return game.Show("screen:").StartsWith("screen: " + screen + " ");
        }

        /// <summary>
        /// Looks only at the end of the screen line, where the popup is named; the tests use E_NONE
        /// there for no popup open.
        /// </summary>
        static bool Popup(Game game, string popup)
        {
            return game.Show("screen:").EndsWith("popup: " + popup);
        }

        static int Diamonds(Game game)
        {
            return (int)game.Info.getDiamond();
        }

        /// <summary>The era's Era_n: 1 when it is on the device.</summary>
        static int Owned(Game game, int era)
        {
            // The nested enum SectionManager+E_Era is looked up in this launch's own load context
            // and the integer is converted to it; the dynamic cast lets getAssetBundleStatus bind
            // at run time, because the enum type is not known to this assembly when it compiles.
            return (int)game.Info.getAssetBundleStatus((dynamic)Enum.ToObject(game.Type("SectionManager+E_Era"), era));
        }

        [Fact]
        public void BuyingAnEraDownloadsItChargesOnceAndItIsPlayed()
        {
            Game game = Game.ToMenu(Game.NewDataDir());
            game.Do("tap Years_Click");
            // Before the purchase the Roman era offers no play button.
            Assert.DoesNotContain("RomanOnPlayClick", game.Show("buttons:"));
            int diamonds = Diamonds(game);

            game.Do("tap RomanUnlock");
            // No confirmation is tapped first: the unlock tap alone starts the download, and the
            // completion popup must come within five seconds.
            Assert.True(game.WaitFor(() => Popup(game, "E_DOWNLOADCOMPLETE"), 5));
            Assert.Equal("Download Completed", game.Text("m_Text"));
            // The bundle lands in the data folder as RE.unity3d, and its size is checked to the
            // byte.
            Assert.Equal(10240, new FileInfo(Path.Combine(game.Data, "RE.unity3d")).Length);
            // Charged exactly once: with 100 diamonds before the tap, 80 remain after it.
            Assert.Equal(diamonds - 20, Diamonds(game));
            game.Do("tap OnOKClick");
            Assert.True(Screen(game, "E_ERASELECTION"));
            Assert.Contains("RomanOnPlayClick", game.Show("buttons:"));
            // Once bought, the unlock button is replaced by the play button.
            Assert.DoesNotContain("RomanUnlock", game.Show("buttons:"));

            game.Do("tap RomanOnPlayClick");
            game.Do("tap BackToMenu");
            Assert.True(game.WaitFor(() => Screen(game, "E_MAINMENU"), 10));
            // The menu's diamond text shows the same charged total as GameInfo.
            Assert.Equal((diamonds - 20).ToString(), game.Text("m_DiamondText"));
            game.Do("tap play_Button_Click");
            // A run line naming a piece with the RE_ prefix shows that the run uses the bought
            // era's content.
            Assert.True(game.WaitFor(() => game.Show("run:").Contains(" on RE_"), 10));

            // Owned and chosen after a restart too.
            Game again = Game.ToMenu(game.Data);
            again.Do("tap Years_Click");
            // Roman is now the chosen era, so its play button is gone and Futuristic's is offered
            // instead; the charge also survives the relaunch.
            Assert.Contains("FuturisticOnPlayClick", again.Show("buttons:"));
            Assert.DoesNotContain("RomanOnPlayClick", again.Show("buttons:"));
            Assert.Equal(diamonds - 20, Diamonds(again));
        }

        [Fact]
        public void TooFewDiamondsChargeNothingAndYesOpensTheDiamondStore()
        {
            Game game = Game.ToMenu(Game.NewDataDir());
            game.Do("tap Years_Click");
            // Swartal is bought first to bring the diamonds down, and the assert that follows
            // checks that fewer than 60 remain rather than relying on a starting amount.
            game.Do("tap SwartalUnlock");
            Assert.True(game.WaitFor(() => Popup(game, "E_DOWNLOADCOMPLETE"), 5));
            game.Do("tap OnOKClick");
            int diamonds = Diamonds(game);
            Assert.True(diamonds < 60);

            // With fewer than 60 diamonds, the Jurrasic unlock starts no download and opens the
            // shortfall popup over the years screen.
            game.Do("tap JurrasicUnlock");
            Assert.True(Screen(game, "E_ERASELECTION"));
            Assert.True(Popup(game, "E_NOTENOUGHDIAMONDFORERA"));
            // No closes the popup; a second tap reopens it so that Yes can be checked, and Yes
            // moves to the diamond store.
            game.Do("tap OnConfirmationNoClick");
            game.Do("tap JurrasicUnlock");
            game.Do("tap OnConfirmationYesClick");
            Assert.True(Screen(game, "E_DIAMONDS"));
            // Nothing was charged, the era with enum value 0 still reports 0, and no JE bundle was
            // written.
            Assert.Equal(diamonds, Diamonds(game));
            Assert.Equal(0, Owned(game, 0));
            Assert.False(File.Exists(Path.Combine(game.Data, "JE.unity3d")));
        }

        [Fact]
        public void ACancelledDownloadChargesNothingAndLeavesTheEraLocked()
        {
            // A download rate of 4 slows the 0.01MB transfer, so it is still running half a second
            // in yet would finish within the four seconds waited below.
            Game game = Game.ToMenu(Game.NewDataDir(), "--download-rate", "4");
            game.Do("tap Years_Click");
            int diamonds = Diamonds(game);
            game.Do("tap RomanUnlock");
            game.Do("wait 0.5");
            Assert.True(Screen(game, "E_DOWNLOADERA"));
            // The total reads 0.01MB because 10240 bytes is about 0.0098 MB; the amount before it
            // grows while the transfer runs.
            Assert.Matches(@"^DOWNLOADING\.\. [0-9.]+MB / 0\.01MB$", game.Text("downloadProgressText"));
            // The tip shown must be one of the Tip elements of Resources/Tips.xml next to the test
            // binaries.
            string[] tips = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "Tips.xml")).Descendants("Tip").Select(t => t.Value).ToArray();
            Assert.Contains(game.Text("m_tipsManager"), tips);

            // Cancelling asks first, and No keeps the download screen open.
            game.Do("tap AbortDownload");
            Assert.Equal("Do You Really Want To Cancel Download?", game.Text("m_PopUpText"));
            game.Do("tap OnConfirmationNoClick");
            Assert.True(Screen(game, "E_DOWNLOADERA"));
            game.Do("tap AbortDownload");
            game.Do("tap OnConfirmationYesClick");
            Assert.True(Screen(game, "E_ERASELECTION"));

            // Longer than the whole download would take.
            game.Do("wait 4");
            // After the wait there is no completion popup, no charge, the unlock button is still
            // there and no file was written, so the cancel stopped the transfer and did not just
            // hide it.
            Assert.True(Popup(game, "E_NONE"));
            Assert.Equal(diamonds, Diamonds(game));
            Assert.Contains("RomanUnlock", game.Show("buttons:"));
            Assert.False(File.Exists(Path.Combine(game.Data, "RE.unity3d")));
        }

        [Fact]
        public void ALostNetworkOrAMissingFileFailsTheDownloadWithNothingCharged()
        {
            Game game = Game.ToMenu(Game.NewDataDir(), "--download-rate", "4");
            game.Do("tap Years_Click");
            int diamonds = Diamonds(game);
            game.Do("tap RomanUnlock");
            game.Do("wait 0.5");
            // Cutting the network mid-transfer must bring the no-internet popup within two
            // seconds.
            game.Do("net off");
            Assert.True(game.WaitFor(() => Popup(game, "E_NO_INTERNET"), 2));
            game.Do("tap OnOKClick");
            Assert.True(Screen(game, "E_ERASELECTION"));
            // With the network back and time for a whole download passed, the failed transfer
            // neither charges nor unlocks anything.
            game.Do("net on");
            game.Do("wait 4");
            Assert.Equal(diamonds, Diamonds(game));
            Assert.Contains("RomanUnlock", game.Show("buttons:"));

            string empty = Game.NewDataDir();
            // This launch takes its bundles from a new, empty folder through --bundles, so the
            // era's file cannot be found; that failure shows the same no-internet popup as a lost
            // network.
            Game missing = Game.ToMenu(game.Data, "--bundles", empty);
            missing.Do("tap Years_Click");
            diamonds = Diamonds(missing);
            missing.Do("tap RomanUnlock");
            Assert.True(missing.WaitFor(() => Popup(missing, "E_NO_INTERNET"), 2));
            missing.Do("tap OnOKClick");
            Assert.True(Screen(missing, "E_ERASELECTION"));
            Assert.Equal(diamonds, Diamonds(missing));
            // The era with enum value 1 still reports 0.
            Assert.Equal(0, Owned(missing, 1));
        }

        [Fact]
        public void ANewerStoreVersionAsksForTheUpdateAndOkGoesOn()
        {
            string data = Game.NewDataDir();
            // The first launch reaches the menu, so the second one runs on a folder that has
            // already been through start-up.
            Game.ToMenu(data);
            // A service version of 0.0.2 is newer than the game's own version, and that brings up
            // the update popup.
            Game game = Game.Launch(data, "--service-version", "0.0.2");
            Assert.True(game.WaitFor(() => Popup(game, "E_GAME_UPDATE"), 10));
            Assert.StartsWith("Update available.", game.Text("m_Text"));
            game.Do("tap OnOKClick");
            Assert.True(game.WaitFor(() => Screen(game, "E_MAINMENU"), 15));
            // OK goes on to the menu without installing anything, so the recorded update version
            // stays 0.0.1.
            Assert.Equal("0.0.1", (string)game.Info.getLastUpdateVersion());
        }

        [Fact]
        public void AnInstalledUpdateFetchesEveryOwnedEraAgainAndRecordsTheVersion()
        {
            string data = Game.NewDataDir();
            Game first = Game.ToMenu(data);
            first.Do("tap Years_Click");
            first.Do("tap SwartalUnlock");
            Assert.True(first.WaitFor(() => Popup(first, "E_DOWNLOADCOMPLETE"), 5));
            // The files of both owned eras, Futuristic and the newly bought Swartal, are deleted
            // so that the update has to fetch them again.
            File.Delete(Path.Combine(data, "FE.unity3d"));
            File.Delete(Path.Combine(data, "SE.unity3d"));

            // Game and service both at 0.0.2, newer than the recorded version, so the launch goes
            // into the update download.
            Game game = Game.Launch(data, "--game-version", "0.0.2", "--service-version", "0.0.2", "--download-rate", "8");
            Assert.True(game.WaitFor(() => Screen(game, "E_DOWNLOAD_UPDATE"), 10));
            // 0.02MB is the two 10240-byte bundles FE and SE; the unowned Roman bundle is not
            // fetched, as the checks below confirm.
            Assert.Matches(@"^[0-9.]+MB / 0\.02MB$", game.Text("updateTextMesh"));
            Assert.True(game.WaitFor(() => Screen(game, "E_MAINMENU"), 20));
            Assert.Equal(10240, new FileInfo(Path.Combine(data, "FE.unity3d")).Length);
            Assert.Equal(10240, new FileInfo(Path.Combine(data, "SE.unity3d")).Length);
            Assert.False(File.Exists(Path.Combine(data, "RE.unity3d")));
            Assert.Equal("0.0.2", (string)game.Info.getLastUpdateVersion());

            // A further launch at the same version leaves FE's write time unchanged, so the update
            // download runs only once for each recorded version.
            DateTime fetched = File.GetLastWriteTimeUtc(Path.Combine(data, "FE.unity3d"));
            Game next = Game.Launch(data, "--game-version", "0.0.2", "--service-version", "0.0.2");
            Assert.True(next.WaitFor(() => Screen(next, "E_MAINMENU"), 15));
            Assert.Equal(fetched, File.GetLastWriteTimeUtc(Path.Combine(data, "FE.unity3d")));
        }

        /// <summary>From the main menu: one run, its death declined, to the game over screen.</summary>
        static void PlayOneGame(Game game)
        {
            game.Do("tap play_Button_Click");
            // Each poll declines the tutorial offer and continues past the objective panel when
            // either appears, and stops once the skip button is listed.
            Assert.True(game.WaitFor(() =>
            {
                string screen = game.Do("show");
                if (screen.Contains("popup: E_IGNORE_TUTORIAL"))
                    game.Do("tap OnConfirmationNoClick");
                if (screen.Contains(" OnObjectiveContinue"))
                    game.Do("tap OnObjectiveContinue");
                return screen.Contains(" skipClick");
            }, 60));
            game.Do("tap skipClick");
            Assert.True(Screen(game, "E_GAMEOVER"));
        }

        [Fact]
        public void AfterThreeFourSixAndTenGamesANoticeOpensItsScreen()
        {
            Game game = Game.ToMenu(Game.NewDataDir());
            // Indexed by the number of games played, with slot 0 unused: after games 3, 4, 6 and
            // 10 the named notice pops up, and null means no notice is expected.
            string[] notices = { null, null, null, "E_ERANOTIFICATION", "E_POWERUPNOTIFICATION", null, "E_CHARACTERNOTIFICATION", null, null, null, "E_MULTIPLAYERNOTIFICATION" };
            // The screen that each notice's OK opens, in the same slots; the tenth notice's OK
            // stays on the main menu.
            string[] opens = { null, null, null, "E_ERASELECTION", "E_POWERUP", null, "E_SHOP", null, null, null, "E_MAINMENU" };
            for (int games = 1; games <= 10; games++)
            {
                PlayOneGame(game);
                // ?? turns an empty slot into E_NONE, so a game without a notice asserts that no
                // popup is open.
                Assert.True(Popup(game, notices[games] ?? "E_NONE"), games + " games: " + game.Show("screen:"));
                if (notices[games] == null)
                {
                    // The game over panels slide in first.
                    Assert.True(game.WaitFor(() => game.Show("buttons:").Contains("OnMainMenuClick"), 5));
                    game.Do("tap OnMainMenuClick");
                }
                else
                {
                    Assert.True(game.WaitFor(() => game.Show("buttons:").Contains("OnOKClick"), 5));
                    game.Do("tap OnOKClick");
                    Assert.True(game.WaitFor(() => Screen(game, opens[games]), 10), games + " games: " + game.Show("screen:"));
                    // The years screen is left by BackToMenu and the other screens by
                    // OnMainMenuClick.
                    if (opens[games] != "E_MAINMENU")
                        game.Do(opens[games] == "E_ERASELECTION" ? "tap BackToMenu" : "tap OnMainMenuClick");
                }
                Assert.True(game.WaitFor(() => Screen(game, "E_MAINMENU"), 10), games + " games: " + game.Show("screen:"));
            }
            // The multiplayer notice goes on at the menu: not signed in from there, the prompt, whose Yes opens the lobby.
            Assert.True(Popup(game, "E_MULTONMENUNOTIFICATION"), game.Show("screen:"));
            game.Do("tap OnConfirmationYesClick");
            // The lobby screen's name is spelled E_MUTLIPLAYER in the game.
            Assert.True(game.WaitFor(() => Screen(game, "E_MUTLIPLAYER"), 5), game.Show("screen:"));
        }

        [Fact]
        public void ANewEraNoticeOpensTheYearsScreen()
        {
            string data = Game.NewDataDir();
            Game first = Game.ToMenu(data);
            // A visit to the years saves what the first launch brought (the award taken).
            first.Do("tap Years_Click");
            first.Do("tap BackToMenu");
            Assert.True(first.WaitFor(() => Screen(first, "E_MAINMENU"), 10));

            // --new-era makes this second launch announce the Svartalfneim era at the menu.
            Game game = Game.Launch(data, "--new-era");
            Assert.True(game.WaitFor(() => Screen(game, "E_MAINMENU"), 20));
            Assert.True(Popup(game, "E_NEWERANOTIFICATION"));
            game.Do("wait 1");
            Assert.Contains("Svartalfneim", game.Text("m_notificationText"));
            game.Do("tap OnOKClick");
            Assert.True(game.WaitFor(() => Screen(game, "E_ERASELECTION"), 10));
            // The announced era is still to be bought: its unlock button is listed.
            Assert.Contains("SwartalUnlock", game.Show("buttons:"));
            // No line of this launch's log may report an exception.
            Assert.DoesNotContain(game.Log, line => line.Contains("Exception"));
        }
    }
}
