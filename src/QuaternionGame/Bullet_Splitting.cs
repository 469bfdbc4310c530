/*
 * Implements a bullet that, once an interval passes, replaces itself with four child bullets
 * fanned out to its right, left, up and down, each with one fewer split. Update times the interval
 * using the shared Game1.currentGameTime. It queues children in Game1.playerBulletsToAdd and
 * itself in Game1.playerBulletsToDelete instead of editing a collection directly. With the default
 * of 2 splits, one bullet becomes 4 and then 16, and those 16 are removed after one more interval
 * without splitting.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace QuaternionGame
{
    public class Bullet_Splitting : Bullet
    {
        /// <summary>
        /// The number of times the bullet should split when it hits the timer
        /// </summary>
        protected int numberOfSplits;
        /// <summary>
        /// Milliseconds gathered since creation or since the last interval ended, compared against
        /// timePerSplitMs.
        /// </summary>
        protected int timeSinceLastSplitMs = 0;

        protected int timePerSplitMs = 1000;

        /// <summary>
        /// Children are built through this constructor with Vector3.Zero for vVelocityOfShooter and
        /// the parent's damage.
        /// </summary>
        public Bullet_Splitting(Model newBulletModel, Vector3 vBulletPosition, Vector3 vBulletDirection, Vector3 vVelocityOfShooter, Matrix startingOrientation, 
            int newDamage = 10, int numberOfSplitsRemaining = 2)
            : base(newBulletModel, vBulletPosition, vBulletDirection , vVelocityOfShooter, startingOrientation, newDamage)
        {
            numberOfSplits = numberOfSplitsRemaining;
        }

        /// <summary>
        /// Allows the game component to update itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // Reads the shared game time rather than the gameTime argument, and Milliseconds is
            // only the 0 to 999 millisecond part of the elapsed TimeSpan.
            timeSinceLastSplitMs += Game1.currentGameTime.ElapsedGameTime.Milliseconds;
            // The test is strictly greater, so more than 1000 ms must build up before anything
            // happens.
            if (timeSinceLastSplitMs > timePerSplitMs)
            {
                if (numberOfSplits > 0)
                {
                    // Each direction is the midpoint of the current velocity and an orientation
                    // axis, so velocity (0,0,-10) with Right (1,0,0) gives (0.5,0,-5).
                    Vector3 newDir1 = Vector3.Lerp(vVelocity, orientationOfBullet.Right, 0.5f);
                    Vector3 newDir2 = Vector3.Lerp(vVelocity, orientationOfBullet.Left, 0.5f);
                    Vector3 newDir3 = Vector3.Lerp(vVelocity, orientationOfBullet.Up, 0.5f);
                    Vector3 newDir4 = Vector3.Lerp(vVelocity, orientationOfBullet.Down, 0.5f);

                    // The side children get quarter turns about the bullet's Up axis, and the
                    // upper and lower children get quarter turns about its Forward axis.
                    Matrix newOrientation1 = orientationOfBullet * Matrix.CreateFromAxisAngle(orientationOfBullet.Up, MathHelper.ToRadians(90));
                    Matrix newOrientation2 = orientationOfBullet * Matrix.CreateFromAxisAngle(orientationOfBullet.Up, MathHelper.ToRadians(-90));
                    Matrix newOrientation3 = orientationOfBullet * Matrix.CreateFromAxisAngle(orientationOfBullet.Forward, MathHelper.ToRadians(90));
                    Matrix newOrientation4 = orientationOfBullet * Matrix.CreateFromAxisAngle(orientationOfBullet.Forward, MathHelper.ToRadians(-90));


                    Game1.playerBulletsToAdd.Add(new Bullet_Splitting(bulletModel, vPosition, newDir1, Vector3.Zero, newOrientation1, damage, this.numberOfSplits - 1));
                    Game1.playerBulletsToAdd.Add(new Bullet_Splitting(bulletModel, vPosition, newDir2, Vector3.Zero, newOrientation2, damage, this.numberOfSplits - 1));
                    Game1.playerBulletsToAdd.Add(new Bullet_Splitting(bulletModel, vPosition, newDir3, Vector3.Zero, newOrientation3, damage, this.numberOfSplits - 1));
                    Game1.playerBulletsToAdd.Add(new Bullet_Splitting(bulletModel, vPosition, newDir4, Vector3.Zero, newOrientation4, damage, this.numberOfSplits - 1));

                    Game1.playerBulletsToDelete.Add(this);
                    // Zeroing the count keeps this bullet from splitting again if it still updates
                    // before removal.
                    this.numberOfSplits = 0;
                }
                // This runs whether or not a split happened, so a bullet with no splits left
                // simply expires after one interval.
                timeSinceLastSplitMs = 0;
                Game1.playerBulletsToDelete.Add(this);
            }
        }

    }
}
