/*
 * Models a temporary singularity that, on each Update, pulls enemy bullets, enemy ships, asteroids
 * and homing mines toward itself with an inverse-square pull, and queues any of them touching its
 * collision volume for removal while spraying flare particles. Construction clears the speed-limit
 * flag on enemy ships already in play. On expiry the hole queues itself in
 * Game1.blackHolesToDelete, restores asteroid speeds, and re-limits and damps enemy ships. All
 * removals go through Game1's ToDelete lists rather than the InPlay lists being iterated. Draw,
 * not Update, drives the periodic center-particle bursts.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Particle3DSample;

namespace QuaternionGame
{
    public class BlackHole : Entity
    {
        protected int maxLifeTimeMs;
        protected int currentLifeMs;
        /// <summary>
        /// Scales the inverse-square pull: at a distance of 10 the velocity change per Update is
        /// 200 / 100 = 2 units.
        /// </summary>
        protected float blackHoleStrength = 200.0f;
        protected int timeBetweenBlackHoleCenterBurstsMs = 250;
        /// <summary>
        /// Starts above the 250 ms interval so the first Draw call fires a burst at once.
        /// </summary>
        protected int timeSinceLastBlackHoleCenterBurstMs = (250 + 1);

        public BlackHole(Vector3 startingPosition, Vector3 startingVelocity, int startinglifeTimeMs = 6000)
            : base(startingPosition, startingVelocity, 10.0f)
        {
            maxLifeTimeMs = startinglifeTimeMs;
            currentLifeMs = 0;

            // Only ships in play now lose their limit; ships spawned later keep their speed limit.
            foreach (EnemyShip currentEnemy in Game1.enemyShipsInPlay)
            {
                currentEnemy.isSpeedLimitEnabled = false;
            }
        }

        public virtual void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Lifetime counts only Update calls, adding each frame's elapsed milliseconds.
            currentLifeMs += gameTime.ElapsedGameTime.Milliseconds;

            // The comparison is strictly greater: with the 6000 ms default and 16 ms frames,
            // expiry triggers on the frame that reaches 6016 ms. Gravity and absorption below
            // still run on that final frame.
            if (currentLifeMs > maxLifeTimeMs)
            {
                //time to die!
                Game1.blackHolesToDelete.Add(this);

                foreach (Asteroid currentAsteroid in Game1.asteroidsInPlay)
                {
                    currentAsteroid.restoreInitialSpeed();
                }

                foreach (EnemyShip currentEnemy in Game1.enemyShipsInPlay)
                {
                    currentEnemy.isSpeedLimitEnabled = true;
                    // Cuts each ship's speed to a tenth, so a velocity of (30, 0, 0) becomes (3,
                    // 0, 0); PulsarShip instances are stopped outright.
                    currentEnemy.vVelocity *= 0.1f;
                    if (currentEnemy is PulsarShip)
                    {
                        currentEnemy.vVelocity = Vector3.Zero;
                    }
                }
            }

            assertGravity();

            destroyObjects();
        }

        public virtual void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            // The timer advances per Draw call, so bursts follow drawing: five particles roughly
            // every 250 ms.
            timeSinceLastBlackHoleCenterBurstMs += gameTime.ElapsedGameTime.Milliseconds;

            if (timeSinceLastBlackHoleCenterBurstMs > timeBetweenBlackHoleCenterBurstsMs)
            {
                for (int i = 0; i < 5; i++)
                {
                    Game1.blackHoleCenterParticles.AddParticle(vPosition, vVelocity);
                }
                timeSinceLastBlackHoleCenterBurstMs = 0;
            }
        }

        /// <summary>
        /// The pull is added straight to velocity on each call, not scaled by elapsed time; player
        /// bullets are left untouched.
        /// </summary>
        public void assertGravity()
        {
            //affects enemy bullets, enemy ships, asteroids, and homing mines.
            foreach (Bullet currentBullet in Game1.enemyBulletsInPlay)
            { currentBullet.vVelocity += forceOfGravityOn(currentBullet.vPosition); }
            foreach (EnemyShip currentObject in Game1.enemyShipsInPlay)
            { currentObject.vVelocity += forceOfGravityOn(currentObject.vPosition); }
            foreach (Asteroid currentObject in Game1.asteroidsInPlay)
            { currentObject.vVelocity += forceOfGravityOn(currentObject.vPosition); }
            foreach (HomingMine currentObject in Game1.enemyHomingMinesInPlay)
            { currentObject.vVelocity += forceOfGravityOn(currentObject.vPosition); }
        }

        public void destroyObjects()
        {
            foreach (Bullet currentBullet in Game1.playerBulletsInPlay)
            {
                // A hit queues the object for deletion and emits 20 flare particles at the hole's
                // own position and velocity; the same pattern repeats for every category below.
                if (currentBullet.hasCollidedWith(collisionVolume))
                {
                    Game1.playerBulletsToDelete.Add(currentBullet);
                    //flare burst at the black hole's position and velocity.
                    for (int i = 0; i < 20; i++)
                    {
                        Game1.blackHoleFlareParticles.AddParticle(vPosition, vVelocity);
                    }
                }
            }
            foreach (Bullet currentBullet in Game1.enemyBulletsInPlay)
            {
                if (currentBullet.hasCollidedWith(collisionVolume))
                {
                    Game1.enemyBulletsToDelete.Add(currentBullet);
                    //flare burst at the black hole's position and velocity.
                    for (int i = 0; i < 20; i++)
                    {
                        Game1.blackHoleFlareParticles.AddParticle(vPosition, vVelocity);
                    }
                }
            }

            foreach (EnemyShip currentObject in Game1.enemyShipsInPlay)
            {
                if (currentObject.hasCollidedWith(collisionVolume))
                {
                    Game1.enemyShipsToDelete.Add(currentObject);
                    //flare burst at the black hole's position and velocity.
                    for (int i = 0; i < 20; i++)
                    {
                        Game1.blackHoleFlareParticles.AddParticle(vPosition, vVelocity);
                    }
                }
            }
            foreach (Asteroid currentObject in Game1.asteroidsInPlay)
            {
                if (currentObject.hasCollidedWith(collisionVolume))
                {
                    Game1.asteroidsToDelete.Add(currentObject);
                    //flare burst at the black hole's position and velocity.
                    for (int i = 0; i < 20; i++)
                    {
                        Game1.blackHoleFlareParticles.AddParticle(vPosition, vVelocity);
                    }
                }
            }
            foreach (HomingMine currentObject in Game1.enemyHomingMinesInPlay)
            {
                if (currentObject.hasCollidedWith(collisionVolume))
                {
                    Game1.enemyHomingMinesToDelete.Add(currentObject);
                    //flare burst at the black hole's position and velocity.
                    for (int i = 0; i < 20; i++)
                    {
                        Game1.blackHoleFlareParticles.AddParticle(vPosition, vVelocity);
                    }
                }
            }
        }

        protected Vector3 forceOfGravityOn(Vector3 positionOfAffectedEntity)
        {
            //gravity decreases with the square of the distance as an object moves away from the black hole.
            //the amount of time an entity is under the influence of the singularity should not greatly affect how much it moves
            Vector3 accel = getDirectionToTarget(vPosition, positionOfAffectedEntity);
            // This is the inverse-square falloff: at distance 5 the unit direction is scaled by 1
            // / 25, then by strength 200, giving a pull of 8.
            accel *= 1.0f / ((float)Math.Pow(Vector3.Distance(vPosition, positionOfAffectedEntity), 2.0f));
            accel *= blackHoleStrength;
            return accel;
        }


        /// <summary>
        /// Returns the unit vector from source toward target; forceOfGravityOn passes the hole as
        /// target, so the pull points at the hole.
        /// </summary>
        protected Vector3 getDirectionToTarget(Vector3 target, Vector3 source)
        {
            return Vector3.Normalize(target - source);
        }
    }
}
