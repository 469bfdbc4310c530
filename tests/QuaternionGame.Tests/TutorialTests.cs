/*
 * Walks the tutorial pop-ups from the first click through to the end, advancing each by a button
 * click, a key, reaching the beacon, destroying asteroids, picking up a power-up, or provoking and
 * hitting the drone. Skipping the tutorial with T is tested on its own. Click presses the tutorial
 * button and checks which pop-up follows.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace QuaternionGame.Tests
{
    public class TutorialTests
    {
        static void Click(TestGame game, int expectedPopUp)
        {
            TestGame.Click(Game1.tutorialButton);
            Assert.Equal(expectedPopUp, Game1.currentTutorialPopUp);
        }

        [Fact]
        public void ThePopUpsAdvanceOnClicksKeysTheBeaconHitsThePickUpAndTheDrone()
        {
            using (TestGame game = new TestGame())
            {
                game.PlayGame();
                Assert.Contains(Game1.tutorialButton, game.Components);
                Click(game, 2);
                // W moves the tutorial to pop-up 3 and S moves it to pop-up 4; each step needs
                // only one frame.
                game.Frames(1, Keys.W);
                Assert.Equal(3, Game1.currentTutorialPopUp);
                game.Frames(1, Keys.S);
                Assert.Equal(4, Game1.currentTutorialPopUp);
                Click(game, 5); Click(game, 6); Click(game, 7);

                // Moving the ship onto the beacon is expected to move the tutorial to pop-up 8.
                Game1.playerShip.setPosition(((PlaceableObject)TestGame.Get(game, "tutorialBeacon")).getPosition());
                game.Frames(1);
                Assert.Equal(8, Game1.currentTutorialPopUp);
                Click(game, 9);

                // The first asteroid splits; both halves must go before pop-up 11.
                game.Shoot(Game1.asteroidsInPlay[0].getPosition());
                Assert.Equal(10, Game1.currentTutorialPopUp);
                Assert.Equal(2, Game1.asteroidsInPlay.Count);
                game.Shoot(Game1.asteroidsInPlay[0].getPosition());
                Assert.Equal(10, Game1.currentTutorialPopUp);
                game.Shoot(Game1.asteroidsInPlay[0].getPosition());
                Assert.Equal(11, Game1.currentTutorialPopUp);
                Click(game, 12);

                // Destroying the next asteroid is expected to move the tutorial to pop-up 13 and
                // leave a power-up, which the ship is then moved onto.
                game.Shoot(Game1.asteroidsInPlay[0].getPosition());
                Assert.Equal(13, Game1.currentTutorialPopUp);
                Game1.playerShip.setPosition((Vector3)TestGame.Get(Game1.powerUpsInPlay[0], "vPosition"));
                game.Frames(1);
                Assert.Equal(14, Game1.currentTutorialPopUp);

                // Shooting repeats until the pop-up leaves 14, up to ten times, because splits
                // make the number of hits needed vary.
                for (int i = 0; i < 10 && Game1.currentTutorialPopUp == 14; i++)
                    game.Shoot(Game1.asteroidsInPlay[0].getPosition());
                Assert.Equal(15, Game1.currentTutorialPopUp);
                Click(game, 16);

                game.Frames(1);
                // One empty frame after pop-up 16 should put one enemy in play. Forcing its aggro
                // should lead to pop-up 17, and hitting it should lead to pop-up 18.
                Assert.Single(Game1.enemyShipsInPlay);
                Game1.enemyShipsInPlay[0].aggro();
                game.Frames(1);
                Assert.Equal(17, Game1.currentTutorialPopUp);
                game.Shoot(Game1.enemyShipsInPlay[0].getPosition());
                game.Frames(1);
                Assert.Equal(18, Game1.currentTutorialPopUp);

                // Clicking on the last pop-up is expected to end tutorial mode and remove the
                // tutorial button.
                TestGame.Click(Game1.tutorialButton);
                Assert.False(Game1.inTutorialMode);
                Assert.DoesNotContain(Game1.tutorialButton, game.Components);
            }
        }

        [Fact]
        public void TSkipsTheTutorial()
        {
            using (TestGame game = new TestGame())
            {
                game.PlayGame();
                // A single frame of T is expected to end the tutorial and remove its button.
                game.Frames(1, Keys.T);
                Assert.False(Game1.inTutorialMode);
                Assert.DoesNotContain(Game1.tutorialButton, game.Components);
            }
        }
    }
}
