/*
 * Tests damage to the player ship from enemy bullets and asteroids, and the game-over path.
 * EnemyBulletOnTheShip places a still enemy bullet at the ship's position and runs one frame, so
 * each call is one hit.
 */
using Microsoft.Xna.Framework;
using Xunit;

namespace QuaternionGame.Tests
{
    public class DamageTests
    {
        static void EnemyBulletOnTheShip(TestGame game)
        {
            Game1.enemyBulletsInPlay.Add(new Bullet(Game1.greenBulletModel, Game1.playerShip.getPosition(), Vector3.Zero, Vector3.Zero, Matrix.Identity, 1f));
            game.Frames(1);
        }

        [Fact]
        public void EnemyBulletsCostHealthThenALifeUnlessPhaseShifted()
        {
            using (TestGame game = new TestGame())
            {
                game.PlayGame();
                EnemyBulletOnTheShip(game);
                // Each enemy bullet is expected to cost 10 health from the starting 200 and to
                // throw five sparks.
                Assert.Equal(190, Game1.playerShip.getHealth());
                Assert.Equal(5, Game1.sparksInPlay.Count);

                // With 10 health left, the next hit empties the bar. The test expects a lost life,
                // health reset to 200, and one pop-up message.
                TestGame.Set(Game1.playerShip, "health", 10);
                EnemyBulletOnTheShip(game);
                Assert.Equal(2, Game1.playerShip.getNumberOfLives());
                Assert.Equal(200, Game1.playerShip.getHealth());
                Assert.Single(Game1.popUpMessages);

                // While phase shift is active, a hit is expected to leave health unchanged.
                Game1.playerShip.AddPowerUp(PowerUp.PowerUpType.PHASE_SHIFT);
                EnemyBulletOnTheShip(game);
                Assert.Equal(200, Game1.playerShip.getHealth());
            }
        }

        [Fact]
        public void AsteroidsHurtOnlyOutsideTheTutorial()
        {
            using (TestGame game = new TestGame())
            {
                game.PlayGame();
                // The asteroid sits on the ship at the origin. Play starts in tutorial mode, where
                // no damage is expected; with the tutorial off, the same contact is expected to
                // cost 40 and remove the asteroid.
                Game1.asteroidsInPlay.Add(new Asteroid(Game1.asteroidModel_0, Vector3.Zero, Vector3.Zero, 150, 1f, 40));
                game.Frames(1);
                Assert.Equal(200, Game1.playerShip.getHealth());

                Game1.inTutorialMode = false;
                game.Frames(1);
                Assert.Equal(160, Game1.playerShip.getHealth());
                Assert.Empty(Game1.asteroidsInPlay);
            }
        }

        [Fact]
        public void TheLastLifeEndsTheGameAndMainMenuReadiesLevelTwo()
        {
            using (TestGame game = new TestGame())
            {
                game.PlayGame();
                // One life and 10 health let a single bullet end the game; an extra frame then
                // runs before the state is checked.
                TestGame.Set(Game1.playerShip, "numberOfLives", 1);
                TestGame.Set(Game1.playerShip, "health", 10);
                EnemyBulletOnTheShip(game);
                game.Frames(1);
                Assert.Equal("GameOver", game.State);

                // The main-menu button is expected to return to the menu and have level 2 ready,
                // with five asteroids, two enemies and three lives.
                TestGame.Click(TestGame.Get(game, "mainMenuButton"));
                Assert.Equal("Menu", game.State);
                Assert.Equal(2, TestGame.Get(game, "currentLevel"));
                Assert.Equal(5, Game1.asteroidsInPlay.Count);
                Assert.Equal(2, Game1.enemyShipsInPlay.Count);
                Assert.Equal(3, Game1.playerShip.getNumberOfLives());
            }
        }
    }
}
