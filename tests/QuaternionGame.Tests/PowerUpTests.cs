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
                Game1.powerUpsInPlay.Add(new PowerUp(Game1.mPowerUp_BulletSpread, Game1.playerShip.getPosition(), PowerUp.PowerUpType.BULLET_SPREAD, 1));
                game.Frames(1);
                Assert.Same(Game1.playerShipModel_PowerUpBulletSpread, TestGame.Get(Game1.playerShip, "shipModel"));

                TestGame.Set(Game1.playerShip, "PowerUpBulletSpreadDurationMS", 1);
                game.Frames(1);
                Assert.Same(Game1.playerShipModel, TestGame.Get(Game1.playerShip, "shipModel"));
            }
        }
    }
}
