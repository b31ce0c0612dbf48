using Xunit;

namespace TimeRunner.Tests
{
    public class ProgressTests
    {
        [Fact]
        public void ProgressSurvivesARestart()
        {
            string data = Game.NewDataDir();

            dynamic info = new Game(data).Call("GameInfo", "Instance");
            info.loadData();
            Assert.Equal(1, (int)info.getTutorial());
            Assert.Equal(2, (int)info.getEra());
            Assert.Equal(10, (int)info.getMultiplier());
            info.setTotalCoins(1234);
            info.setDiamond(77);
            info.setEra(info.getEra() - 2);
            info.setCharacterPurchased(2);
            info.saveData();

            dynamic again = new Game(data).Call("GameInfo", "Instance");
            again.loadData();
            Assert.Equal(1234, (int)again.getTotalCoins());
            Assert.Equal(77, (int)again.getDiamond());
            Assert.Equal(0, (int)again.getEra());
            Assert.True((bool)again.isCharPurchased(2));
        }
    }
}
