/*
 * Flies one ship from keyboard and gamepad input: each frame it turns input into thrust, turns and
 * shots, then draws the ship with damage feedback and an aiming line. Update reads input and
 * shared state through static members of Game1 and adds shots to Game1.playerBulletsInPlay. It
 * then folds turns into mShipRotation, rebuilds the six direction vectors from that matrix, damps
 * and applies velocity, and ticks the power-up timers. receiveDamage, receiveHealing and
 * AddPowerUp are called from elsewhere and only change fields that the next Update and Draw read.
 * Timers are integer millisecond counters advanced by the elapsed time in Game1.currentGameTime,
 * and resetShip restores pose and health but leaves power-ups to clearPowerUps.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace QuaternionGame
{
    /// <summary>
    /// Position, velocity and the direction vectors are public fields, so other code can read or
    /// overwrite them between Updates. The getters below return the same values.
    /// </summary>
    public class Ship
    {
        #region Ship Instance Variables
        protected float modelSizeIn3DSMax2012 = 16.26f;
        protected bool isPlayerShip = false;

        // Orientation variables        
        public Vector3 vPosition;
        /// <summary>
        /// Displacement added to vPosition once per Update, so its unit is world units per frame,
        /// not per second. Each component is clamped to plus or minus maxSpeed and then scaled by
        /// 0.99 before it is applied.
        /// </summary>
        public Vector3 vVelocity;

        /// <summary>
        /// Six unit axes in world space for where the ship faces, kept as exact opposite pairs.
        /// Update rebuilds them from mShipRotation only after all input is handled, so every thrust
        /// and turn within one frame uses the previous frame's axes.
        /// </summary>
        public Vector3 vFront;
        public Vector3 vBack;
        public Vector3 vTop;
        public Vector3 vBottom;
        public Vector3 vLeft;
        public Vector3 vRight;
        /// <summary>
        /// Axes at identity rotation. Update transforms these by mShipRotation each frame, so the
        /// current axes are always derived fresh from the matrix instead of being rotated step by
        /// step.
        /// </summary>
        protected Vector3 vOriginalFront;
        protected Vector3 vOriginalBack;
        protected Vector3 vOriginalTop;
        protected Vector3 vOriginalBottom;
        protected Vector3 vOriginalLeft;
        protected Vector3 vOriginalRight;
        protected float rollRadians;
        protected float pitchRadians;
        protected float yawRadians;

        /// <summary>
        /// Model drawn by Draw. AddPowerUp swaps it for bullet spread, and decrementPowerUpTimers
        /// puts Game1.playerShipModel back.
        /// </summary>
        protected Model shipModel;

        /// <summary>
        /// Thrust added to velocity per frame for each held direction. With the 0.99 damping and
        /// the 0.3 clamp, holding W from rest takes about 35 Updates to reach full speed along one
        /// axis.
        /// </summary>
        protected float speed;
        /// <summary>
        /// Cap applied to each velocity component separately, not to the length of the vector.
        /// </summary>
        protected float maxSpeed;
        /// <summary>
        /// Radians turned per frame while a turn key is held, about 1.7 degrees. A full turn
        /// therefore takes about 210 frames (2π / 0.03 ≈ 209).
        /// </summary>
        float rotationSpeed;

        protected Quaternion qRollPitchYaw;
        /// <summary>
        /// Accumulated orientation. Each turn post-multiplies a rotation about one of the ship's
        /// current world-space axes, so turns happen around the ship's own axes. Draw, the bullets
        /// and getCurrentShipOrientation all use this matrix.
        /// </summary>
        protected Matrix mShipRotation;

        /////////////////////////////////////////////
        /// Weapons Variables                    ////
        /////////////////////////////////////////////
        // Time of last fired weapon
        protected int timeSinceLastFired;
        /// <summary>
        /// Minimum milliseconds between shots. Update fires only once timeSinceLastFired has
        /// reached this value, so 200 allows at most five volleys per second.
        /// </summary>
        protected int fireRateMs;

        /////////////////////////////////////////////
        /// Health and Lives                     ////
        /////////////////////////////////////////////
        protected int health;
        /// <summary>
        /// Ceiling for health. Reaching zero health refills it to this value, and healing is
        /// clamped to it.
        /// </summary>
        protected int maxHealth;
        /// <summary>
        /// Health restored by one HEAL pickup.
        /// </summary>
        int powerUpHealAmount = 20;
        /// <summary>
        /// Lives left. receiveDamage lowers it, and resetShip refills it to maxNumberOfLives only
        /// when it has reached zero.
        /// </summary>
        int numberOfLives;
        int maxNumberOfLives;
        /// <summary>
        /// Drives the red flash and floating damage number in Draw. receiveDamage sets it, and
        /// Update clears it once more than 500 ms have passed since the hit.
        /// </summary>
        protected bool recentlyTookDamage = false;
        /// <summary>
        /// Starts far above 500, so no damage is shown before the first hit.
        /// </summary>
        protected int timeSinceLastTookDamageMs = 999999;
        /// <summary>
        /// Amount shown by Draw as "-N" next to the ship.
        /// </summary>
        protected int damageLastTaken = 0;
        /// <summary>
        /// Where Draw places the damage number. The value (-1, -1, -1) means no damaging bullet was
        /// given, and Draw tests only its X component for this.
        /// </summary>
        protected Vector3 positionOfLastDamageTaken;

        /////////////////////////////////////////////
        /// Power-ups                            ////
        /////////////////////////////////////////////
        bool hasBulletBeenFired = false;
        /// <summary>
        /// Active power-up flags. They are set by AddPowerUp, and all but the black hole are
        /// cleared by decrementPowerUpTimers when their time runs out.
        /// </summary>
        bool hasPowerUpBulletSpread = false;
        bool hasPowerUpOmniweapon = false;
        bool hasPowerUpPhaseShift = false;
        bool hasPowerUpSplittingBullets = false;
        bool hasPowerUpBlackHole = false;
        /// <summary>
        /// Milliseconds left for each timed power-up. Pickups add to these, so picking up the same
        /// power-up twice extends its time.
        /// </summary>
        int PowerUpBulletSpreadDurationMS = 0;
        int PowerUpOmniweaponDurationMS = 0;
        int PowerUpPhaseShiftDurationMS = 0;
        int PowerUpSplittingBulletsDurationMS = 0;
        /// <summary>
        /// Opacity passed to DrawModel. It is 0.5 while phase shift is active and 1.0 otherwise.
        /// </summary>
        float opacity = 1.0f;

        /////////////////////////////////////////////
        /// Engine Flares/Effects                ////
        /////////////////////////////////////////////        
        /// Time of last generated engine flare
        int timeSinceLastGeneratedEngineFlareMs = 99999;
        /// Time between generating engine flares
        int timeBetweenEngineFlaresMs = 50;

        /////////////////////////////////////////////
        /// Matrix representing ship orientation ////
        /////////////////////////////////////////////
        private Matrix shipRotation;

        /////////////////////////////////////////////
        /// Collision Volume                     ////
        /////////////////////////////////////////////
        protected BoundingSphere collisionVolume;

        private List<PlaceableObject> crosshairTrail;
        #endregion

        /////////////////////
        /// Constructor   ///
        /////////////////////
        public Ship(Model newShipModel, int maxNewNumberOfLives = 3)
        {
            // Sets the "no damager" marker that Draw checks before the first hit.
            positionOfLastDamageTaken = new Vector3(-1.0f, -1.0f, -1.0f);
            // Makes Draw render the aiming line in third-person camera mode.
            isPlayerShip = true;
            
            vPosition = Vector3.Zero;
            vVelocity = Vector3.Zero;
            // Starting frame: forward is -Z, up is +Y, right is +X, and each opposite is the exact
            // negation.
            vFront = new Vector3(0f, 0f, -1f);
            vBack = vFront * -1f;
            vTop = new Vector3(0f, 1f, 0f);
            vBottom = vTop * -1f;
            vRight = new Vector3(1f, 0f, 0f);
            vLeft = vRight * -1f;

            shipModel = newShipModel;
            maxNumberOfLives = maxNewNumberOfLives;
            numberOfLives = maxNumberOfLives;
            speed = 0.01f;
            maxSpeed = 0.3f;
            rotationSpeed = 0.03f;
            rollRadians = 0f;
            pitchRadians = 0f;
            yawRadians = 0f;
            // The originals are copied from the starting axes, so an identity mShipRotation
            // reproduces this pose exactly.
            vOriginalFront = vFront;
            vOriginalBack = vBack;
            vOriginalTop = vTop;
            vOriginalBottom = vBottom;
            vOriginalLeft = vLeft;
            vOriginalRight = vRight;
            // Time before ship can fire its next bullet
            fireRateMs = 200;
            // Starting the counter at the fire rate lets the very first trigger press fire at
            // once.
            timeSinceLastFired = fireRateMs;
            maxHealth = 200;
            health = maxHealth;
            shipRotation = Matrix.Identity;
            mShipRotation = Matrix.Identity;
            // Collision sphere of radius 3 at the origin. Update moves its centre to follow
            // vPosition.
            collisionVolume = new BoundingSphere(vPosition, 3.0f);
            crosshairTrail = new List<PlaceableObject>();
        }
        /////////////////////
        /// Update        ///
        /////////////////////
        public virtual void Update(GameTime gameTime)
        {
            // Increment time since last ship fire
            timeSinceLastFired += Game1.currentGameTime.ElapsedGameTime.Milliseconds;

            // timeVibrating counts down the rumble started by receiveDamage, in milliseconds.
            if (timeVibrating > 0)
            {
                timeVibrating -= Game1.currentGameTime.ElapsedGameTime.Milliseconds;
            }
            else
            {
                timeVibrating = 0;
                // This runs every frame once the countdown is used up, so the motors stay off
                // until receiveDamage starts them again.
                GamePad.SetVibration(PlayerIndex.One, 0.0f, 0.0f);
            }

            timeSinceLastTookDamageMs += Game1.currentGameTime.ElapsedGameTime.Milliseconds;
            // The flash ends on the first frame where more than 500 ms have built up since the
            // hit. The timer is then zeroed for the next hit.
            if (timeSinceLastTookDamageMs > 500 && recentlyTookDamage)
            {
                recentlyTookDamage = false;
                timeSinceLastTookDamageMs = 0;
            }

            /////////////////////////////////////////////
            /// Player ship controls                 ////
            /////////////////////////////////////////////
            // Black hole gun
            if (!isOutOfBounds() && (Game1.keyboard.IsKeyDown(Keys.B) || (Game1.controller.IsConnected && Game1.controller.Triggers.Left > 0.5f)))
            {
                // Pressing B or the left trigger past halfway fires only while the charge flag is
                // set. Clearing the flag at once gives one black-hole bullet per pickup, however
                // long the input is held, and fireRateMs plays no part.
                if (hasPowerUpBlackHole)
                {

                    Game1.playerBulletsInPlay.Add(new Bullet_BlackHole(Game1.redBulletModel, vPosition, vFront, vVelocity, mShipRotation, 10));
                    hasPowerUpBlackHole = false;
                }
            }
            // Fire weapon
            if (!isOutOfBounds() && ((Game1.keyboard.IsKeyDown(Keys.Space)) || ((Game1.controller.IsConnected) && Game1.controller.Triggers.Right > 0.5f)) && (timeSinceLastFired >= fireRateMs))
            {
                // One sound per volley, however many bullets the active power-ups add.
                Game1.laserSound.Play();
                // Bullet spread adds five shots, all flying along vFront. One comes from the
                // centre, and four come from points about 3.1 to 3.2 units to each side, 3.9 up or
                // 2.9 down, and 3 back.
                if (hasPowerUpBulletSpread)
                {
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition, vFront, vVelocity, mShipRotation));
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition + vLeft * 3.1f + vTop * 3.9f + vBack * 3.0f, vFront, vVelocity, mShipRotation));
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition + vRight * 3.1f + vTop * 3.9f + vBack * 3.0f, vFront, vVelocity, mShipRotation));
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition + vLeft * 3.2f - vTop * 2.9f + vBack * 3.0f, vFront, vVelocity, mShipRotation));
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition + vRight * 3.2f - vTop * 2.9f + vBack * 3.0f, vFront, vVelocity, mShipRotation));
                }
                // Omniweapon adds 24 shots in every direction: the six axes, four front edge
                // diagonals, eight corner diagonals, four back edge diagonals and two bottom edge
                // diagonals. Each sum is normalised so all start at the same speed.
                if (hasPowerUpOmniweapon)
                {
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition, vFront, vVelocity, mShipRotation, 0.5f));
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition, vTop, vVelocity, mShipRotation, 0.5f));
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition, vBottom, vVelocity, mShipRotation, 0.5f));
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition, vLeft, vVelocity, mShipRotation, 0.5f));
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition, vRight, vVelocity, mShipRotation, 0.5f));
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition, vBack, vVelocity, mShipRotation, 0.5f));
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition, Vector3.Normalize(vFront + vRight), vVelocity, mShipRotation, 0.5f));
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition, Vector3.Normalize(vFront + vLeft), vVelocity, mShipRotation, 0.5f));
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition, Vector3.Normalize(vFront + vTop), vVelocity, mShipRotation, 0.5f));
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition, Vector3.Normalize(vFront + vBottom), vVelocity, mShipRotation, 0.5f));
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition, Vector3.Normalize(vFront + vTop + vRight), vVelocity, mShipRotation, 0.5f));
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition, Vector3.Normalize(vFront + vTop + vLeft), vVelocity, mShipRotation, 0.5f));
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition, Vector3.Normalize(vFront + vBottom + vRight), vVelocity, mShipRotation, 0.5f));
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition, Vector3.Normalize(vFront + vBottom + vLeft), vVelocity, mShipRotation, 0.5f));
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition, Vector3.Normalize(vBack + vTop + vRight), vVelocity, mShipRotation, 0.5f));
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition, Vector3.Normalize(vBack + vTop + vLeft), vVelocity, mShipRotation, 0.5f));
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition, Vector3.Normalize(vBack + vBottom + vRight), vVelocity, mShipRotation, 0.5f));
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition, Vector3.Normalize(vBack + vBottom + vLeft), vVelocity, mShipRotation, 0.5f));
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition, Vector3.Normalize(vBack + vRight), vVelocity, mShipRotation, 0.5f));
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition, Vector3.Normalize(vBack + vLeft), vVelocity, mShipRotation, 0.5f));
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition, Vector3.Normalize(vBack + vTop), vVelocity, mShipRotation, 0.5f));
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition, Vector3.Normalize(vBack + vBottom), vVelocity, mShipRotation, 0.5f));
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition, Vector3.Normalize(vBottom + vRight), vVelocity, mShipRotation, 0.5f));
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition, Vector3.Normalize(vBottom + vLeft), vVelocity, mShipRotation, 0.5f));
                }
                // This choice is separate from spread and omniweapon, so every volley adds at
                // least one plain forward bullet. For example, spread alone gives 5 + 1 = 6
                // bullets, and spread plus omniweapon gives 5 + 24 + 1 = 30.
                if (hasPowerUpSplittingBullets)
                {
                    Game1.playerBulletsInPlay.Add(new Bullet_Splitting(Game1.redBulletModel, vPosition, vFront, vVelocity, mShipRotation, 10, 2));
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition, vFront, vVelocity, mShipRotation));
                }
                else // standard bullets
                {
                    Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, vPosition, vFront, vVelocity, mShipRotation));
                    
                }

                // The timer is zeroed, not reduced by fireRateMs, so any time past 200 ms is
                // dropped. A shot at 216 ms restarts from 0.
                timeSinceLastFired = 0;
            }
            // Control logic for controller
            if (Game1.controller.IsConnected)
            {
                // Right stick Y pitches the ship about its right axis, scaled by how far the stick
                // is pushed, so full deflection turns the same 0.03 rad as a key. Inversion flips
                // the sign.
                if (Game1.arePitchControlsInverted)
                {
                    mShipRotation = mShipRotation * Matrix.CreateFromAxisAngle(vRight, -1.0f * rotationSpeed * Game1.controller.ThumbSticks.Right.Y);
                }
                else
                {
                    mShipRotation = mShipRotation * Matrix.CreateFromAxisAngle(vRight, rotationSpeed * Game1.controller.ThumbSticks.Right.Y);
                }
                // Left stick Y thrusts forward or back, and left stick X strafes, scaled by
                // deflection. A stick at half deflection adds 0.005 per frame.
                vVelocity += vFront * speed * Game1.controller.ThumbSticks.Left.Y;
                vVelocity += vRight * speed * Game1.controller.ThumbSticks.Left.X;
                // The angle is negated so that pushing right turns vFront toward vRight. A
                // negative angle about vTop moves (0, 0, -1) toward +X.
                mShipRotation = mShipRotation * Matrix.CreateFromAxisAngle(vTop, -1.0f * rotationSpeed * Game1.controller.ThumbSticks.Right.X);
            }
            /////////////////////////////////////////////
            /// END Player ship controls             ////
            /////////////////////////////////////////////

            /////////////////////////////////////////////
            /// Ship Velocity Controls               ////
            /////////////////////////////////////////////
            if (Game1.keyboard.IsKeyDown(Keys.W))
            {
                // Keyboard thrust adds to any stick thrust from this frame, and both are clamped
                // together below.
                vVelocity += vFront * speed;
            }
            if (Game1.keyboard.IsKeyDown(Keys.S))
            {
                vVelocity += vBack * speed;
            }
            if (Game1.keyboard.IsKeyDown(Keys.A))
            {
                vVelocity += vLeft * speed;
            }
            if (Game1.keyboard.IsKeyDown(Keys.D))
            {
                vVelocity += vRight * speed;
            }
            if (Game1.keyboard.IsKeyDown(Keys.Q) || (Game1.controller.IsConnected && Game1.controller.DPad.Up == ButtonState.Pressed))
            {
                vVelocity += vTop * speed;
            }
            if (Game1.keyboard.IsKeyDown(Keys.E) || (Game1.controller.IsConnected && Game1.controller.DPad.Down == ButtonState.Pressed))
            {
                vVelocity += vBottom * speed;
            }
            // Stops the ship at once instead of waiting for damping.
            if (Game1.keyboard.IsKeyDown(Keys.X) || (Game1.controller.IsConnected == true && Game1.controller.Buttons.X == ButtonState.Pressed))
            {
                vVelocity = Vector3.Zero;
            }
            // The T key works only in tutorial mode, but the A button also clears the tutorial
            // whenever it is pressed.
            if ((Game1.inTutorialMode && Game1.keyboard.IsKeyDown(Keys.T)) || (Game1.controller.IsConnected == true && Game1.controller.Buttons.A == ButtonState.Pressed))
            {
                Game1.gameComponents.Remove(Game1.tutorialButton);
                Game1.inTutorialMode = false;
            }
            // The clamp works per world axis, so the top speed depends on direction. Motion along
            // one world axis stops at 0.3, while a world-diagonal motion can reach 0.3 × √3 ≈ 0.52
            // before damping.
            if (vVelocity.X > maxSpeed)
            {
                vVelocity.X = maxSpeed;
            }
            if (vVelocity.X < -1 * maxSpeed)
            {
                vVelocity.X = -1 * maxSpeed;
            }
            if (vVelocity.Y > maxSpeed)
            {
                vVelocity.Y = maxSpeed;
            }
            if (vVelocity.Y < -1 * maxSpeed)
            {
                vVelocity.Y = -1 * maxSpeed;
            }
            if (vVelocity.Z > maxSpeed)
            {
                vVelocity.Z = maxSpeed;
            }
            if (vVelocity.Z < -1 * maxSpeed)
            {
                vVelocity.Z = -1 * maxSpeed;
            }
            /////////////////////////////////////////////
            /// End Ship Velocity Controls           ////
            /////////////////////////////////////////////

            /////////////////////////////////////////////
            /// Ship Rotation Orientation Controls   ////
            /////////////////////////////////////////////
            if (Game1.keyboard.IsKeyDown(Keys.NumPad5) || Game1.keyboard.IsKeyDown(Keys.Down))
            {
                // Down or NumPad5 pitches about vRight. Inversion swaps the sign so that Up and
                // Down trade directions.
                if (Game1.arePitchControlsInverted)
                {
                    mShipRotation = mShipRotation * Matrix.CreateFromAxisAngle(vRight, rotationSpeed);
                }
                else
                {
                    mShipRotation = mShipRotation * Matrix.CreateFromAxisAngle(vRight, -1.0f * rotationSpeed);
                }
            }
            if (Game1.keyboard.IsKeyDown(Keys.NumPad8) || Game1.keyboard.IsKeyDown(Keys.Up))
            {
                if (Game1.arePitchControlsInverted)
                {
                    mShipRotation = mShipRotation * Matrix.CreateFromAxisAngle(vRight, -1.0f * rotationSpeed);
                }
                else
                {
                    mShipRotation = mShipRotation * Matrix.CreateFromAxisAngle(vRight,rotationSpeed);
                }                
            }
            // Left or NumPad4 turns by a positive angle about vTop, and Right or NumPad6 by the
            // negative angle.
            if (Game1.keyboard.IsKeyDown(Keys.NumPad4) || Game1.keyboard.IsKeyDown(Keys.Left))
            {
                mShipRotation = mShipRotation * Matrix.CreateFromAxisAngle(vTop, rotationSpeed);
            }
            if (Game1.keyboard.IsKeyDown(Keys.NumPad6) || Game1.keyboard.IsKeyDown(Keys.Right))
            {
                mShipRotation = mShipRotation * Matrix.CreateFromAxisAngle(vTop, -1.0f * rotationSpeed);
            }
            // Roll about the forward axis. NumPad9 or the right shoulder gives a positive angle,
            // and NumPad7 or the left shoulder a negative one.
            if (Game1.keyboard.IsKeyDown(Keys.NumPad9) || (Game1.controller.IsConnected == true && Game1.controller.Buttons.RightShoulder == ButtonState.Pressed))
            {
                mShipRotation = mShipRotation * Matrix.CreateFromAxisAngle(vFront, rotationSpeed);
            }
            if (Game1.keyboard.IsKeyDown(Keys.NumPad7) || (Game1.controller.IsConnected == true && Game1.controller.Buttons.LeftShoulder == ButtonState.Pressed))
            {
                 mShipRotation = mShipRotation * Matrix.CreateFromAxisAngle(vFront, -1.0f * rotationSpeed);
            }
            // Snaps the orientation back to the starting pose. The axes below follow it on the
            // same frame.
            if (Game1.keyboard.IsKeyDown(Keys.NumPad2))
            {
                mShipRotation = Matrix.Identity;
            }
            /////////////////////////////////////////////
            /// End Ship Rotation Orientation Controls
            /////////////////////////////////////////////
            while (pitchRadians > MathHelper.TwoPi) { pitchRadians = pitchRadians - MathHelper.TwoPi; }
            while (yawRadians > MathHelper.TwoPi) { yawRadians = yawRadians - MathHelper.TwoPi; }
            while (rollRadians > MathHelper.TwoPi) { rollRadians = rollRadians - MathHelper.TwoPi; }
            while (pitchRadians < -1 * MathHelper.TwoPi) { pitchRadians = pitchRadians + MathHelper.TwoPi; }
            while (yawRadians < -1 * MathHelper.TwoPi) { yawRadians = yawRadians + MathHelper.TwoPi; }
            while (rollRadians < -1 * MathHelper.TwoPi) { rollRadians = rollRadians + MathHelper.TwoPi; }

            // All six axes are rebuilt from the fixed originals, so they stay consistent with
            // mShipRotation and exactly opposite in pairs. With the identity matrix, vFront comes
            // back as (0, 0, -1).
            vFront = Vector3.Transform(vOriginalFront, mShipRotation);
            vBack = -1 * vFront;
            vRight = Vector3.Transform(vOriginalRight, mShipRotation);
            vLeft = -1 * vRight;
            vTop = Vector3.Transform(vOriginalTop, mShipRotation);
            vBottom = -1 * vTop;
            
            // The centre is set before this frame's move below. Collision checks between Updates
            // therefore see the position from before the latest step.
            collisionVolume.Center = vPosition;
            
            // Velocity loses 1% each frame. With no input, a speed of 0.3 falls to about 0.11
            // after 100 frames (0.3 × 0.99^100 ≈ 0.11).
            vVelocity *= 0.99f;
            vPosition = vPosition + vVelocity;

            // Turn off any Power-ups that have expired
            decrementPowerUpTimers();

            // Generate engine flares
            timeSinceLastGeneratedEngineFlareMs += Game1.currentGameTime.ElapsedGameTime.Milliseconds;
            // The timer starts at 99999, so the first Update emits at once. After that, a pair of
            // flares is emitted each time more than 50 ms have built up.
            if (timeSinceLastGeneratedEngineFlareMs > timeBetweenEngineFlaresMs)
            {
                for (int i = 0; i < 1; i++)
                {
                    // Two flares start 3 units behind the ship, one unit to each side and 0.4 up,
                    // and take on the ship's velocity.
                    Game1.playerEngineFlaresParticles.AddParticle(vPosition + vBack * 3 - vRight + vTop * 0.4f, vVelocity);
                    Game1.playerEngineFlaresParticles.AddParticle(vPosition + vBack * 3 + vRight + vTop * 0.4f, vVelocity);
                }

                timeSinceLastGeneratedEngineFlareMs = 0;
            }
        }
        /////////////////////
        /// END Update    ///
        /////////////////////

        /////////////////////
        /// Draw          ///
        /////////////////////
        public virtual void Draw(GameTime gameTime)
        {
            // Damaged ships are drawn tinted red with the current phase-shift opacity, followed by
            // the damage number in screen space.
            if (recentlyTookDamage)
            {
                Game1.DrawModel(shipModel, vPosition, mShipRotation, Color.Red, 1.0f, opacity);

                // A damaging bullet was given, so the number is drawn at its hit position,
                // projected to screen coordinates, at half scale.
                if (positionOfLastDamageTaken.X != -1.0f)
                {
                    // Project damageTakenText to 2D space
                    Vector3 damageTakenText3D = Game1.graphics2.GraphicsDevice.Viewport.Project(positionOfLastDamageTaken, Game1.projectionMatrix, Game1.viewMatrix, Matrix.Identity);

                    Game1.spriteBatch.Begin();
                    // Subtracting half the measured text width centres the "-N" label on the
                    // projected point.
                    Game1.DrawText("-" + damageLastTaken.ToString(), new Vector2(damageTakenText3D.X - Game1.damageTakenFont.MeasureString("-" + damageLastTaken.ToString()).X/2.0f,damageTakenText3D.Y), Color.Red, 0.5f, true);
                    Game1.spriteBatch.End();
                }
                else
                {
                    // With no damager, the number is placed 3 units below the ship along vBottom
                    // and drawn at full scale.
                    Vector3 damageTakenText3D = Game1.graphics2.GraphicsDevice.Viewport.Project(vPosition + vBottom * 3, Game1.projectionMatrix, Game1.viewMatrix, Matrix.Identity);

                    Game1.spriteBatch.Begin();
                    Game1.DrawText("-" + damageLastTaken.ToString(), new Vector2(damageTakenText3D.X - Game1.damageTakenFont.MeasureString("-" + damageLastTaken.ToString()).X / 2.0f, damageTakenText3D.Y), Color.Red, 1.0f, true);
                    Game1.spriteBatch.End();
                }

                // Reset default graphics settings
                Game1.graphicsDevice.BlendState = BlendState.Opaque;
                // SpriteBatch leaves its own blend, depth-stencil and sampler states on the
                // device. Restoring them here keeps the models drawn afterwards depth-tested and
                // opaque.
                Game1.graphicsDevice.DepthStencilState = DepthStencilState.Default;
                Game1.graphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;
            }
            else
            {
                // Undamaged ships go through the normal DrawModel path with the same opacity.
                Game1.DrawModel(shipModel, vPosition, mShipRotation, 1.0f, opacity, true);
            }

            // The aiming line draws 100 spark models one unit apart along vFront, starting one
            // frame's velocity ahead of the ship and reaching 99 units out.
            if (isPlayerShip == true && Game1.currentCameraMode == Game1.CameraModes.ThirdPerson)
            {
                for (int i = 0; i < 100; i++)
                {
                    Game1.DrawModelNoLighting(Game1.mSparkYellow,
                        vPosition + vVelocity + (vFront * i), mShipRotation, 4.0f, 0.2f);
                }
            }
        }
        /////////////////////
        /// END Draw      ///
        /////////////////////

        #region Ship Generic Functions

        public virtual void generateDeathEffect()
        {
            // Spawns 20 explosion particles at the ship's position, each carrying the ship's
            // velocity.
            for (int i = 0; i < 20; i++)
            {
                Game1.explosionParticles.AddParticle(vPosition, vVelocity);
            }
        }
        
        /////////////////////
        /// getPosition   ///
        /////////////////////
        public Vector3 getPosition()
        {
            // Returns the position by value, so changing the result does not move the ship.
            return new Vector3(vPosition.X, vPosition.Y, vPosition.Z);
        }
        /////////////////////
        /// END getPosition
        /////////////////////

        /////////////////////
        /// getFrontVector   ///
        /////////////////////
        public Vector3 getFrontVector()
        {
            return new Vector3(vFront.X, vFront.Y, vFront.Z);
        }
        /////////////////////
        /// END getFrontVector
        /////////////////////

        /////////////////////
        /// getBackVector   ///
        /////////////////////
        public Vector3 getBackVector()
        {
            return new Vector3(vBack.X, vBack.Y, vBack.Z);
        }
        /////////////////////
        /// END getBackVector
        /////////////////////

        /////////////////////
        /// getTopVector  ///
        /////////////////////
        public Vector3 getTopVector()
        {
            return new Vector3(vTop.X, vTop.Y, vTop.Z);
        }

        /////////////////////
        /// END getTopVector
        /////////////////////

        /////////////////////
        /// hasCollidedWith///
        /////////////////////
        public bool hasCollidedWith(BoundingSphere potentialCollisionObject)
        {
            // Uses the sphere's centre as set by the latest Update, with radius 3 from the
            // constructor or 1 after resetShip. For example, a radius-2 sphere whose centre is 4
            // units from a radius-3 ship sphere intersects it.
            if (collisionVolume.Intersects(potentialCollisionObject) == true)
            {
                return true;
            }
            else
                return false;
        }
        /////////////////////
        /// END hasCollidedWith///
        /////////////////////


        /////////////////////
        /// receiveDamage///
        /////////////////////
        private int timeVibrating= 0;
        /// <summary>
        /// Lowers health, starts a 300 ms rumble on both motors, and records what Draw needs to
        /// show the hit. The healthbar is refreshed both before and after a possible refill.
        /// </summary>
        public virtual void receiveDamage(int damageAmount, Bullet damager = null)
        {
            health -= damageAmount;
            GamePad.SetVibration(PlayerIndex.One, 0.8f, 0.8f);
            timeVibrating = 300;
            Game1.updateHealthbar();

            // Extra damage is not carried over. At 10 health, a 50-point hit gives -40, which
            // costs one life and refills health to maxHealth.
            if (health <= 0)
            {
                numberOfLives--;
                health = maxHealth;
                Game1.updateHealthbar();
                // A message appears only while lives remain. Dropping to zero lives adds none
                // here.
                if (numberOfLives > 0)
                {
                    if (numberOfLives == 1)
                    {
                        Game1.popUpMessages.Add(new PopUpMessage("Life lost! Only one life left!", 4000));
                    }
                    else
                    {
                        Game1.popUpMessages.Add(new PopUpMessage("Life lost! Only " + numberOfLives + " lives left!", 4000));
                    }
                }
            }
            // These fields are set on every hit, so a new hit restarts the 500 ms flash and
            // replaces the number shown.
            recentlyTookDamage = true;
            timeSinceLastTookDamageMs = 0;
            damageLastTaken = damageAmount;
            // The bullet's position becomes the anchor for the damage number. Without a bullet,
            // the (-1, -1, -1) marker sends Draw to the below-ship placement.
            if (damager != null)
            {
                positionOfLastDamageTaken = damager.getPosition();
            }
            else
            {
                positionOfLastDamageTaken = new Vector3(-1.0f, -1.0f, -1.0f);
            }
        }
        /////////////////////
        /// END receiveDamage///
        /////////////////////

        /////////////////////
        /// receiveHealing///
        /////////////////////
        public void receiveHealing()
        {
            // Adds 20 and clamps to the maximum, so 190 becomes 200, not 210.
            health += powerUpHealAmount;

            if (health > maxHealth)
            {
                health = maxHealth;
            }
            Game1.updateHealthbar();
        }
        /////////////////////
        /// END receiveHealing///
        /////////////////////

        /////////////////////////
        /// getCollisionVolume///
        /////////////////////////
        public BoundingSphere getCollisionVolume()
        {
            return collisionVolume;
        }
        /////////////////////////
        /// END getCollisionVolume///
        /////////////////////////

        /////////////////////////
        /// isOutOfBounds     ///
        /////////////////////////        
        public bool isOutOfBounds()
        {
            // The play area is a cube 600 units on a side centred on the origin. A coordinate of
            // exactly 300 still counts as inside, and Update refuses to fire while this returns
            // true.
            if (vPosition.X < -300 || vPosition.X > 300 || vPosition.Y < -300 || vPosition.Y > 300 || vPosition.Z < -300 || vPosition.Z > 300 )
            {
                return true;
            }
            else
                return false;
        }
        /////////////////////////
        /// END isOutOfBounds ///
        /////////////////////////

        /////////////////////////
        /// setPosition       ///
        /////////////////////////
        public void setPosition(Vector3 newPosition)
        {
            // The collision sphere keeps its old centre until the next Update copies the new
            // position into it.
            vPosition = newPosition;
        }
        /////////////////////////
        /// END setPosition   ///
        /////////////////////////
        #endregion

        #region Ship Getters/Setters

        /////////////////////////
        /// getVelocity       ///
        /////////////////////////
        public Vector3 getVelocity()
        {
            return vVelocity;
        }
        /////////////////////////
        /// END getVelocity   ///
        /////////////////////////

        /////////////////////////
        /// setVelocity       ///
        /////////////////////////
        public void setVelocity(Vector3 newVelocity)
        {
            // The new velocity is not clamped here. The next Update clamps each component to
            // maxSpeed before moving.
            vVelocity = newVelocity;
        }
        /////////////////////////
        /// END setVelocity   ///
        /////////////////////////

        /////////////////////////
        /// getDirectionTo    ///
        /////////////////////////
        public Vector3 getDirectionToTarget(Vector3 target)
        {
            // Unit vector from the ship toward the target, based on the current vPosition.
            return Vector3.Normalize(target - vPosition);
        }
        /////////////////////////
        /// END getDirectionTo ///
        /////////////////////////
        #endregion        

        #region Ship Reset/Ship Stats Getters
        /////////////////////////
        /// resetShip     ///
        /////////////////////////
        public void resetShip()
        {
            // Lives are refilled only after they have run out. A reset with lives left keeps the
            // current count.
            if (numberOfLives == 0)
            {
                numberOfLives = maxNumberOfLives;
            }

            health = maxHealth;
            Game1.updateHealthbar();
            // Returns the ship to the origin with no velocity and the starting axes, matching the
            // constructor.
            vPosition = Vector3.Zero;
            vVelocity = Vector3.Zero;
            vFront = new Vector3(0f, 0f, -1f);
            vBack = vFront * -1f;
            vTop = new Vector3(0f, 1f, 0f);
            vBottom = vTop * -1f;
            vRight = new Vector3(1f, 0f, 0f);
            vLeft = vRight * -1f;

            speed = 0.01f;
            maxSpeed = 0.3f;
            rotationSpeed = 0.03f;
            rollRadians = 0f;
            pitchRadians = 0f;
            yawRadians = 0f;
            vOriginalFront = vFront;
            vOriginalBack = vBack;
            vOriginalTop = vTop;
            vOriginalBottom = vBottom;
            vOriginalLeft = vLeft;
            vOriginalRight = vRight;

            // The fire timer starts full again, so the first shot after a reset is immediate.
            fireRateMs = 200;
            timeSinceLastFired = fireRateMs;
            shipRotation = Matrix.Identity;
            mShipRotation = Matrix.Identity;
            // The collision sphere is recreated at the origin with radius 1. Power-up flags and
            // timers are left alone, and clearPowerUps handles those.
            collisionVolume = new BoundingSphere(vPosition, 1.0f);
        }

        /////////////////////////
        /// getHealth     ///
        /////////////////////////
        public int getHealth()
        {
            return health;
        }
        /////////////////////////
        /// END getHealth ///
        /////////////////////////

        /////////////////////////
        /// getMaxHealth  ///
        /////////////////////////
        public int getMaxHealth()
        {
            return maxHealth;
        }
        /////////////////////////
        /// END getMaxHealth ///
        /////////////////////////

        /////////////////////////
        /// getNumberOfLives  ///
        /////////////////////////
        public int getNumberOfLives()
        {
            return numberOfLives;
        }
        /////////////////////////
        /// END getNumberOfLives ///
        /////////////////////////
        #endregion

        #region Power-ups

        public void AddPowerUp(PowerUp.PowerUpType newPowerUp)
        {
            // Each timed pickup adds to the remaining time instead of replacing it. Two
            // bullet-spread pickups give 30000 ms.
            if (newPowerUp == PowerUp.PowerUpType.BULLET_SPREAD)
            {
                hasPowerUpBulletSpread = true;
                // The swapped model stays until decrementPowerUpTimers finds the spread time used
                // up.
                shipModel = Game1.playerShipModel_PowerUpBulletSpread;
                PowerUpBulletSpreadDurationMS += 15000;
            }
            else if (newPowerUp == PowerUp.PowerUpType.OMNIWEAPON)
            {
                hasPowerUpOmniweapon = true;
                PowerUpOmniweaponDurationMS += 5000;
            }
            else if (newPowerUp == PowerUp.PowerUpType.PHASE_SHIFT)
            {
                hasPowerUpPhaseShift = true;
                // Halves opacity. decrementPowerUpTimers restores 1.0 when phase shift ends.
                opacity = 0.5f;
                PowerUpPhaseShiftDurationMS += 10000;
            }
            else if (newPowerUp == PowerUp.PowerUpType.HEAL)
            {
                // Heal acts at once and sets no flag or timer.
                receiveHealing();
            }
            else if (newPowerUp == PowerUp.PowerUpType.SPLITTING_BULLETS)
            {
                hasPowerUpSplittingBullets = true;
                PowerUpSplittingBulletsDurationMS += 10000;
            }
            else if (newPowerUp == PowerUp.PowerUpType.BLACK_HOLE)
            {
                // Black hole has no timer, and further pickups while it is charged still give only
                // one shot.
                hasPowerUpBlackHole = true;
            }
        }

        /// <summary>
        /// Only bullet spread is handled, and only its flag changes. Its timer keeps running, and
        /// the ship model stays until that timer expires in decrementPowerUpTimers.
        /// </summary>
        public void RemovePowerUp(PowerUp.PowerUpType powerUpToRemove)
        {
            if (powerUpToRemove == PowerUp.PowerUpType.BULLET_SPREAD)
            {
                hasPowerUpBulletSpread = false;
            }
        }

        /// <summary>
        /// Zeroes every flag and duration but leaves the model and opacity as they are. The next
        /// decrementPowerUpTimers sees zero durations and restores both.
        /// </summary>
        public void clearPowerUps()
        {
            hasPowerUpBulletSpread = false;
            PowerUpBulletSpreadDurationMS = 0;
            hasPowerUpOmniweapon = false;
            PowerUpOmniweaponDurationMS = 0;
            hasPowerUpPhaseShift = false;
            PowerUpPhaseShiftDurationMS = 0;
            hasPowerUpSplittingBullets = false;
            PowerUpSplittingBulletsDurationMS = 0;
            hasPowerUpBlackHole = false;
        }

        /// <summary>
        /// Runs every Update for all four timed power-ups. An inactive timer goes below zero and is
        /// clamped back to 0 each frame, so the default model and opacity are reapplied every frame
        /// while spread or phase shift is off.
        /// </summary>
        public void decrementPowerUpTimers()
        {
            // If 40 ms remain and the frame took 50 ms, the value drops to -10. The power-up then
            // ends, the timer is set to 0, and the default model returns.
            PowerUpBulletSpreadDurationMS -= Game1.currentGameTime.ElapsedGameTime.Milliseconds;
            if (PowerUpBulletSpreadDurationMS <= 0)
            {
                hasPowerUpBulletSpread = false;
                PowerUpBulletSpreadDurationMS = 0;
                shipModel = Game1.playerShipModel;
            }

            PowerUpOmniweaponDurationMS -= Game1.currentGameTime.ElapsedGameTime.Milliseconds;
            if (PowerUpOmniweaponDurationMS <= 0)
            {
                hasPowerUpOmniweapon = false;
                PowerUpOmniweaponDurationMS = 0;
            }

            PowerUpPhaseShiftDurationMS -= Game1.currentGameTime.ElapsedGameTime.Milliseconds;
            if (PowerUpPhaseShiftDurationMS <= 0)
            {
                hasPowerUpPhaseShift = false;
                PowerUpPhaseShiftDurationMS = 0;
                opacity = 1.0f;
            }

            PowerUpSplittingBulletsDurationMS -= Game1.currentGameTime.ElapsedGameTime.Milliseconds;
            if (PowerUpSplittingBulletsDurationMS <= 0)
            {
                hasPowerUpSplittingBullets = false;
                PowerUpSplittingBulletsDurationMS = 0;
            }

        }
        #endregion

        /////////////////////////
        /// Getters/Setters   ///
        /////////////////////////
        #region Ship Getters/Setters
        public bool playerShipHasPowerUpPhaseShift()
        {
            // True while phase shift time remains.
            return hasPowerUpPhaseShift;
        }

        /// <summary>
        /// Returns the accumulated rotation matrix used for drawing and for new bullets.
        /// </summary>
        public Matrix getCurrentShipOrientation()
        {
            return mShipRotation;
        }

        /// <summary>
        /// Millisecond durations, 0 when the power-up is inactive.
        /// </summary>
        public int getPowerUpOmniweaponDuration()
        {
            return PowerUpOmniweaponDurationMS;
        }
        public int getPowerUpBulletSpreadDuration()
        {
            return PowerUpBulletSpreadDurationMS;
        }
        public int getPowerUpPhaseShiftDuration()
        {
            return PowerUpPhaseShiftDurationMS;
        }
        public int getPowerUpSplittingBulletsDuration()
        {
            return PowerUpSplittingBulletsDurationMS;
        }
        /// <summary>
        /// True between a black-hole pickup and the next black-hole shot.
        /// </summary>
        public bool isBlackHoleGunCharged()
        {
            return hasPowerUpBlackHole;
        }
        /// <summary>
        /// Converts to whole seconds rounded up, using decimal division so the fraction is kept
        /// before rounding. 4001 ms gives 5, 4000 gives 4, and 0 gives 0.
        /// </summary>
        public int getShortPowerUpOmniweaponDuration()
        {
            return (int)(Math.Ceiling((decimal)PowerUpOmniweaponDurationMS / 1000));
        }
        public int getShortPowerUpBulletSpreadDuration()
        {
            return (int)(Math.Ceiling((decimal)PowerUpBulletSpreadDurationMS / 1000));
        }
        public int getShortPowerUpPhaseShiftDuration()
        {
            return (int)(Math.Ceiling((decimal)PowerUpPhaseShiftDurationMS / 1000));
        }
        public int getShortPowerUpSplittingBulletsDuration()
        {
            return (int)(Math.Ceiling((decimal)PowerUpSplittingBulletsDurationMS / 1000));
        }
        #endregion
        /////////////////////////
        /// Getters/Setters   ///
        /////////////////////////
    }
}
