/*
 * Tests combat by running a TestGame in play and adding targets straight into Game1's static
 * lists. Shoot hits a target by placing a still player bullet at its position and running one
 * frame. The tests expect sparks on a hit, asteroids to split, enemy health and the health bar to
 * drop, an out-of-bounds drone to steer back, and a blinker to dodge.
 */
using Microsoft.Xna.Framework;
using Xunit;

namespace QuaternionGame.Tests
{
    public class CombatTests
    {
        [Fact]
        public void AHitOnAnEnemyShipThrowsSparksThatExpire()
        {
            using (TestGame game = new TestGame())
            {
                game.PlayGame();
                EnemyShip wasp = new WaspShip(Game1.mEnemyShip_Wasp);
                wasp.setPosition(new Vector3(0, 0, 50));
                Game1.enemyShipsInPlay.Add(wasp);

                game.Shoot(wasp.getPosition());
                // A single hit is expected to throw five sparks.
                Assert.Equal(5, Game1.sparksInPlay.Count);

                // A hundred frames are expected to be enough for every spark to expire.
                game.Frames(100);
                Assert.Empty(Game1.sparksInPlay);
            }
        }

        [Fact]
        public void AHitRemovesAnAsteroidAndOnlyABigOneSplitsInTwo()
        {
            using (TestGame game = new TestGame())
            {
                game.PlayGame();
                Game1.asteroidsInPlay.Add(new Asteroid(Game1.asteroidModel_0, new Vector3(0, 0, 50), Vector3.Zero, 150, 3f, 40));
                game.Shoot(new Vector3(0, 0, 50));
                // The big asteroid is expected to split into two halves at scale 1.5. Hitting one
                // half below removes it without a further split, which leaves one asteroid.
                Assert.Equal(2, Game1.asteroidsInPlay.Count);
                Assert.All(Game1.asteroidsInPlay, a => Assert.Equal(1.5f, a.getScale()));

                game.Shoot(Game1.asteroidsInPlay[0].getPosition());
                Assert.Single(Game1.asteroidsInPlay);
            }
        }

        [Fact]
        public void HitsDamageAnEnemyAndFillItsHealthBarUntilItDiesAndIsCounted()
        {
            using (TestGame game = new TestGame())
            {
                game.PlayGame();
                // Both counters start at 1, so the end of the test can show that only the wasp
                // counter drops when the wasp dies.
                TestGame.Set(game, "currentNumberOfEnemyWaspShips", 1);
                TestGame.Set(game, "currentNumberOfEnemyDroneShips", 1);
                EnemyShip wasp = new WaspShip(Game1.mEnemyShip_Wasp);
                wasp.setPosition(new Vector3(0, 0, 50));
                Game1.enemyShipsInPlay.Add(wasp);

                game.Shoot(wasp.getPosition());
                Assert.Equal(40, wasp.getHealth());
                // The scale of 0.8 matches 40 health out of 50. The four further hits below are
                // expected to take the rest and remove the ship.
                Assert.Equal(0.8f, Game1.vEnemyHealthbarScale.X);
                Assert.True(wasp.hasAggroed());

                for (int i = 0; i < 4; i++)
                    game.Shoot(wasp.getPosition());
                Assert.Empty(Game1.enemyShipsInPlay);
                Assert.Equal(0, TestGame.Get(game, "currentNumberOfEnemyWaspShips"));
                Assert.Equal(1, TestGame.Get(game, "currentNumberOfEnemyDroneShips"));
            }
        }

        [Fact]
        public void AnEnemyOutOfBoundsAimsAtItsPointInside()
        {
            using (TestGame game = new TestGame())
            {
                game.PlayGame();
                EnemyShip drone = new EnemyShip(Game1.mEnemyShip_Drone);
                // At x 150 the drone is out of bounds. After one frame, its stored yaw and pitch
                // should point its forward vector at its chosen point inside the play area.
                drone.setPosition(new Vector3(150, 0, 0));
                Game1.enemyShipsInPlay.Add(drone);
                game.Frames(1);

                Vector3 target = (Vector3)TestGame.Get(drone, "vDesiredNewLocation");
                Quaternion aim = Quaternion.CreateFromYawPitchRoll((float)TestGame.Get(drone, "requiredYawToEnterPlayArea"), (float)TestGame.Get(drone, "requiredPitchToEnterPlayArea"), 0);
                // A dot product above 0.999 between unit vectors means an angle under about 2.6
                // degrees.
                Assert.True(Vector3.Dot(Vector3.Transform(Vector3.Forward, aim), Vector3.Normalize(target - new Vector3(150, 0, 0))) > 0.999f);
            }
        }

        [Fact]
        public void ABlinkerThatBlinksLetsTheBulletPass()
        {
            using (TestGame game = new TestGame())
            {
                game.PlayGame();
                BlinkerShip blinker = new BlinkerShip();
                blinker.setPosition(new Vector3(0, 0, 50));
                Game1.enemyShipsInPlay.Add(blinker);

                // A blinker is expected to dodge: its health stays at 30, the bullet stays in
                // play, and the ship ends up more than 20 units from where it stood.
                game.Shoot(blinker.getPosition());
                Assert.Equal(30, blinker.getHealth());
                Assert.Single(Game1.playerBulletsInPlay);
                Assert.True(Vector3.Distance(new Vector3(0, 0, 50), blinker.getPosition()) > 20);
            }
        }
    }
}
