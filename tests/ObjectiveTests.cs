/*
 * Checks objectives and achievements by playing real runs: Pilot.StartRun begins a run and
 * Pilot.RunUntil steers it until a condition holds, while GameInfo and the DataManager instance
 * are read and set through reflection. Completions are seen in the Heading texts gathered during a
 * run and in the Claim buttons of the objectives screen. Persistence is checked by relaunching on
 * the same data folder. Achievements are checked in GameInfo and in the ReportedProgress list of
 * PlayGamesPlatform.
 */
using System.Linq;
using Xunit;

namespace TimeRunner.Tests
{
    public class ObjectiveTests
    {
        static int Metres(Game game)
        {
            // The current run distance from DataManager, cast to int.
            return (int)game.Get("DataManager", "instance").getDistance();
        }

        /// <summary>Claim buttons that can be pressed: the completed objectives.</summary>
        static int Claims(Game game)
        {
            // Counts whole Claim tokens on the buttons line, so a longer button name that contains
            // Claim is not counted.
            return game.Show("buttons:").Split(' ').Count(b => b == "Claim");
        }

        [Fact]
        public void ACollectObjectiveCompletesFromPickupsAndItsClaimPaysOnce()
        {
            Game game = Pilot.StartRun();
            // Two microchips are set before the run; the check after it expects 3 once the first
            // Futuristic collector objective completes.
            game.Info.setMircoChip(2);
            string popups = "";
            Assert.True(Pilot.RunUntil(game, (piece, along) =>
            {
                // Headings are appended at every callback, so a popup that shows only briefly is
                // still caught.
                popups += game.Text("Heading");
                return popups.Contains("Futuristic Collector 1 Completed!!!");
            }, 300));
            Assert.Equal(3, (int)game.Info.getMicrochip());
            game.Do("tap PauseGame");
            game.Do("tap MainMenu_");
            Assert.True(game.WaitFor(() => game.Show("screen:").StartsWith("screen: E_MAINMENU"), 15));
            int coins = (int)game.Info.getTotalCoins();
            game.Do("tap OnObjectivesClick");
            int claims = Claims(game);
            // A claim pays 100 coins, spends the microchips back to 0 and removes one Claim
            // button.
            game.Do("tap Claim");
            Assert.Equal(coins + 100, (int)game.Info.getTotalCoins());
            Assert.Equal(0, (int)game.Info.getMicrochip());
            Assert.Equal(claims - 1, Claims(game));

            Game again = Game.ToMenu(game.Data);
            // A relaunch keeps the coins and the claimed state.
            Assert.Equal(coins + 100, (int)again.Info.getTotalCoins());
            again.Do("tap OnObjectivesClick");
            Assert.Equal(claims - 1, Claims(again));

            // A completed Jurassic objective is still there to claim at the next launch.
            dynamic era = again.Info.getEra();
            // The era is switched to Jurassic, three footprints are set and the collectables check
            // is forced before the era is restored, so a Jurassic objective completes outside a
            // run.
            again.Info.setEra((dynamic)System.Enum.Parse(again.Type("SectionManager+E_Era"), "E_JURASSIC_ERA"));
            again.Info.setFootPrints(3);
            again.Get("ObjectivesManager", "Instatnce").checkCollectablesObjectiveStatus();
            again.Info.setEra(era);
            // Two relaunches in a row both show the extra claim, bringing the count back to its
            // value before the Futuristic claim.
            for (int launch = 0; launch < 2; launch++)
            {
                Game later = Game.ToMenu(game.Data);
                later.Do("tap OnObjectivesClick");
                Assert.Equal(claims, Claims(later));
            }
        }

        [Fact]
        public void NoObjectiveCanBeClaimedBeforeItIsDone()
        {
            Game game = Game.ToMenu();
            game.Do("tap OnObjectivesClick");
            Assert.StartsWith("screen: E_OBJECTIVE", game.Show("screen:"));
            Assert.Contains("Title=Futuristic Collector 1", game.Show("texts:"));
            Assert.DoesNotContain("Claim", game.Show("buttons:"));
        }

        [Fact]
        public void AChaseObjectiveCompletesAsTheChaserFallsBehind()
        {
            Game game = Pilot.StartRun();
            string popups = "";
            Assert.True(Pilot.RunUntil(game, (piece, along) => (popups += game.Text("Heading")).Contains("Chase 1 Completed!!!"), 120));
            // The chaser's gap must be at least 50 once the objective completes.
            Assert.True((float)game.Get("DataManager", "instance").getBttDistance() >= 50);
        }

        [Fact]
        public void ARunOver1000MetresWithoutAHitUnlocksItsAchievementOnce()
        {
            Game game = Pilot.StartRun();
            // The run goes past 1200 m, and a collision count of 0 confirms it took no hit.
            Assert.True(Pilot.RunUntil(game, (piece, along) => Metres(game) > 1200, 200));
            Assert.Equal(0, (int)game.Get("DataManager", "instance").getCollisionCount());
            Assert.True((bool)game.Info.isAchievementUnlocked(game.Info.getEra(), 2));
            // The Futuristic no-trip report must appear exactly once among all progress reports.
            dynamic reports = game.Get("GooglePlayGames.PlayGamesPlatform", "ReportedProgress");
            int count = 0;
            foreach (dynamic report in reports)
                if (report.ToString().Contains("FUTURISTIC_NO_TRIP_1000"))
                    count++;
            Assert.Equal(1, count);
        }

        [Fact]
        public void ARevivedRunEarnsNoNoReviveAchievementAndTheDistanceOnesStillCountAfterTheCoinOne()
        {
            Game game = Pilot.StartRun();
            Assert.True(game.WaitFor(() => game.Show("screen:").StartsWith("screen: E_REVIVAL"), 60));
            // The run dies into the revival screen and is revived with diamonds, so that the
            // checks below apply to a revived run.
            game.Do("tap diamondClick");
            Assert.True(game.WaitFor(() => game.Show("buttons:").Contains("PauseGame"), 10));
            game.Do("tap PauseGame");
            dynamic era = game.Info.getEra();
            // Achievement coins set directly: 501 does not unlock index 3 of this era after a
            // revive, while 5001 does unlock index 4.
            game.Info.setAchivementCoins(501);
            game.Do("wait 0.2");
            Assert.False((bool)game.Info.isAchievementUnlocked(era, 3));

            game.Info.setAchivementCoins(5001);
            game.Do("wait 0.2");
            Assert.True((bool)game.Info.isAchievementUnlocked(era, 4));
            game.Info.setAchivementCoins(0);
            // Distance set to 20001 still reports the run achievement after the coin one, and no
            // no-revive achievement was reported.
            game.Get("DataManager", "instance").setAchievementDistance(20001);
            game.Do("wait 0.2");
            string reports = string.Join(" ", game.Get("GooglePlayGames.PlayGamesPlatform", "ReportedProgress"));
            Assert.Contains("FUTURISTIC_NO_COIN_3000", reports);
            Assert.Contains("FUTURISTIC_RUN_20000", reports);
            Assert.DoesNotContain("NO_REVIVE", reports);
        }
    }
}
