using System.IO;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void SplashLoadsTheTutorialWithoutASave()
        {
            using (Game game = new Game())
            {
                game.Start();
                game.Do("wait 3");
                Assert.Equal("Tutorial", game.Scene);
            }
        }
    }
}
