/*
 * Tests flight controls through TestGame.Frames, which holds the given keys for a number of frames
 * and then releases them all. The tests cover movement and turning, the speed limit, the reset
 * keys, pitch inversion, firing, bullet removal past the bounds, the guns locking out of bounds,
 * and camera switching.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace QuaternionGame.Tests
{
    public class FlightTests
    {
        [Fact]
        public void HeldKeysMoveAndTurnTheShipWithinItsSpeedLimit()
        {
            using (TestGame game = new TestGame())
            {
                game.PlayGame();
                // After 60 frames of W and D, the ship should have moved toward negative Z. The Z
                // and X speeds should each be between 0.2 and 0.3 in size, which is below any
                // runaway growth.
                game.Frames(60, Keys.W, Keys.D);
                Vector3 velocity = Game1.playerShip.getVelocity();
                Assert.True(Game1.playerShip.getPosition().Z < -1);
                Assert.InRange(velocity.Z, -0.3f, -0.2f);
                Assert.InRange(velocity.X, 0.2f, 0.3f);

                game.Frames(10, Keys.Left);
                Assert.True(Game1.playerShip.getFrontVector().X < -0.1f);
                // NumPad2 and X held for one frame, then an empty frame, are expected to restore
                // the starting heading (0, 0, -1) and stop the ship.
                game.Frames(1, Keys.NumPad2, Keys.X);
                game.Frames(1);
                Assert.Equal(new Vector3(0, 0, -1), Game1.playerShip.getFrontVector());
                Assert.Equal(Vector3.Zero, Game1.playerShip.getVelocity());

                // One press of P from the default is expected to invert pitch.
                game.Frames(1, Keys.P);
                Assert.True(Game1.arePitchControlsInverted);
            }
        }

        [Fact]
        public void SpaceFiresBulletsThatLeavePlayPastTheBoundsWhereTheGunsLock()
        {
            using (TestGame game = new TestGame())
            {
                game.PlayGame();
                game.Frames(1, Keys.Space);
                Assert.Single(Game1.playerBulletsInPlay);

                // The bullet is moved to z = -301, just past the 300 bound, and is expected to be
                // gone after the next frame.
                Game1.playerBulletsInPlay[0].vPosition = new Vector3(0, 0, -301);
                game.Frames(1);
                Assert.Empty(Game1.playerBulletsInPlay);

                // At z = 301 the ship is out of bounds, so 20 frames of Space are expected to fire
                // nothing.
                Game1.playerShip.setPosition(new Vector3(0, 0, 301));
                game.Frames(20, Keys.Space);
                Assert.True(Game1.playerShip.isOutOfBounds());
                Assert.Empty(Game1.playerBulletsInPlay);
            }
        }

        [Fact]
        public void FunctionKeysSwitchTheCamera()
        {
            using (TestGame game = new TestGame())
            {
                game.PlayGame();
                // Play starts in third person; F1, F2 and F3 are expected to select first-person,
                // fixed and third-person in that order.
                Assert.Equal(Game1.CameraModes.ThirdPerson, Game1.currentCameraMode);
                game.Frames(1, Keys.F1);
                Assert.Equal(Game1.CameraModes.FirstPerson, Game1.currentCameraMode);
                game.Frames(1, Keys.F2);
                Assert.Equal(Game1.CameraModes.Fixed, Game1.currentCameraMode);
                game.Frames(1, Keys.F3);
                Assert.Equal(Game1.CameraModes.ThirdPerson, Game1.currentCameraMode);
            }
        }
    }
}
