/*
 * Plays runs through Pilot and the Game host and checks what follows a death: the revival choices,
 * the scored game-over screen, replay, pause, the kept high score and the tutorial's own revival.
 * Runs die by being left alone, and state is read through dynamic calls on the GameInfo and
 * DataManager instances.
 */
using Xunit;

namespace TimeRunner.Tests
{
    public class EndOfRunTests
    {
        /// <summary>Runs on without touching the screen until the revival pop-up comes.</summary>
        static void RunIntoTheRevival(Game game)
        {
            Assert.True(game.WaitFor(() => game.Show("screen:").StartsWith("screen: E_REVIVAL"), 60));
        }

        static int Diamonds(Game game)
        {
            // The instance is reached through dynamic, so getDiamond is bound at run time and its
            // result is cast to int.
            return (int)((dynamic)game.Call("GameInfo", "Instance")).getDiamond();
        }

        [Fact]
        public void ADeathOffersTheRevivalAndSkippingShowsTheScoredGameOver()
        {
            Game game = Pilot.StartRun();
            RunIntoTheRevival(game);
            game.Do("tap skipClick");
            game.Do("wait 1");
            Assert.StartsWith("screen: E_GAMEOVER", game.Show("screen:"));
            int coins = int.Parse(game.Text("m_CoinCount"));
            int metres = int.Parse(game.Text("m_DistanceCount").Replace(" m", ""));
            // The score is ten times coins plus metres plus 100 for each whole 250 metres: with 12
            // coins and 530 metres, 530 / 250 is 2 in integer division, so (12 + 530 + 200) * 10 =
            // 7420.
            Assert.Equal((coins + metres + metres / 250 * 100) * 10, int.Parse(game.Text("m_ScoreCount")));
        }

        [Fact]
        public void RevivalsCostOneThenTwoDiamondsAndTooFewAskForTheStore()
        {
            Game game = Pilot.StartRun();
            int diamonds = Diamonds(game);
            foreach (int price in new[] { 1, 2 })
            {
                RunIntoTheRevival(game);
                game.Do("tap diamondClick");
                // diamonds -= price runs before the comparison, so the expected count drops by 1
                // after the first revival and by 2 more after the second.
                Assert.Equal(diamonds -= price, Diamonds(game));
                Assert.True(game.WaitFor(() => game.Show("run:").Contains("state E_GodMode"), 20));
            }
            ((dynamic)game.Call("GameInfo", "Instance")).setDiamond(3);
            RunIntoTheRevival(game);
            game.Do("tap diamondClick");
            Assert.Contains("popup: E_INSUFFICIENTDIAMONDS", game.Show("screen:"));
            Assert.Equal(3, Diamonds(game));
            game.Do("tap OnConfirmationYesClick");
            Assert.StartsWith("screen: E_DIAMONDS", game.Show("screen:"));
            game.Do("tap BackToRevival");
            Assert.StartsWith("screen: E_REVIVAL", game.Show("screen:"));
        }

        [Fact]
        public void AVideoRevivesOnlyWhenOneIsAvailable()
        {
            foreach (bool video in new[] { false, true })
            {
                // Only the --video launch has a video; both branches check that no diamond is
                // spent.
                Game game = video ? Pilot.StartRun(null, "--video") : Pilot.StartRun();
                int diamonds = Diamonds(game);
                RunIntoTheRevival(game);
                game.Do("tap videoAdClick");
                game.Do("wait 0.5");
                Assert.Equal(video ? "screen: E_INGAME_HUD  popup: E_NONE" : "screen: E_REVIVAL  popup: E_NO_AD_AVAILABLE", game.Show("screen:"));
                Assert.Equal(diamonds, Diamonds(game));
            }
        }

        [Fact]
        public void ReplayStartsANewRun()
        {
            Game game = Pilot.StartRun();
            RunIntoTheRevival(game);
            game.Do("tap skipClick");
            game.Do("wait 1");
            game.Do("tap replayclick");
            Assert.True(game.WaitFor(() => game.Show("screen:").StartsWith("screen: E_INGAME_HUD"), 10));
            game.Do("wait 1");
            Assert.False(Pilot.Dead(game));
            // A distance of 1 to 40 after about a second shows the count restarted rather than
            // carried over.
            Assert.InRange((int)game.Get("DataManager", "instance").getDistance(), 1, 40);
        }

        [Fact]
        public void PauseHoldsTheRunAndResumeCountsDownFirst()
        {
            Game game = Pilot.StartRun();
            game.Do("tap PauseGame");
            Assert.StartsWith("screen: E_PAUSE", game.Show("screen:"));
            dynamic data = game.Get("DataManager", "instance");
            // This distance must hold through the pause and through the first second of the
            // countdown.
            int metres = (int)data.getDistance();
            game.Do("wait 1");
            Assert.Equal(metres, (int)data.getDistance());
            game.Do("tap ResumeGame");
            game.Do("wait 1");
            Assert.Contains("state E_Countdown", game.Show("run:"));
            Assert.Equal(metres, (int)data.getDistance());
            game.Do("wait 3.2");
            Assert.Contains("state E_Play", game.Show("run:"));
            game.Do("wait 0.5");
            Assert.True((int)data.getDistance() > metres);
        }

        [Fact]
        public void ANewHighScoreIsKeptAndShownInTheMenu()
        {
            Game game = Pilot.StartRun();
            RunIntoTheRevival(game);
            game.Do("tap skipClick");
            game.Do("wait 1");
            string score = game.Text("m_ScoreCount");
            game.Do("tap OnMainMenuClick");
            Assert.True(game.WaitFor(() => game.Show("screen:").StartsWith("screen: E_MAINMENU"), 15));
            Assert.Equal(score, game.Text("m_ScoreText"));

            // ToMenu on the same data folder starts a fresh game, so its menu score comes from
            // saved data.
            Game again = Game.ToMenu(game.Data);
            Assert.Equal(score, again.Text("m_ScoreText"));
        }

        [Fact]
        public void ADeathInTheTutorialRevivesByItself()
        {
            Game game = Game.ToMenu();
            game.Do("tap play_Button_Click");
            game.Do("tap OnConfirmationYesClick");
            Assert.True(game.WaitFor(() => Pilot.Dead(game), 30));
            Assert.True(game.WaitFor(() => !Pilot.Dead(game) && game.Show("run:").Contains("state E_Play"), 20));
            // The revival counter stays at 0 after the tutorial's own revival.
            Assert.Equal(0, (int)((dynamic)game.Call("GameInfo", "Instance")).getCountForRevival());
        }

        [Fact]
        public void AfterTheTutorialRewindADeathAtTheSameSpotShowsTheSameDistance()
        {
            Game game = Game.ToMenu();
            game.Do("tap play_Button_Click");
            game.Do("tap OnConfirmationYesClick");                     // no swipe at the first step
            Assert.True(game.WaitFor(() => Pilot.Dead(game), 30));
            string metres = game.Text("m_distanceTextMesh");
            Assert.True(game.WaitFor(() => !Pilot.Dead(game) && game.Show("run:").Contains("state E_Play"), 20));
            Assert.True(game.WaitFor(() => Pilot.Dead(game), 30));
            Assert.Equal(metres, game.Text("m_distanceTextMesh"));
            Assert.True(game.WaitFor(() => !Pilot.Dead(game) && game.Show("run:").Contains("state E_Play"), 20));   // revives by itself again
        }
    }
}
