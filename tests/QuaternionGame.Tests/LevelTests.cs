/*
 * Tests level progression from clearing a level to the transition screen, its next-level button,
 * and the victory screen after the last level.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace QuaternionGame.Tests
{
    public class LevelTests
    {
        [Fact]
        public void AClearedLevelCompletesAndNextLevelLaunchesTheNextOne()
        {
            using (TestGame game = new TestGame())
            {
                game.PlayGame();
                // T during the tutorial followed by an empty frame is expected to reach the level
                // transition, with the next-level button added as a component.
                game.Frames(1, Keys.T);
                game.Frames(1);
                Assert.Equal("LevelTransition", game.State);
                object nextLevelButton = TestGame.Get(game, "nextLevelButton");
                Assert.Contains((IGameComponent)nextLevelButton, game.Components);

                TestGame.Click(nextLevelButton);
                Assert.Equal("Play", game.State);
                Assert.Equal(5, Game1.asteroidsInPlay.Count);
                Assert.Equal(2, Game1.enemyShipsInPlay.Count);
                Assert.Equal(2, TestGame.Get(game, "currentNumberOfEnemyDroneShips"));

                // N then an empty frame is expected to finish level 2 and move currentLevel on to
                // 3.
                game.Frames(1, Keys.N);
                game.Frames(1);
                Assert.Equal("LevelTransition", game.State);
                Assert.Equal(3, TestGame.Get(game, "currentLevel"));
            }
        }

        [Fact]
        public void ClearingTheLastLevelShowsTheVictoryScreen()
        {
            using (TestGame game = new TestGame())
            {
                game.PlayGame();
                // With the tutorial off and currentLevel set to 11, one frame is expected to reach
                // the Complete state with the main-menu button shown.
                Game1.inTutorialMode = false;
                TestGame.Set(game, "currentLevel", 11);
                game.Frames(1);
                Assert.Equal("Complete", game.State);
                Assert.Contains((IGameComponent)TestGame.Get(game, "mainMenuButton"), game.Components);
            }
        }
    }
}
