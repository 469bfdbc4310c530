using System.Linq;
using Microsoft.Xna.Framework;

namespace QuaternionGame
{
    // This calss is used to create levels from the data given from it's constructor. It also has methods to remove all objects in the level, and create the level.

    public class Level
    {
        // This class keeps track of how many objects are supposed to be in the level. There should be a one to one ratio between the number of these instances and what's in the level.
        private int numberOfAsteroids;
        private int numberOfEnemyDroneShips;
        private int numberOfEnemyPulsarShips;
        private int numberOfBehemothShips;
        private int numberOfEnemyWaspShips;
        private int numberOfEnemyBlinkerShips;

        /// <summary>
        /// Only the asteroid and drone counts are required; every other ship kind defaults to zero.
        /// A zero or negative count spawns none of that kind.
        /// </summary>
        public Level(int newNumberOfAsteroids, int newNumberOfEnemyDroneShips, int newNumberOfEnemyPulsarShips = 0, int newNumberOfBehemothShips = 0, int newNumberOfEnemyWaspShips = 0, int newNumberOfEnemyBlinkerShips = 0)
        {
            numberOfAsteroids = newNumberOfAsteroids;
            numberOfEnemyDroneShips = newNumberOfEnemyDroneShips;
            numberOfEnemyPulsarShips = newNumberOfEnemyPulsarShips;
            numberOfBehemothShips = newNumberOfBehemothShips;
            numberOfEnemyWaspShips = newNumberOfEnemyWaspShips;
            numberOfEnemyBlinkerShips = newNumberOfEnemyBlinkerShips;
        }

        // Instantiates all the objects needed for this level and adds them to the list that will update and draw them
        public void launchLevel()
        {
            // Clearing first keeps a relaunch from stacking new objects onto leftovers of the
            // previous level. It also hides the particle systems, so they must be shown again
            // after this call, not before.
            clearLevel();

            Game1.blackHoleCenterParticles.Visible = true;
            Game1.blackHoleFlareParticles.Visible = true;
            Game1.asteroidExplosionParticles.Visible = true;
            Game1.explosionParticles.Visible = true;

            Game1.playerShip.resetShip();

            // Every enemy kind goes into the one enemyShipsInPlay list, so completion waits on all
            // of them together.
            for (int i = 0; i < numberOfEnemyDroneShips; i++)
                Game1.enemyShipsInPlay.Add(new EnemyShip(Game1.mEnemyShip_Drone));

            // The parameterless constructor picks a random model at scale 3 and keeps the spawn at
            // least 15 units from the origin.
            for (int i = 0; i < numberOfAsteroids; i++)
                Game1.asteroidsInPlay.Add(new Asteroid());

            for (int i = 0; i < numberOfEnemyPulsarShips; i++)
                Game1.enemyShipsInPlay.Add(new PulsarShip(Game1.mEnemyShip_Pulsar));

            for (int i = 0; i < numberOfBehemothShips; i++)
                Game1.enemyShipsInPlay.Add(new BehemothShip(Game1.mEnemyShip_Behemoth));

            for (int i = 0; i < numberOfEnemyWaspShips; i++)
                 Game1.enemyShipsInPlay.Add(new WaspShip(Game1.mEnemyShip_Wasp));

            for (int i = 0; i < numberOfEnemyBlinkerShips; i++)
                 Game1.enemyShipsInPlay.Add(new BlinkerShip());
        }

        // This method removes all game objects from their corresponding game object lists
        public static void clearLevel()
        {
            // Both the in-play and to-delete lists are emptied so that removals queued in the
            // previous level cannot act on objects of the next one.
            Game1.playerShip.clearPowerUps();

            Game1.playerBulletsInPlay.Clear();
            Game1.playerBulletsToDelete.Clear();
            Game1.asteroidsInPlay.Clear();
            Game1.asteroidsToDelete.Clear();
            Game1.enemyShipsInPlay.Clear();
            Game1.enemyShipsToDelete.Clear();
            Game1.enemyBulletsInPlay.Clear();
            Game1.enemyBulletsToDelete.Clear();
            Game1.blackHolesInPlay.Clear();
            Game1.blackHolesToDelete.Clear();

            Game1.blackHoleCenterParticles.Visible = false;
            Game1.blackHoleFlareParticles.Visible = false;
            Game1.asteroidExplosionParticles.Visible = false;
            Game1.explosionParticles.Visible = false;

            Game1.powerUpsInPlay.Clear();
            Game1.powerUpsToDelete.Clear();
            Game1.sparksInPlay.Clear();
            Game1.sparksToDelete.Clear();
            Game1.enemyHomingMinesInPlay.Clear();
            Game1.enemyHomingMinesToDelete.Clear();
        }

        // A Level is completed if there are no asteroids and enemy ships left in play
        public bool isLevelCompleted()
        {
            // Bullets, black holes, power-ups, sparks and mines do not hold a level open. A level
            // built with no asteroids and no enemy ships counts as completed right after launch.
            if (Game1.asteroidsInPlay.Count == 0 && Game1.enemyShipsInPlay.Count == 0)
                return true;
            return false;
        }

        // Self explanatory

        public int getNumberOfAsteroids()
        {
            // These getters return the configured counts, not how many objects are still in play.
            return numberOfAsteroids;
        }

        public int getNumberOfEnemyDroneShips()
        {
            return numberOfEnemyDroneShips;
        }

        public int getNumberOfEnemyPulsarShips()
        {
            return numberOfEnemyPulsarShips;
        }

        public int getNumberOfBehemothShips()
        {
            return numberOfBehemothShips;
        }

        public int getNumberOfEnemyWaspShips()
        {
            return numberOfEnemyWaspShips;
        }

        public int getNumberOfEnemyBlinkerShips()
        {
            return numberOfEnemyBlinkerShips;
        }
    }
}
