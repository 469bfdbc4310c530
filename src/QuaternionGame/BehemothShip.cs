/*
 * Drives a large, slow enemy ship through a per-frame Update that does not call the base EnemyShip
 * update. Each frame it works out the pitch and yaw toward the player and latches aggression once
 * the player comes within range. It also advances its damage, mine and gun timers. While
 * aggressive it launches homing mines on a random timer and fires a fifteen-bullet volley when
 * facing the player; otherwise it turns toward the player. It ends by wrapping its angles and
 * rebuilding its axes, rotation matrix and collision sphere, and the next volley is placed along
 * those axes.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace QuaternionGame {
    public class BehemothShip : EnemyShip {
        /// <summary>
        /// Counts up every frame, even before aggression, so a mine can launch as soon as the ship
        /// turns aggressive if more than the rate has already passed.
        /// </summary>
        private int timeSinceLastFiredHomingMineMs = 0;
        /// <summary>
        /// Starts at five seconds; after each launch it is redrawn between 5000 and 15000 ms
        /// inclusive.
        /// </summary>
        private int homingMineFireRateMs = 5000;

        /// <summary>
        /// Uses fixed health and collision size; Update moves the sphere's centre to vPosition
        /// every frame.
        /// </summary>
        public BehemothShip( Model newShipModel ) : base( newShipModel ) {
            aggroRange = 100;
            speedOfRotation = 0.01f;
            maxHealth = 750;
            health = maxHealth;
            modelSizeIn3DSMax2012 = 16;
            collisionVolume = new BoundingSphere( vPosition, modelSizeIn3DSMax2012 );
            isPlayerShip = false;
        }

        /// <summary>
        /// Same set-up as the other constructor, but it turns more slowly and places the ship at
        /// newPosition.
        /// </summary>
        public BehemothShip( Model newShipModel, Vector3 newPosition ) : base( newShipModel ) {
            aggroRange = 100;
            speedOfRotation = 0.008f;
            maxHealth = 750;
            health = maxHealth;
            modelSizeIn3DSMax2012 = 16;
            collisionVolume = new BoundingSphere( vPosition, modelSizeIn3DSMax2012 );
            vPosition = newPosition;
            isPlayerShip = false;
        }

        public override void Update( GameTime gameTime ) {
            // Offset from this ship to the player; the angles below come from the current front
            // vector and this offset, and turnToFace uses them when the ship is not facing the
            // player.
            Vector3 v3ToPlayer = Game1.playerShip.getPosition() - vPosition;

            requiredPitchToFacePlayer = ComputePitch( ref vFront, ref v3ToPlayer );
            requiredYawToFacePlayer = ComputeYaw( ref vFront, ref v3ToPlayer );

            // Aggression is latched: this method sets the flag but never clears it, so leaving
            // aggroRange does not stop the attack.
            if ( Vector3.Distance( Game1.playerShip.getPosition(), vPosition ) < aggroRange ) {
                hasAggroedThePlayer = true;
            }

            // The damage flag clears on the first frame after the counter passes 500 ms; the
            // counter is reset only at that moment.
            timeSinceLastTookDamageMs += Game1.currentGameTime.ElapsedGameTime.Milliseconds;
            if ( timeSinceLastTookDamageMs > 500 && recentlyTookDamage ) {
                recentlyTookDamage = false;
                timeSinceLastTookDamageMs = 0;
            }

            timeSinceLastDirectionChange += Game1.currentGameTime.ElapsedGameTime.Milliseconds;
            timeSinceLastFiredHomingMineMs += Game1.currentGameTime.ElapsedGameTime.Milliseconds;

            if ( hasAggroedThePlayer ) {
                if ( timeSinceLastFiredHomingMineMs > homingMineFireRateMs && hasAggroedThePlayer ) {
                    // The mine starts at this ship's position; Random.Next excludes its upper
                    // bound, so 15001 allows intervals up to 15000 ms.
                    Game1.enemyHomingMinesInPlay.Add( new HomingMine( Game1.mHomingMine, vPosition ) );
                    timeSinceLastFiredHomingMineMs = 0;
                    homingMineFireRateMs = Game1.randomNumberGenerator.Next( 5000, 15001 );
                }

                if ( isFacingPlayer() ) {
                    // The gun timer runs only while the ship faces the player, so time spent
                    // turning does not count toward the next volley.
                    timeSinceLastFired += Game1.currentGameTime.ElapsedGameTime.Milliseconds;
                    // if ship is ready to fire, fire a volley of 15 bullets
                    if ( timeSinceLastFired >= fireRateMs && isFacingPlayer() && hasAggroedThePlayer ) {
                        Game1.laserSound.Play();

                        // One aim direction, computed from the player's position and velocity,
                        // this ship's position and the bullet speed, is shared by the volley.
                        Vector3 leadDirection = leadTarget( Game1.playerShip.getPosition(), Game1.playerShip.getVelocity(), vPosition, bulletSpeed );

                        // The volley is a 3 by 5 grid: a middle, top and bottom row, each with
                        // bullets at 0, 1 and 2 right-vector steps to either side; all 15 take the
                        // ship's velocity and rotation.
                        Game1.enemyBulletsInPlay.Add( new Bullet( Game1.blueBulletModel, vPosition,
                                                             leadDirection, vVelocity, mShipRotation, bulletSpeed, true, 10 ) );

                        Game1.enemyBulletsInPlay.Add( new Bullet( Game1.blueBulletModel, vPosition + vRight,
                                                             leadDirection, vVelocity, mShipRotation, bulletSpeed, true, 10 ) );

                        Game1.enemyBulletsInPlay.Add( new Bullet( Game1.blueBulletModel, vPosition + vLeft,
                                                             leadDirection, vVelocity, mShipRotation, bulletSpeed, true, 10 ) );

                        // The outer columns bend their direction by 0.01 of the side vector and
                        // renormalise, so those bullets spread slightly apart while the inner
                        // three fly parallel.
                        Game1.enemyBulletsInPlay.Add( new Bullet( Game1.blueBulletModel, vPosition + vRight * 2,
                                                             Vector3.Normalize( leadDirection + ( vRight * ( 0.01f ) ) ), vVelocity, mShipRotation, bulletSpeed, true, 10 ) );

                        Game1.enemyBulletsInPlay.Add( new Bullet( Game1.blueBulletModel, vPosition + vLeft * 2,
                                                             Vector3.Normalize( leadDirection + ( vLeft * ( 0.01f ) ) ), vVelocity, mShipRotation, bulletSpeed, true, 10 ) );

                        Game1.enemyBulletsInPlay.Add( new Bullet( Game1.blueBulletModel, vPosition + vTop,
                                                             leadDirection, vVelocity, mShipRotation, bulletSpeed, true, 10 ) );

                        Game1.enemyBulletsInPlay.Add( new Bullet( Game1.blueBulletModel, vPosition + vTop + vRight,
                                                             leadDirection, vVelocity, mShipRotation, bulletSpeed, true, 10 ) );

                        Game1.enemyBulletsInPlay.Add( new Bullet( Game1.blueBulletModel, vPosition + vTop + vLeft,
                                                             leadDirection, vVelocity, mShipRotation, bulletSpeed, true, 10 ) );

                        Game1.enemyBulletsInPlay.Add( new Bullet( Game1.blueBulletModel, vPosition + vTop + vRight * 2,
                                                             Vector3.Normalize( leadDirection + ( vRight * ( 0.01f ) ) ), vVelocity, mShipRotation, bulletSpeed, true, 10 ) );

                        Game1.enemyBulletsInPlay.Add( new Bullet( Game1.blueBulletModel, vPosition + vTop + vLeft * 2,
                                                             Vector3.Normalize( leadDirection + ( vLeft * ( 0.01f ) ) ), vVelocity, mShipRotation, bulletSpeed, true, 10 ) );

                        Game1.enemyBulletsInPlay.Add( new Bullet( Game1.blueBulletModel, vPosition + vBottom,
                                                             leadDirection, vVelocity, mShipRotation, bulletSpeed, true, 10 ) );

                        Game1.enemyBulletsInPlay.Add( new Bullet( Game1.blueBulletModel, vPosition + vBottom + vRight,
                                                             leadDirection, vVelocity, mShipRotation, bulletSpeed, true, 10 ) );

                        Game1.enemyBulletsInPlay.Add( new Bullet( Game1.blueBulletModel, vPosition + vBottom + vLeft,
                                                             leadDirection, vVelocity, mShipRotation, bulletSpeed, true, 10 ) );

                        Game1.enemyBulletsInPlay.Add( new Bullet( Game1.blueBulletModel, vPosition + vBottom + vRight * 2,
                                                             Vector3.Normalize( leadDirection + ( vRight * ( 0.01f ) ) ), vVelocity, mShipRotation, bulletSpeed, true, 10 ) );

                        Game1.enemyBulletsInPlay.Add( new Bullet( Game1.blueBulletModel, vPosition + vBottom + vLeft * 2,
                                                             Vector3.Normalize( leadDirection + ( vLeft * ( 0.01f ) ) ), vVelocity, mShipRotation, bulletSpeed, true, 10 ) );

                        timeSinceLastFired = 0;
                        // The next gun delay is drawn from fireRateMin to fireRateMax inclusive,
                        // hence the +1.
                        fireRateMs = Game1.randomNumberGenerator.Next( fireRateMin, fireRateMax + 1 );
                    }

                }
                else {
                    // Turns toward the angles computed at the top of this method instead of
                    // firing.
                    turnToFace( requiredPitchToFacePlayer, requiredYawToFacePlayer, 0.0001f );
                }
            }

            // convert radians to min: -2pi, max: 2pi
            while ( pitchRadians > 2 * MathHelper.Pi ) {
                // Each pass removes one full turn; for example, a pitch of 7 rad becomes 7 - 6.283
                // = 0.717 rad.
                pitchRadians -= ( 2 * MathHelper.Pi );
            }
            while ( yawRadians > 2 * MathHelper.Pi ) {
                yawRadians -= ( 2 * MathHelper.Pi );
            }
            while ( rollRadians > 2 * MathHelper.Pi ) {
                rollRadians -= ( 2 * MathHelper.Pi );
            }
            while ( pitchRadians < -2 * MathHelper.Pi ) {
                pitchRadians += ( 2 * MathHelper.Pi );
            }
            while ( yawRadians < -2 * MathHelper.Pi ) {
                yawRadians += ( 2 * MathHelper.Pi );
            }
            while ( rollRadians < -2 * MathHelper.Pi ) {
                rollRadians += ( 2 * MathHelper.Pi );
            }

            // The axes are rebuilt from the saved original vectors each frame rather than by
            // rotating the previous ones, so rounding error does not build up.
            Quaternion qYawPitchRoll = Quaternion.CreateFromYawPitchRoll( yawRadians, pitchRadians, rollRadians );

            vFront = Vector3.Transform( vOriginalFront, qYawPitchRoll );
            vBack = -1 * vFront;
            vRight = Vector3.Transform( vOriginalRight, qYawPitchRoll );
            vLeft = -1 * vRight;
            vTop = Vector3.Transform( vOriginalTop, qYawPitchRoll );
            vBottom = -1 * vTop;
            mShipRotation = Matrix.CreateFromQuaternion( qYawPitchRoll );

            // Keeps the collision sphere on the ship after any move.
            collisionVolume.Center = vPosition;
        }
    }
}
