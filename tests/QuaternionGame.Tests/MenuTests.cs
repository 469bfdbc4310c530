/*
 * Tests navigation through the main menu, its four buttons and the galaxy map. Clicks call a
 * button's stored delegates directly, and Visible reads a screen's private isVisible field through
 * reflection.
 */
using System.Linq;
using Microsoft.Xna.Framework;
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

                // Frames releases keys only after its last frame, so this empty frame lets the
                // game see M released before the second press.
                game.Frames(1);
                game.Frames(1, Keys.M);
                Assert.False(Visible(game, "galaxyMap"));
            }
        }

        /// <summary>
        /// Lists which of the four main-menu buttons are currently registered as components; four
        /// means the menu is showing and none means it is hidden.
        /// </summary>
        static string[] MenuButtons(TestGame game) => new[] { "playGameButton", "exitButton", "controlsButton", "creditsButton" }
            .Where(name => game.Components.Contains((IGameComponent)TestGame.Get(game, name))).ToArray();

        [Fact]
        public void TheMenuButtonsLeadToTheirScreensAndPlay()
        {
            using (TestGame game = new TestGame())
            {
                // Clicks run without frames in between, so each state check reflects the click
                // alone.
                TestGame.Click(TestGame.Get(game, "controlsButton"));
                Assert.Equal("ShowControls", game.State);
                TestGame.Click(TestGame.Get(game, "creditsButton"));
                Assert.Equal("ShowCredits", game.State);
                TestGame.Click(TestGame.Get(game, "playGameButton"));
                Assert.Equal("Play", game.State);
                // Starting play is expected to remove all four menu buttons and add the tutorial
                // button.
                Assert.Empty(MenuButtons(game));
                Assert.Contains(Game1.tutorialButton, game.Components);
            }
        }

        [Fact]
        public void EscapeInPlayReturnsToTheMenuAndPlayGameResumes()
        {
            using (TestGame game = new TestGame())
            {
                game.PlayGame();
                // The ship moves for 30 frames so that its position differs from the start, which
                // lets the end of the test show that resuming did not reset it.
                game.Frames(30, Keys.W);
                Vector3 position = Game1.playerShip.getPosition();
                game.Frames(1, Keys.Escape);
                Assert.Equal("Menu", game.State);
                Assert.Equal(Game1.CameraModes.Menu, Game1.currentCameraMode);
                Assert.Equal(4, MenuButtons(game).Length);
                Assert.DoesNotContain(Game1.tutorialButton, game.Components);

                game.PlayGame();
                Assert.Equal("Play", game.State);
                // Resuming is expected to keep the ship within one unit of where it was before
                // Escape.
                Assert.True(Vector3.Distance(position, Game1.playerShip.getPosition()) < 1);
            }
        }
    }
}
