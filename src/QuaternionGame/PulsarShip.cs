/*
 * An enemy ship that tumbles in place and, on a timer, fires a 24-bullet burst in directions
 * spread around its own axes. Both constructors pick a random starting yaw, pitch and roll and
 * derive the six local direction vectors from it. Update then advances the angles each frame,
 * faster as health drops, and rebuilds the same vectors, which shoot uses as bullet directions.
 * receiveDamage records the amount and hit point and starts a 500 ms flash, and Draw reads those
 * fields to tint the model red and print the damage number. The position-taking constructor makes
 * a ship that never fires on its own timer.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace QuaternionGame
{
    /// <summary>
    /// Health, timers, position, velocity and the six direction vectors used here are inherited;
    /// this class sets them and reads them back.
    /// </summary>
    class PulsarShip : EnemyShip
    {
        /// <summary>
        /// Built from qYawPitchRoll and used by Draw to orient the model, so it must be rebuilt
        /// whenever the quaternion changes.
        /// </summary>
        private Matrix mRotationMatrix;
        /// <summary>
        /// Current orientation, recomputed from the three angles on each Update; every direction
        /// vector is the matching original axis rotated by it.
        /// </summary>
        private Quaternion qYawPitchRoll;
        /// <summary>
        /// Radians added to each angle per Update at full health; Update scales this by maxHealth /
        /// health.
        /// </summary>
        private float rotationSpeed;
        /// <summary>
        /// When true, the fire timer in Update never calls shoot, though retaliate still fires.
        /// </summary>
        private bool doesNotShoot = false;

        /// <summary>
        /// Spawns at the inherited default position with a random orientation and a running fire
        /// timer.
        /// </summary>
        public PulsarShip(Model newShipModel) : base(newShipModel)
        {
            maxHealth = 150;
            health = maxHealth;
            // The upper bound of Next is exclusive, so the interval between bursts is 1000 to 2499
            // ms.
            fireRateMs = Game1.randomNumberGenerator.Next(1000, 2500);
            // Starting the timer at 1000 brings the first burst after fireRateMs - 1000 ms,
            // somewhere from 0 to 1499 ms after spawn, instead of after a full interval.
            timeSinceLastFired = 1000;

            modelSizeIn3DSMax2012 = 3.0f;          
            // Radius 10 around the current position; Update moves the center to vPosition every
            // frame.
            collisionVolume = new BoundingSphere(vPosition, 10.0f);
           
            // Each angle is a whole degree from 0 to 360 inclusive, converted to radians.
            yawRadians = MathHelper.ToRadians(Game1.randomNumberGenerator.Next(0, 361));
            pitchRadians = MathHelper.ToRadians(Game1.randomNumberGenerator.Next(0, 361));
            rollRadians = MathHelper.ToRadians(Game1.randomNumberGenerator.Next(0, 361));
            rotationSpeed = 0.001f;

            qYawPitchRoll = Quaternion.CreateFromYawPitchRoll(yawRadians, pitchRadians, rollRadians);
            mRotationMatrix = Matrix.CreateFromQuaternion(qYawPitchRoll);

            // Each opposite direction is the negation of one rotated axis, so all six vectors come
            // from the single quaternion.
            vFront = Vector3.Transform(vOriginalFront, qYawPitchRoll);
            vBack = -1 * vFront;
            vRight = Vector3.Transform(vOriginalRight, qYawPitchRoll);
            vLeft = -1 * vRight;
            vTop = Vector3.Transform(vOriginalTop, qYawPitchRoll);
            vBottom = -1 * vTop;

            isPlayerShip = false;
            vVelocity = Vector3.Zero;

        }

        /// <summary>
        /// Same setup as the first constructor, plus a chosen position and doesNotShoot set, so
        /// this ship fires only when retaliate is called.
        /// </summary>
        public PulsarShip(Model newShipModel, Vector3 newPosition) : base(newShipModel)
        {
            maxHealth = 150;
            health = maxHealth;
            fireRateMs = Game1.randomNumberGenerator.Next(1000, 2500);
            timeSinceLastFired = 1000;

            modelSizeIn3DSMax2012 = 3.0f;
            collisionVolume = new BoundingSphere(vPosition, 10.0f);

            yawRadians = MathHelper.ToRadians(Game1.randomNumberGenerator.Next(0, 361));
            pitchRadians = MathHelper.ToRadians(Game1.randomNumberGenerator.Next(0, 361));
            rollRadians = MathHelper.ToRadians(Game1.randomNumberGenerator.Next(0, 361));
            rotationSpeed = 0.001f;

            qYawPitchRoll = Quaternion.CreateFromYawPitchRoll(yawRadians, pitchRadians, rollRadians);
            mRotationMatrix = Matrix.CreateFromQuaternion(qYawPitchRoll);

            vFront = Vector3.Transform(vOriginalFront, qYawPitchRoll);
            vBack = -1 * vFront;
            vRight = Vector3.Transform(vOriginalRight, qYawPitchRoll);
            vLeft = -1 * vRight;
            vTop = Vector3.Transform(vOriginalTop, qYawPitchRoll);
            vBottom = -1 * vTop;

            vPosition = newPosition;
            doesNotShoot = true;
            isPlayerShip = false;
            vVelocity = Vector3.Zero;

        }

        public override void Update(GameTime gameTime)
        {

            // Velocity is applied as a fixed per-frame displacement, not scaled by elapsed time.
            if (vVelocity != Vector3.Zero)
                vPosition = vPosition + vVelocity;

            // With no black holes in play the velocity is cleared, so motion stops after this
            // frame's move.
            if (Game1.blackHolesInPlay.Count == 0)
            {
                vVelocity = Vector3.Zero;
            }

            // The timer counts ElapsedGameTime from Game1.currentGameTime rather than from the
            // gameTime parameter.
            timeSinceLastFired = timeSinceLastFired + Game1.currentGameTime.ElapsedGameTime.Milliseconds;
            // shoot resets the timer to zero, so bursts repeat every fireRateMs; with doesNotShoot
            // true the timer just keeps growing.
            if (timeSinceLastFired >= fireRateMs && doesNotShoot == false)
            {
                shoot();
            }

            timeSinceLastTookDamageMs += Game1.currentGameTime.ElapsedGameTime.Milliseconds;

            // Ends the red damage flash once more than 500 ms have passed since the last hit;
            // receiveDamage restarts this count on each hit.
            if (timeSinceLastTookDamageMs > 500 && recentlyTookDamage)
            {
                recentlyTookDamage = false;
                timeSinceLastTookDamageMs = 0;
            }

            // Spin grows as health falls: at 150 of 150 health each angle gains 0.001 rad per
            // frame, at 75 it gains 0.002, and at 15 it gains 0.01.
            yawRadians = yawRadians + rotationSpeed * maxHealth / health;
            rollRadians = rollRadians + rotationSpeed * maxHealth / health;
            pitchRadians = pitchRadians + rotationSpeed * maxHealth / health;
            qYawPitchRoll = Quaternion.CreateFromYawPitchRoll(yawRadians, pitchRadians, rollRadians);
            mRotationMatrix = Matrix.CreateFromQuaternion(qYawPitchRoll);

            // The direction vectors are rederived after the angles change so shoot and Draw use
            // this frame's orientation.
            vFront = Vector3.Transform(vOriginalFront, qYawPitchRoll);
            vBack = -1 * vFront;
            vRight = Vector3.Transform(vOriginalRight, qYawPitchRoll);
            vLeft = -1 * vRight;
            vTop = Vector3.Transform(vOriginalTop, qYawPitchRoll);
            vBottom = -1 * vTop;

            // Keeps the collision sphere on the ship after any velocity move.
            collisionVolume.Center = vPosition;

        }

        /// <summary>
        /// Adds 24 bullets to Game1.enemyBulletsInPlay, all starting at vPosition and carrying the
        /// ship's velocity: the six axis directions plus 18 sums of two or three of them. Each sum
        /// is normalized, so vFront + vRight, of length √2 for unit axes, becomes a unit direction
        /// like the axis ones. Every bullet gets the same model and numeric arguments.
        /// </summary>
        public override void shoot()
        {
            Game1.enemyBulletsInPlay.Add(new Bullet(Game1.greenBulletRoundModel,
                vPosition, vFront, vVelocity, mShipRotation, 0.3f, 10, 4000, 5.0f));
            Game1.enemyBulletsInPlay.Add(new Bullet(Game1.greenBulletRoundModel,
                vPosition, vTop, vVelocity, mShipRotation, 0.3f, 10, 4000, 5.0f));
            Game1.enemyBulletsInPlay.Add(new Bullet(Game1.greenBulletRoundModel,
                vPosition, vBottom, vVelocity, mShipRotation, 0.3f, 10, 4000, 5.0f));
            Game1.enemyBulletsInPlay.Add(new Bullet(Game1.greenBulletRoundModel,
                vPosition, vLeft, vVelocity, mShipRotation, 0.3f, 10, 4000, 5.0f));
            Game1.enemyBulletsInPlay.Add(new Bullet(Game1.greenBulletRoundModel,
                vPosition, vRight, vVelocity, mShipRotation, 0.3f, 10, 4000, 5.0f));
            Game1.enemyBulletsInPlay.Add(new Bullet(Game1.greenBulletRoundModel,
                vPosition, vBack, vVelocity, mShipRotation, 0.3f, 10, 4000, 5.0f));
            Game1.enemyBulletsInPlay.Add(new Bullet(Game1.greenBulletRoundModel,
                vPosition, Vector3.Normalize(vFront + vRight), vVelocity, mShipRotation, 0.3f, 10, 4000, 5.0f));
            Game1.enemyBulletsInPlay.Add(new Bullet(Game1.greenBulletRoundModel,
                vPosition, Vector3.Normalize(vFront + vLeft), vVelocity, mShipRotation, 0.3f, 10, 4000, 5.0f));
            Game1.enemyBulletsInPlay.Add(new Bullet(Game1.greenBulletRoundModel,
                vPosition, Vector3.Normalize(vFront + vTop), vVelocity, mShipRotation, 0.3f, 10, 4000, 5.0f));
            Game1.enemyBulletsInPlay.Add(new Bullet(Game1.greenBulletRoundModel,
                vPosition, Vector3.Normalize(vFront + vBottom), vVelocity, mShipRotation, 0.3f, 10, 4000, 5.0f));
            Game1.enemyBulletsInPlay.Add(new Bullet(Game1.greenBulletRoundModel,
                vPosition, Vector3.Normalize(vFront + vTop + vRight), vVelocity, mShipRotation, 0.3f, 10, 4000, 5.0f));
            Game1.enemyBulletsInPlay.Add(new Bullet(Game1.greenBulletRoundModel,
                vPosition, Vector3.Normalize(vFront + vTop + vLeft), vVelocity, mShipRotation, 0.3f, 10, 4000, 5.0f));
            Game1.enemyBulletsInPlay.Add(new Bullet(Game1.greenBulletRoundModel,
                vPosition, Vector3.Normalize(vFront + vBottom + vRight), vVelocity, mShipRotation, 0.3f, 10, 4000, 5.0f));
            Game1.enemyBulletsInPlay.Add(new Bullet(Game1.greenBulletRoundModel,
                vPosition, Vector3.Normalize(vFront + vBottom + vLeft), vVelocity, mShipRotation, 0.3f, 10, 4000, 5.0f));
            Game1.enemyBulletsInPlay.Add(new Bullet(Game1.greenBulletRoundModel,
                vPosition, Vector3.Normalize(vBack + vTop + vRight), vVelocity, mShipRotation, 0.3f, 10, 4000, 5.0f));
            Game1.enemyBulletsInPlay.Add(new Bullet(Game1.greenBulletRoundModel,
                vPosition, Vector3.Normalize(vBack + vTop + vLeft), vVelocity, mShipRotation, 0.3f, 10, 4000, 5.0f));
            Game1.enemyBulletsInPlay.Add(new Bullet(Game1.greenBulletRoundModel,
                vPosition, Vector3.Normalize(vBack + vBottom + vRight), vVelocity, mShipRotation, 0.3f, 10, 4000, 5.0f));
            Game1.enemyBulletsInPlay.Add(new Bullet(Game1.greenBulletRoundModel,
                vPosition, Vector3.Normalize(vBack + vBottom + vLeft), vVelocity, mShipRotation, 0.3f, 10, 4000, 5.0f));
            Game1.enemyBulletsInPlay.Add(new Bullet(Game1.greenBulletRoundModel,
                vPosition, Vector3.Normalize(vBack + vRight), vVelocity, mShipRotation, 0.3f, 10, 4000, 5.0f));
            Game1.enemyBulletsInPlay.Add(new Bullet(Game1.greenBulletRoundModel,
                vPosition, Vector3.Normalize(vBack + vLeft), vVelocity, mShipRotation, 0.3f, 10, 4000, 5.0f));
            Game1.enemyBulletsInPlay.Add(new Bullet(Game1.greenBulletRoundModel,
                vPosition, Vector3.Normalize(vBack + vTop), vVelocity, mShipRotation, 0.3f, 10, 4000, 5.0f));
            Game1.enemyBulletsInPlay.Add(new Bullet(Game1.greenBulletRoundModel,
                vPosition, Vector3.Normalize(vBack + vBottom), vVelocity, mShipRotation, 0.3f, 10, 4000, 5.0f));
            Game1.enemyBulletsInPlay.Add(new Bullet(Game1.greenBulletRoundModel,
                vPosition, Vector3.Normalize(vBottom + vRight), vVelocity, mShipRotation, 0.3f, 10, 4000, 5.0f));
            Game1.enemyBulletsInPlay.Add(new Bullet(Game1.greenBulletRoundModel,
                vPosition, Vector3.Normalize(vBottom + vLeft), vVelocity, mShipRotation, 0.3f, 10, 4000, 5.0f));

       
            
            // This reset restarts the interval that Update compares against fireRateMs, whether
            // the burst came from the timer or from retaliate.
            timeSinceLastFired = 0;
        }

        /// <summary>
        /// Answers with an immediate full burst regardless of doesNotShoot or the fire timer, and
        /// shoot restarts the timer.
        /// </summary>
        public override void retaliate()
        {
            shoot();
        }

        /// <summary>
        /// While the damage flash is on, draws the model tinted red with a "-N" label; otherwise it
        /// draws the model normally.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (recentlyTookDamage == true)
            {
                Game1.DrawModel(shipModel, vPosition, mRotationMatrix, Color.Red, 1.0f, 1.0f);
                Vector3 vTextSpot;
                // receiveDamage stores X = -1 when no bullet was given, which selects the fallback
                // label spot five units along vTop from the ship.
                if (positionOfLastDamageTaken.X != -1)
                {
                    vTextSpot = Game1.graphics2.GraphicsDevice.Viewport.Project(positionOfLastDamageTaken, Game1.projectionMatrix, Game1.viewMatrix, Matrix.Identity);
                    Game1.spriteBatch.Begin();
                    // Subtracting half the measured text width centers the label horizontally on
                    // the projected point.
                    Game1.DrawText("-" + damageLastTaken.ToString(),
                        new Vector2(vTextSpot.X - Game1.damageTakenFont.MeasureString("-" + damageLastTaken.ToString()).X / 2, vTextSpot.Y),
                        Color.Red, 0.5f, true);
                    Game1.spriteBatch.End();
                }
                else
                {
                    vTextSpot = Game1.graphics2.GraphicsDevice.Viewport.Project(vPosition + (vTop * 5), Game1.projectionMatrix, Game1.viewMatrix, Matrix.Identity);
                    Game1.spriteBatch.Begin();
                    Game1.DrawText("-" + damageLastTaken.ToString(),
                        new Vector2(vTextSpot.X - Game1.damageTakenFont.MeasureString("-" + damageLastTaken.ToString()).X / 2, vTextSpot.Y),
                        Color.Red, 1.0f, true);
                    Game1.spriteBatch.End();
                }
                // SpriteBatch.Begin and End change the device's blend, depth and sampler states;
                // these lines restore the 3D defaults so models drawn afterwards get depth testing
                // again.
                Game1.graphicsDevice.BlendState = BlendState.Opaque;
                Game1.graphicsDevice.DepthStencilState = DepthStencilState.Default;
                Game1.graphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;
            }
            else
                Game1.DrawModel(shipModel, vPosition, mRotationMatrix, 1.0f, 1.0f, true);

        }

        /// <summary>
        /// Health may go below zero, and dead is set once it reaches zero or less. Each call
        /// restarts the 500 ms flash and replaces the stored amount and position, so only the
        /// latest hit is shown.
        /// </summary>
        public virtual void receiveDamage(int damageAmount, Bullet damager = null)
        {
            health = health - damageAmount;
            if (health <= 0)
            {
                dead = true;
            }
            recentlyTookDamage = true;
            timeSinceLastTookDamageMs = 0;
            damageLastTaken = damageAmount;
            if (damager != null)
            {
                positionOfLastDamageTaken = damager.getPosition();
            }
            else
            {
                // Marks that no hit point is known; Draw checks X against -1.
                positionOfLastDamageTaken = new Vector3(-1, -1, -1);
            }
        }

        /// <summary>
        /// Reports the flag that receiveDamage sets.
        /// </summary>
        public virtual bool isDead()
        {
            return dead;
        }

    }
}
