/*
 * Player projectile that flies for just over a second, then spawns a 2000 ms BlackHole at its
 * current position with zero velocity and queues itself for deletion.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace QuaternionGame
{
    class Bullet_BlackHole : Bullet
    {
        protected int numberOfSplits;
        protected int timeSinceBulletFiredMS = 0;
        protected int timeForBlackHoleSpawnMS = 1000;

        public Bullet_BlackHole(Model newBulletModel, Vector3 vBulletPosition, Vector3 vBulletDirection, Vector3 vVelocityOfShooter, Matrix startingOrientation, int newDamage = 10)
            : base(newBulletModel, vBulletPosition, vBulletDirection, vVelocityOfShooter, startingOrientation, newDamage)
        {
            // Replaces whichever model was passed in with the shared black-hole bullet model.
            bulletModel = Game1.blackHoleBulletModel;
            Game1.blackHoleSound.Play();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // The timer reads Game1.currentGameTime rather than the gameTime argument.
            timeSinceBulletFiredMS += Game1.currentGameTime.ElapsedGameTime.Milliseconds;

            if (timeSinceBulletFiredMS > timeForBlackHoleSpawnMS)
            {
                Game1.blackHolesInPlay.Add(new BlackHole(vPosition, Vector3.Zero, 2000));
                Game1.playerBulletsToDelete.Add(this);
            }
        }

        /// <summary>
        /// Always false, so this bullet never registers hits, including the absorption check in
        /// BlackHole.destroyObjects.
        /// </summary>
        public override bool hasCollidedWith(BoundingSphere potentialCollisionObject)
        {
            return (false);
        }
    }
}
