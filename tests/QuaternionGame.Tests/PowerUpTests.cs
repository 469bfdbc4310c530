/*
 * Tests power-ups: pick-up, expiry through the duration fields, drifting, the bullet counts each
 * type gives a volley, healing up to the cap, splitting bullets and the black-hole gun. Durations
 * and the fire timer are set through reflection so that a single frame can cross a threshold.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace QuaternionGame.Tests
{
    public class PowerUpTests
    {
        [Fact]
        public void BulletSpreadChangesTheShipModelUntilItsTimeRunsOut()
        {
            using (TestGame game = new TestGame())
            {
                game.PlayGame();
                // The power-up is placed on the ship so that the next frame picks it up and swaps
                // in the bullet-spread ship model.
                Game1.powerUpsInPlay.Add(new PowerUp(Game1.mPowerUp_BulletSpread, Game1.playerShip.getPosition(), PowerUp.PowerUpType.BULLET_SPREAD, 1));
                game.Frames(1);
                Assert.Same(Game1.playerShipModel_PowerUpBulletSpread, TestGame.Get(Game1.playerShip, "shipModel"));

                // A duration of 1 ms runs out within one frame, which should bring back the normal
                // ship model.
                TestGame.Set(Game1.playerShip, "PowerUpBulletSpreadDurationMS", 1);
                game.Frames(1);
                Assert.Same(Game1.playerShipModel, TestGame.Get(Game1.playerShip, "shipModel"));
            }
        }

        [Fact]
        public void ADroppedPowerUpDrifts()
        {
            using (TestGame game = new TestGame())
            {
                game.PlayGame();
                PowerUp heal = new PowerUp(Game1.mPowerUp_Heal, new Vector3(0, 0, -50), PowerUp.PowerUpType.HEAL);
                Game1.powerUpsInPlay.Add(heal);
                game.Frames(10);
                // After ten frames the dropped heal is expected to have moved away from (0, 0,
                // -50).
                Assert.NotEqual(new Vector3(0, 0, -50), TestGame.Get(heal, "vPosition"));
            }
        }

        [Fact]
        public void ASplittingBulletSplitsIntoFourAQuarterTurnApart()
        {
            using (TestGame game = new TestGame())
            {
                game.PlayGame();
                Game1.playerShip.AddPowerUp(PowerUp.PowerUpType.SPLITTING_BULLETS);
                game.Frames(1, Keys.Space);
                // The orientation of the first splitting bullet is recorded so that its children
                // can be compared with it.
                Matrix parent = (Matrix)TestGame.Get(Game1.playerBulletsInPlay.OfType<Bullet_Splitting>().Single(), "orientationOfBullet");

                game.Frames(70);
                Bullet_Splitting[] children = Game1.playerBulletsInPlay.OfType<Bullet_Splitting>().ToArray();
                Assert.Equal(4, children.Length);
                foreach (Bullet_Splitting child in children)
                    Assert.Equal(0f, Vector3.Dot(((Matrix)TestGame.Get(child, "orientationOfBullet")).Right, parent.Right), 3);
            }
        }

        /// <summary>
        /// Clears power-ups and bullets, adds the given power-up if there is one, and sets
        /// timeSinceLastFired to 200 so the fire delay cannot block the shot. It then fires for one
        /// frame and returns how many bullets appeared.
        /// </summary>
        static int Volley(TestGame game, PowerUp.PowerUpType? powerUp)
        {
            Game1.playerShip.clearPowerUps();
            Game1.playerBulletsInPlay.Clear();
            if (powerUp.HasValue)
                Game1.playerShip.AddPowerUp(powerUp.Value);
            TestGame.Set(Game1.playerShip, "timeSinceLastFired", 200);
            game.Frames(1, Keys.Space);
            return Game1.playerBulletsInPlay.Count;
        }

        [Fact]
        public void EachPowerUpDoesWhatAddPowerUpSaysUntilItsTimerRunsOut()
        {
            using (TestGame game = new TestGame())
            {
                game.PlayGame();
                // The expected bullets per volley are 1 with no power-up, 6 with bullet spread, 25
                // with the omniweapon, and 2 with splitting bullets.
                Assert.Equal(1, Volley(game, null));
                Assert.Equal(6, Volley(game, PowerUp.PowerUpType.BULLET_SPREAD));
                Assert.Equal(25, Volley(game, PowerUp.PowerUpType.OMNIWEAPON));
                Assert.Equal(2, Volley(game, PowerUp.PowerUpType.SPLITTING_BULLETS));

                // A 1 ms duration runs out in one frame; the duration should then read 0 and the
                // next volley should fire a single bullet.
                TestGame.Set(Game1.playerShip, "PowerUpSplittingBulletsDurationMS", 1);
                game.Frames(1);
                Assert.Equal(0, Game1.playerShip.getPowerUpSplittingBulletsDuration());
                TestGame.Set(Game1.playerShip, "timeSinceLastFired", 200);
                Game1.playerBulletsInPlay.Clear();
                game.Frames(1, Keys.Space);
                Assert.Single(Game1.playerBulletsInPlay);

                TestGame.Set(Game1.playerShip, "health", 150);
                Game1.playerShip.AddPowerUp(PowerUp.PowerUpType.HEAL);
                // A heal is expected to add 20, taking 150 to 170, and to stop at 200, so 190 only
                // reaches 200.
                Assert.Equal(170, Game1.playerShip.getHealth());
                TestGame.Set(Game1.playerShip, "health", 190);
                Game1.playerShip.AddPowerUp(PowerUp.PowerUpType.HEAL);
                Assert.Equal(200, Game1.playerShip.getHealth());

                Game1.playerShip.AddPowerUp(PowerUp.PowerUpType.PHASE_SHIFT);
                Assert.True(Game1.playerShip.playerShipHasPowerUpPhaseShift());
            }
        }

        [Fact]
        public void TheBlackHoleGunMakesAHoleThatSwallowsEnemies()
        {
            using (TestGame game = new TestGame())
            {
                game.PlayGame();
                Game1.playerShip.AddPowerUp(PowerUp.PowerUpType.BLACK_HOLE);
                // B is expected to use up the gun's charge and fire one bullet. After 70 frames
                // that bullet should have become a black hole, which then swallows a drone placed
                // at its centre within one frame.
                game.Frames(1, Keys.B);
                Assert.False(Game1.playerShip.isBlackHoleGunCharged());
                Assert.Single(Game1.playerBulletsInPlay);

                game.Frames(70);
                Assert.Single(Game1.blackHolesInPlay);
                EnemyShip drone = new EnemyShip(Game1.mEnemyShip_Drone);
                drone.setPosition(Game1.blackHolesInPlay[0].getPosition());
                Game1.enemyShipsInPlay.Add(drone);
                game.Frames(1);
                Assert.Empty(Game1.enemyShipsInPlay);
            }
        }
    }
}
