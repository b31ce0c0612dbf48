/*
 * Tests for pickups, collectables, the era portal and the tutorial, each starting its own game
 * through Pilot or Game and asserting on live game objects reached through dynamic calls. Powers
 * are given by calling the power-up controller directly instead of steering into a pickup. Enum
 * values are parsed by name from the game's own types, so the tests need no compile-time reference
 * to them. The portal and tutorial tests use their own data folder, and the tutorial test
 * relaunches on it to check what was saved.
 */
using System.IO;
using Xunit;

namespace TimeRunner.Tests
{
    public class PickupTests
    {
        /// <summary>The power a pickup gives, as PowerUpsObject hands it on when touched.</summary>
        static void PickUp(Game game, string power)
        {
            dynamic powers = game.Get("PowerUpController", "instance");
            // The enum is looked up through game.Type and cast to dynamic so that activatePowerUp
            // binds at run time to the game's own PowerType.
            powers.activatePowerUp((dynamic)System.Enum.Parse(game.Type("PowerType"), power));
        }

        [Fact]
        public void AMagnetPullsInCoinsFromASideLane()
        {
            Game game = Pilot.StartRun();
            // The magnet is given after passing 14 units along a straight piece, ahead of the
            // side-lane coins it is checked against.
            Assert.True(Pilot.RunUntil(game, (piece, along) => piece.Contains("FE_Straight") && along > 14));
            PickUp(game, "E_Magnet");
            // Coins are read after the pickup, so the later check counts only what the magnet
            // brought in.
            int coins = (int)game.Info.getCoins();
            Assert.True(Pilot.RunUntil(game, (piece, along) => piece.Contains("CoinsSide") && along > 18));
            // Steer only moves toward crystals and collectables, so the player is still in the
            // middle lane here, and the five or more coins must have come from another lane.
            Assert.Equal("Center", Pilot.Player(game).getSlot().ToString());
            Assert.True((int)game.Info.getCoins() >= coins + 5);
        }

        [Fact]
        public void APowerPickedUpJustAfterAnotherRanOutStartsAtOnce()
        {
            Game game = Pilot.StartRun();
            dynamic powers = game.Get("PowerUpController", "instance");
            PickUp(game, "E_DoubleCoin");
            // The condition ignores piece and position and polls until no power is active, meaning
            // the double-coin power has run out.
            Assert.True(Pilot.RunUntil(game, (piece, along) => powers.getActivePowerUp().ToString() == "E_None"));
            game.Do("wait 0.5");                                             // within the 2 s grace after it ran out
            PickUp(game, "E_Magnet");
            game.Do("wait 0.1");
            // The test expects the progress bar icon at index 3 to be shown once the new power has
            // started.
            Assert.True((bool)powers.m_PowerUpProgressBarIcon[3].activeSelf);
        }

        [Fact]
        public void ACrystalShieldAbsorbsOneHitAndEnds()
        {
            Game game = Pilot.StartRun();
            // Once RunUntil returns, Pilot no longer swipes, so during the following wait the
            // runner meets the jump's obstacle with only the shield to protect it.
            Assert.True(Pilot.RunUntil(game, (piece, along) => piece.Contains("FE_Jump") && along > 1));
            PickUp(game, "E_CrystalShield");
            game.Do("wait 1");
            Assert.False(Pilot.Dead(game));
            Assert.Equal("E_None", game.Get("PowerUpController", "instance").getActivePowerUp().ToString());
            // A zero count shows that the absorbed hit was not recorded as a collision.
            Assert.Equal(0, (int)game.Get("DataManager", "instance").getCollisionCount());
        }

        [Fact]
        public void ACollectableRaisesItsCount()
        {
            Game game = Pilot.StartRun();
            // The + in the type name is the reflection form of the E_Era enum nested in
            // SectionManager, and the per-item counts are summed into one total.
            dynamic counts = game.Info.getCollectablesCountForEra((dynamic)System.Enum.Parse(game.Type("SectionManager+E_Era"), "E_FUTURISTIC_ERA"));
            int before = 0;
            foreach (int count in counts)
                before += count;
            // Counts are summed again at every 0.1 s step for up to 200 s. The "show" dump is
            // evaluated after RunUntil returns and serves as the failure message.
            Assert.True(Pilot.RunUntil(game, (piece, along) =>
            {
                int now = 0;
                foreach (int count in game.Info.getCollectablesCountForEra((dynamic)System.Enum.Parse(game.Type("SectionManager+E_Era"), "E_FUTURISTIC_ERA")))
                    now += count;
                return now > before;
            }, 200), game.Do("show"));
        }

        [Fact]
        public void ACrystalTakesTheRunThroughThePortalToTheNextOwnedEra()
        {
            // A fresh data folder gets the RE bundle copied in before launch, so the Roman era's
            // content is there on disk.
            string data = Game.NewDataDir();
            File.Copy(Path.Combine(System.AppContext.BaseDirectory, "Bundles", "RE.unity3d"), Path.Combine(data, "RE.unity3d"));
            Game game = Game.Launch(data, "--debug");
            game.WaitFor(() => game.Show("screen:").StartsWith("screen: E_MAINMENU"), 15);
            // This runs at the main menu, before play, so the portal run starts with the Roman
            // bundle status already set.
            game.Info.setAssetBundleStatus((dynamic)System.Enum.Parse(game.Type("SectionManager+E_Era"), "E_ROMAN_ERA"), 1);
            game.Do("tap OnOKClick");
            game.Do("tap OnOKClick");
            game.Do("tap play_Button_Click");
            // No declines the tutorial, as StartRun does. The objective panel is then left for
            // RunUntil to close.
            game.Do("tap OnConfirmationNoClick");
            Assert.True(Pilot.RunUntil(game, (piece, along) => piece.StartsWith("Portal_Sky"), 200), game.Do("show"));
            // The generator's slot distance is 4 in the futuristic era and is checked to be 2 once
            // the Roman pieces begin.
            Assert.Equal(4f, (float)game.Get("InfiniteObjectGenerator", "instance").slotDistance);
            Assert.True(Pilot.RunUntil(game, (piece, along) => piece.StartsWith("RE_"), 100));
            Assert.Equal("E_ROMAN_ERA", game.Info.getEra().ToString());
            Assert.Equal(2f, (float)game.Get("InfiniteObjectGenerator", "instance").slotDistance);
            Assert.Contains("music: RE_BG_Sound playing", game.Do("show"));
            foreach (string gate in new[] { "Entry_Start", "Entry_End", "Exit_Start", "Exit_End" })   // each gate passes the runner once
                Assert.Single(game.Log, line => line.StartsWith("Portal Collider : ") && line.Contains("Scientist") && line.Contains(gate + "_Portal"));
        }

        [Fact]
        public void TheTutorialRunEndsTheTutorialForGood()
        {
            Game game = Game.ToMenu();
            game.Do("tap play_Button_Click");
            Assert.Contains("popup: E_IGNORE_TUTORIAL", game.Show("screen:"));
            // Yes starts the tutorial, where StartRun answers No.
            game.Do("tap OnConfirmationYesClick");
            // Every "texts:" snapshot is appended, so hints that appear only briefly are still
            // caught.
            string hints = "";
            Assert.True(Pilot.RunUntil(game, (piece, along) =>
            {
                hints += game.Show("texts:");
                return (int)game.Info.getTutorial() == 0;
            }));
            foreach (string hint in new[] { "SwipeLeftText", "SwipeRightText", "JumpText", "SlideText", "TiltRightText", "TiltLeftText", "PowerUpText", "DiamondText" })
                Assert.Contains(hint, hints);
            Assert.True((bool)game.Get("GUIStateManager", "instance").m_chaseMeter.activeSelf);
            game.Do("tap PauseGame");
            game.Do("tap MainMenu_");
            Assert.True(game.WaitFor(() => game.Show("screen:").StartsWith("screen: E_MAINMENU"), 15));

            // Relaunching on the same data folder shows that the ended tutorial state was saved,
            // not just held in memory.
            Game again = Game.ToMenu(game.Data);
            Assert.Equal(0, (int)again.Info.getTutorial());
        }

        [Fact]
        public void ATiltStepPassedAfterAnEarlierHitEndsItsHint()
        {
            Game game = Game.ToMenu();
            game.Do("tap play_Button_Click");
            game.Do("tap OnConfirmationYesClick");
            Assert.True(Pilot.RunUntil(game, (piece, along) => piece.Contains("Tut_Slide") && along > 1));
            game.Do("wait 1");                                               // no slide: the bar trips the runner
            // Exactly one collision is expected before the tilt step. RunUntil then tilts right on
            // TiltRight pieces, and 17 units in, the hint must be gone.
            Assert.Equal(1, (int)game.Get("DataManager", "instance").getCollisionCount());
            Assert.True(Pilot.RunUntil(game, (piece, along) => piece.Contains("Tut_TiltRight") && along > 17));
            Assert.Null(game.Text("TiltRightText"));
        }
    }
}
