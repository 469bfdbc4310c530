/*
 * Models a projectile that moves by simple per-call integration, tracks its own age and leaves a
 * particle trail. The constructors copy the position, scale the direction by a speed and set a
 * 0.375-radius collision sphere. They differ in whether the shooter's velocity is added, whether a
 * lifetime is set and how wasShotByPlayer is decided. Update moves the bullet and its sphere, and
 * once more than 25 ms have passed since the last burst it adds two particles to one of three
 * shared particle systems on Game1.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace QuaternionGame
{
    public class Bullet
    {
        public Vector3 vPosition;
        /// <summary>
        /// Velocity is in world units per Update call, because Update adds it to the position
        /// without scaling by elapsed time.
        /// </summary>
        public Vector3 vVelocity;
        public Vector3 vAcceleration = Vector3.Zero;

        protected int damage;

        protected Model bulletModel;
        protected float speed;
        protected BoundingSphere collisionVolume;
        protected Matrix orientationOfBullet;

        /// <summary>
        /// A value of -1 means no lifetime, and needsToDie then always returns false; only the
        /// constructor with newTimeToLiveMs (default 4000) sets it.
        /// </summary>
        protected int timeToLiveMs = -1;
        protected int timeLived = 0;
        protected float bulletSize = 1;

        /// <summary>
        /// Starts far above timePerParticleCreation so the first Update emits a pair of trail
        /// particles at once.
        /// </summary>
        protected int timeSinceLastCreatedAParticle = 999999;
        protected int timePerParticleCreation = 25;

        bool wasShotByPlayer = false;

        /// <summary>
        /// Speed is fixed at 1, so velocity is the direction plus the shooter's velocity; no
        /// lifetime is set and wasShotByPlayer is set whatever the model.
        /// </summary>
        public Bullet(Model newBulletModel, Vector3 vBulletPosition, Vector3 vBulletDirection, Vector3 vVelocityOfShooter, Matrix startingOrientation, int newDamage = 10)
        {
            speed = 1;
            vPosition = new Vector3(vBulletPosition.X, vBulletPosition.Y, vBulletPosition.Z); // Was having issues with referencing. 
            vVelocity = new Vector3(vBulletDirection.X * speed, vBulletDirection.Y * speed, vBulletDirection.Z * speed); // Was having issues with referencing.
            vVelocity += vVelocityOfShooter;
            bulletModel = newBulletModel;
            damage = newDamage;
            collisionVolume = new BoundingSphere(vPosition, .375f);
            orientationOfBullet = startingOrientation;

            wasShotByPlayer = true;
        }


        public Bullet(Model newBulletModel, Vector3 vBulletPosition, Vector3 vBulletDirection, Vector3 vVelocityOfShooter, Matrix startingOrientation, float bulletSpeed, int newDamage = 10, int newTimeToLiveMs = 4000, float newBulletSize = 1)
        {
            // Only bullets built with Game1.redBulletModel get the player flag, which picks the
            // player trail in Update.
            if (newBulletModel == Game1.redBulletModel)
            {
                wasShotByPlayer = true;
            }
            speed = bulletSpeed;
            vPosition = new Vector3(vBulletPosition.X, vBulletPosition.Y, vBulletPosition.Z); // Was having issues with referencing.
            vVelocity = new Vector3(vBulletDirection.X * speed, vBulletDirection.Y * speed, vBulletDirection.Z * speed); // Was having issues with referencing.
            bulletSize = newBulletSize;
            bulletModel = newBulletModel;
            damage = newDamage;
            timeToLiveMs = newTimeToLiveMs;
            collisionVolume = new BoundingSphere(vPosition, .375f);
            orientationOfBullet = startingOrientation;
        }

        /**
         *  noVelocity=true means that the bullet does not inherit the velocity of the shooter.
         */
        public Bullet(Model newBulletModel, Vector3 vBulletPosition, Vector3 vBulletDirection, Vector3 vVelocityOfShooter, Matrix startingOrientation, float bulletSpeed, bool noVelocity, int newDamage = 10)
        {
            if (newBulletModel == Game1.redBulletModel)
            {
                wasShotByPlayer = true;
            }
            speed = bulletSpeed;
            vPosition = new Vector3(vBulletPosition.X, vBulletPosition.Y, vBulletPosition.Z); // Was having issues with referencing.
            vVelocity = new Vector3(vBulletDirection.X * speed, vBulletDirection.Y * speed, vBulletDirection.Z * speed); // Was having issues with referencing.
            // With noVelocity true, velocity is direction times speed alone: direction (0,0,1),
            // speed 2 and shooter velocity (1,0,0) give (0,0,2) instead of (1,0,2).
            if (!noVelocity)
                vVelocity += vVelocityOfShooter;
            bulletModel = newBulletModel;
            damage = newDamage;
            collisionVolume = new BoundingSphere(vPosition, .375f);
            orientationOfBullet = startingOrientation;
        }

        public virtual void Update(GameTime gameTime)
        {
            timeLived += Game1.currentGameTime.ElapsedGameTime.Milliseconds;

            timeSinceLastCreatedAParticle += Game1.currentGameTime.ElapsedGameTime.Milliseconds;

            // Acceleration is added before velocity moves the position, so a new acceleration
            // already affects this call's movement.
            vVelocity += vAcceleration;
            vPosition += vVelocity;

            collisionVolume.Center = vPosition;

            if (timeSinceLastCreatedAParticle > timePerParticleCreation)
            {

                // The type test keeps black-hole bullets out of the player branch even when they
                // are flagged as the player's; every other bullet falls through to the green enemy
                // trail.
                if (wasShotByPlayer && this is Bullet_BlackHole == false)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        Game1.playerBulletParticles.AddParticle(vPosition, vVelocity);
                    }
                }
                else if (this is Bullet_BlackHole)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        Game1.blackHoleBulletParticles.AddParticle(vPosition, vVelocity);
                    }
                }
                else
                {
                    for (int i = 0; i < 2; i++)
                    {
                        Game1.enemyBulletParticles_Green.AddParticle(vPosition, vVelocity);
                    }
                }
                // Resetting to zero drops any leftover time: with 16 ms frames the count goes 16,
                // then 32 > 25, so bursts come every 32 ms rather than every 25.
                timeSinceLastCreatedAParticle = 0;
            }
        }

        public void Draw(GameTime gameTime)
        {
            Game1.DrawModel(bulletModel, vPosition, orientationOfBullet, bulletSize, 1f, true);
        }

        /// <summary>
        /// The comparison is strict, so with a 4000 ms lifetime the bullet lives until its
        /// accumulated age passes 4000.
        /// </summary>
        public bool needsToDie()
        {
            if (timeToLiveMs == -1) return false;

            return timeLived > timeToLiveMs;
        }

        public virtual bool hasCollidedWith(BoundingSphere potentialCollisionObject)
        {
            if (collisionVolume.Intersects(potentialCollisionObject))
            {
                return true;
            }
            return false;
        }

        public BoundingSphere getCollisionVolume()
        {
            return collisionVolume;
        }

        public Vector3 getPosition()
        {
            return vPosition;
        }

        public int getDamage()
        {
            return damage;
        }

        /**
         * Bullets are considered to be out of bounds if they are out of sector border.
         */
        public bool isOutOfBounds()
        {
            // The bounds form a cube of half-width 300 around the origin, and a coordinate of
            // exactly ±300 still counts as inside.
            if (vPosition.X < -300f || vPosition.X > 300f
                    || vPosition.Y < -300f || vPosition.Y > 300f
                    || vPosition.Z < -300f || vPosition.Z > 300f)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Yaw about the Y axis from Atan2(dx, dz) of origin minus target; for example, a target
        /// one unit along -Z from the origin gives Atan2(0, 1) = 0.
        /// </summary>
        protected float ComputeYaw(ref Vector3 origin, ref Vector3 target)
        {
            return (float)Math.Atan2(origin.X - target.X, origin.Z - target.Z);
        }

        /// <summary>
        /// Elevation is the rise over the horizontal distance; a target 3 up and 4 away
        /// horizontally gives Atan2(3, 4), about 0.64 radians.
        /// </summary>
        protected float ComputePitch(ref Vector3 origin, ref Vector3 target)
        {
            return (float)Math.Atan2(target.Y - origin.Y, Math.Sqrt(Math.Pow(origin.X - target.X, 2) + Math.Pow(origin.Z - target.Z, 2)));
        }
    }
}
