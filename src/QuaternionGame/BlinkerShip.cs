/*
 * Defines a small enemy that fires three-shot bursts and can jump to one of five spots around the
 * player. Update adds only a blink timer to the base ship update. blink() acts only when that
 * timer exceeds the gap between blinks, so callers can try it every frame and use the return value
 * to learn whether the ship moved.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace QuaternionGame {
    public class BlinkerShip : EnemyShip {
        /// <summary>
        /// Starts above timeBetweenBlinksMs (9999 &gt; 5000), so the first call to blink() succeeds
        /// at once.
        /// </summary>
        private int timeSinceLastBlinkedMs = 9999;
        private int timeBetweenBlinksMs = 5000;

        public BlinkerShip() : base( Game1.mEnemyShip_Blinker ) {
            collisionVolume = new BoundingSphere( vPosition, 6 );
            maxHealth = 30;
            health = maxHealth;
            fireRateMin = 1500;
            fireRateMax = 5000;
        }

        public override void Update( GameTime gameTime ) {
            base.Update( gameTime );
            timeSinceLastBlinkedMs += Game1.currentGameTime.ElapsedGameTime.Milliseconds;
        }

        public override void shoot() {
            Game1.laserSound.Play();
            // All three shots use the aim computed from the centre position, so the wing shots, 10
            // units to each side and 2 units forward, fly parallel to the centre shot.
            Game1.enemyBulletsInPlay.Add( new Bullet( Game1.greenBulletModel, vPosition, leadTarget( Game1.playerShip.getPosition(), Game1.playerShip.getVelocity(), vPosition, bulletSpeed),
                                                         vVelocity, mShipRotation, bulletSpeed, true, 10 ) );
            Game1.enemyBulletsInPlay.Add( new Bullet( Game1.greenBulletModel, vPosition + vRight * 10 + vFront * 2, leadTarget( Game1.playerShip.getPosition(), Game1.playerShip.getVelocity(), vPosition, bulletSpeed ),
                                                         vVelocity, mShipRotation, bulletSpeed, true, 10 ) );
            Game1.enemyBulletsInPlay.Add( new Bullet( Game1.greenBulletModel, vPosition + vLeft * 10 + vFront * 2, leadTarget( Game1.playerShip.getPosition(), Game1.playerShip.getVelocity(), vPosition, bulletSpeed ),
                                                         vVelocity, mShipRotation, bulletSpeed, true, 10 ) );
            timeSinceLastFired = 0;
            fireRateMs = Game1.randomNumberGenerator.Next( fireRateMin, fireRateMax + 1 );
        }

        public bool blink() {
            Random rand = new Random();

            if ( timeSinceLastBlinkedMs > timeBetweenBlinksMs ) {
                for ( int i = 0; i < 10; i++ ) {
                    // Particles are emitted at both the old and the new position, before and after
                    // the jump.
                    Game1.teleportationParticles.AddParticle( vPosition, vVelocity );
                }

                // Next(0, 5) yields 0 to 4; each case moves the ship 25 units along the player's
                // up, right or left axis, or a diagonal of two of them, so the new spot follows
                // the player's orientation, not this ship's.
                switch ( rand.Next( 0, 5 ) ) {
                    case 0:
                        vPosition += Game1.playerShip.vTop * 25;
                        break;
                    case 1:
                        vPosition += Game1.playerShip.vTop * 25 + Game1.playerShip.vRight * 25;
                        break;
                    case 2:
                        vPosition += Game1.playerShip.vTop * 25 + Game1.playerShip.vLeft * 25;
                        break;
                    case 3:
                        vPosition += Game1.playerShip.vRight * 25;
                        break;
                    case 4:
                        vPosition += Game1.playerShip.vLeft * 25;
                        break;
                    default:
                        break;
                }

                for ( int i = 0; i < 10; i++ ) {
                    Game1.teleportationParticles.AddParticle( vPosition, vVelocity );
                }

                timeSinceLastBlinkedMs = 0;
                return true;
            }
            else {
                return false;
            }
        }
    }
}
