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
                Assert.Equal(5, Game1.sparksInPlay.Count);

                game.Frames(100);
                Assert.Empty(Game1.sparksInPlay);
            }
        }
    }
}
