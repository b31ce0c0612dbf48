/*
 * Launches the whole game through the Game host and checks the boot: a first run on an empty data
 * folder, a new-era notice over the award, and second launches on the same folder with and without
 * network. The tests wait on the screen line or on named text meshes rather than on fixed delays.
 */
using Xunit;

namespace TimeRunner.Tests
{
    public class BootTests
    {
        [Fact]
        public void FirstLaunchDownloadsTheEraAndReachesTheMenuWithTheGrant()
        {
            Game game = Game.Launch(Game.NewDataDir());
            // WaitFor returns false if the condition still fails when the limit of 15 runs out.
            Assert.True(game.WaitFor(() => game.Show("screen:").StartsWith("screen: E_MAINMENU"), 15));
            Assert.Contains("popup: E_AWARDED", game.Show("screen:"));
            Assert.Equal("500", game.Text("m_CoinText"));
            Assert.Equal("100", game.Text("m_DiamondText"));
            Assert.Equal("0", game.Text("m_ScoreText"));
            game.Do("tap OnOKClick");
            // OK on the award adds 10 diamonds to the granted 100.
            Assert.Equal("110", game.Text("m_DiamondText"));
            Assert.True(System.IO.File.Exists(System.IO.Path.Combine(game.Data, "FE.unity3d")));
        }

        [Fact]
        public void ANewEraNoticeOverTheAwardLeavesNoAwardPopUpBehind()
        {
            Game game = Game.Launch(Game.NewDataDir(), "--new-era");
            // The notice's text mesh reads null until the notice shows.
            Assert.True(game.WaitFor(() => game.Text("m_notificationText") != null, 15));
            Assert.Contains("popup: E_NEWERANOTIFICATION", game.Show("screen:"));
            game.Do("tap OnOKClick");
            Assert.Equal("screen: E_ERASELECTION  popup: E_NONE", game.Show("screen:"));
            Assert.Null(game.Text("m_Text"));
        }

        [Fact]
        public void ASecondLaunchChecksTheVersionAndKeepsTheTotals()
        {
            string data = Game.NewDataDir();
            Game first = Game.Launch(data);
            // This first launch only fills the shared data folder, so its wait is not asserted.
            first.WaitFor(() => first.Show("screen:").StartsWith("screen: E_MAINMENU"), 15);

            Game second = Game.Launch(data);
            Assert.True(second.WaitFor(() => second.Show("screen:").StartsWith("screen: E_MAINMENU"), 15));
            Assert.Contains(second.Log, line => line.Contains("\"status\":\"true\""));
            Assert.Equal("500", second.Text("m_CoinText"));
        }

        [Fact]
        public void WithoutNetworkTheVersionCheckSaysSoAndOkGoesOn()
        {
            string data = Game.NewDataDir();
            Game first = Game.Launch(data);
            first.WaitFor(() => first.Show("screen:").StartsWith("screen: E_MAINMENU"), 15);

            Game offline = Game.Launch(data);
            // The network goes off after launch, so this launch's version check meets no network.
            offline.Do("net off");
            offline.Do("wait 1");
            Assert.Contains("popup: E_NO_INTERNET", offline.Show("screen:"));
            offline.Do("tap OnOKClick");
            Assert.True(offline.WaitFor(() => offline.Show("screen:").StartsWith("screen: E_MAINMENU"), 15));
        }
    }
}
