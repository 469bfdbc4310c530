/*
 * Tests the game's starting state (menu, loaded content, menu ships and buttons) and the cap and
 * expiry of particle systems.
 */
using System.Collections;
using System.Linq;
using Microsoft.Xna.Framework;
using Particle3DSample;
using Xunit;

namespace QuaternionGame.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheGameStartsOnTheMenuWithItsContentAndButtons()
        {
            using (TestGame game = new TestGame())
            {
                Assert.Equal("Menu", game.State);
                Assert.NotNull(Game1.myFont);
                Assert.NotNull(Game1.playerShipModel);
                // The menu is expected to show 45 enemy ships.
                Assert.Equal(45, Game1.enemyShipsInMenu.Count);
                string[] buttons = game.Components.OfType<Button>().Select(b => (string)TestGame.Get(b, "sButtonName")).ToArray();
                // Button names are read in component order, so the order of the expected array
                // matters as well as its contents.
                Assert.Equal(new[] { "Play Game", "Exit", "Controls", "Credits" }, buttons);
            }
        }

        /// <summary>
        /// Reads the private particle list of a ParticleSystem through reflection and returns its
        /// count.
        /// </summary>
        static int Count(ParticleSystem system) => ((ICollection)TestGame.Get(system, "particles")).Count;

        [Fact]
        public void ParticlesAreCappedAndExpireAfterTheirLife()
        {
            using (TestGame game = new TestGame())
            {
                // The black-hole flare system holds at most 20 particles, each living at most 0.5 s.
                ParticleSystem flares = Game1.blackHoleFlareParticles;
                for (int i = 0; i < 30; i++)
                    flares.AddParticle(Vector3.Zero, Vector3.Zero);
                Assert.Equal(20, Count(flares));

                flares.Update(new GameTime(System.TimeSpan.Zero, System.TimeSpan.FromSeconds(0.2)));
                // After 0.2 s some particles may have expired, because randomness shortens their
                // lives, but not all of them.
                Assert.InRange(Count(flares), 1, 20);
                // The extra 0.31 s brings every age to 0.51 s, past the 0.5 s maximum life, so all
                // particles are removed.
                flares.Update(new GameTime(System.TimeSpan.Zero, System.TimeSpan.FromSeconds(0.31)));
                Assert.Equal(0, Count(flares));
            }
        }
    }
}
