/*
 * Tests of the basic run, where each test starts a game with Pilot and lets RunUntil play until
 * its condition holds. They then check the HUD texts, DataManager counters, the game-over flag and
 * the player's transform.
 */
using Xunit;

namespace TimeRunner.Tests
{
    public class RunTests
    {
        [Fact]
        public void ARunFromTheMenuGainsMetresAndCoins()
        {
            Game game = Pilot.StartRun();
            Assert.StartsWith("screen: E_INGAME_HUD", game.Show("screen:"));
            // Distance is checked every 0.1 s, so the run stops just past 200, which keeps the HUD
            // text within the three-digit range matched below.
            Assert.True(Pilot.RunUntil(game, (piece, along) => (int)game.Get("DataManager", "instance").getDistance() > 200));
            Assert.Matches("^2[0-9][0-9] M$", game.Text("m_distanceTextMesh"));
            Assert.NotEqual("0", game.Text("m_coinTextMesh"));
            Assert.True((int)((dynamic)game.Call("GameInfo", "Instance")).getTotalCoins() > 500);
        }

        [Fact]
        public void ASwipeAtATurnKeepsTheRunGoingAndNoSwipeIsAFall()
        {
            // Both passes launch with the same seed, so they meet the same turn and differ only in
            // whether the test swipes.
            foreach (bool swipe in new[] { true, false })
            {
                Game game = Pilot.StartRun(null, "--seed", "3");
                string turn = null;
                // Stopping at 1.5 units, before RunUntil's own turn swipe past 2.5, leaves the
                // swipe to the test. The assignment keeps the turn piece's name.
                Assert.True(Pilot.RunUntil(game, (piece, along) => (turn = piece).Contains("Turn") && along > 1.5f));
                float yaw = (float)Pilot.Player(game).transform.eulerAngles.y;
                if (swipe)
                    game.Do(turn.Contains("Left") ? "swipe left" : "swipe right");
                game.Do("wait 1.5");
                Assert.Equal(!swipe, Pilot.Dead(game));
                // A turn taken shows as a yaw change of more than 45 degrees, and a missed one
                // leaves the heading unchanged.
                Assert.Equal(swipe, System.Math.Abs(Pilot.Player(game).transform.eulerAngles.y - yaw) > 45);
            }
        }

        [Fact]
        public void AJumpClearsALowObstacleAndASlidePassesUnderAHighOne()
        {
            Game game = Pilot.StartRun();
            foreach (string obstacle in new[] { "Jump", "Slide" })
            {
                // RunUntil swipes up on Jump pieces between 3 and 6.5 units and down on Slide
                // pieces between 2 and 5.5, so the obstacle is met before the player leaves the
                // piece.
                Assert.True(Pilot.RunUntil(game, (piece, along) => piece.Contains("FE_" + obstacle) && along > 5));
                Assert.True(Pilot.RunUntil(game, (piece, along) => !piece.Contains("FE_" + obstacle)));
                // The count is cumulative, so the slide check also confirms the jump left it at
                // zero.
                Assert.Equal(0, (int)game.Get("DataManager", "instance").getCollisionCount());
            }
        }

        [Fact]
        public void AFinishedObstacleStaysStillAfterAPause()
        {
            Game game = Pilot.StartRun();
            Assert.True(Pilot.RunUntil(game, (piece, along) => piece.StartsWith("FE_Door"), 200));
            // The door object is taken while the player is still on its piece, because
            // platformObject moves on to the next piece.
            dynamic door = Pilot.Player(game).platformObject.transform.Find("SpaceDoor").gameObject;
            Assert.True(Pilot.RunUntil(game, (piece, along) => !piece.StartsWith("FE_Door") && along > 12));
            Assert.False((bool)door.animation.isPlaying);
            game.Do("tap PauseGame");
            game.Do("tap ResumeGame");
            // Resume may not take effect at once, so the test waits up to 5 s, then one step more
            // before reading the animation.
            Assert.True(game.WaitFor(() => !(bool)game.Get("GameManager", "instance").isGamePaused(), 5));
            game.Do("wait 0.1");
            Assert.False((bool)door.animation.isPlaying);
        }

        [Fact]
        public void ASwipeSidewaysMovesThePlayerOneLane()
        {
            Game game = Pilot.StartRun();
            dynamic player = Pilot.Player(game);
            float x = (float)player.transform.position.x;
            game.Do("swipe left");
            game.Do("wait 0.5");
            // One lane is 2 units wide, matching Steer's x / 2. The comparison is to 2 decimal
            // places.
            Assert.Equal(x - 2, (float)player.transform.position.x, 2);
        }
    }
}
