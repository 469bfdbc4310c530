using Microsoft.Xna.Framework.Input;
using Xunit;

namespace QuaternionGame.Tests
{
    public class MenuTests
    {
        static bool Visible(TestGame game, string screen) => (bool)TestGame.Get(TestGame.Get(game, screen), "isVisible");

        [Fact]
        public void MOpensTheGalaxyMapWhosePlanetsOpenTheirScreens()
        {
            using (TestGame game = new TestGame())
            {
                game.Frames(1, Keys.M);
                Assert.True(Visible(game, "galaxyMap"));

                TestGame.Click(TestGame.Get(game, "buttonRedPlanet"));
                Assert.True(Visible(game, "kuulScreen"));
                Assert.False(Visible(game, "galaxyMap"));

                TestGame.Click(TestGame.Get(game, "buttonLeavePlanet"));
                Assert.False(Visible(game, "kuulScreen"));
                Assert.True(Visible(game, "galaxyMap"));

                game.Frames(1);
                game.Frames(1, Keys.M);
                Assert.False(Visible(game, "galaxyMap"));
            }
        }
    }
}
