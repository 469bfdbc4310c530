/*
 * Defines a pickup that drifts inside a 200-unit cube centred on the origin, spinning as it goes,
 * and reports collisions with other bounding spheres. The constructor picks a random orientation
 * and a random drift direction. Each Update moves the pickup, reverses its velocity once it is
 * outside the cube, and rebuilds the rotation matrix that Draw uses. The type given at
 * construction is only stored and returned here.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace QuaternionGame {
    public class PowerUp {
        //instance variables
        private Vector3 vPosition;
        private Vector3 vVelocity;
        private Model powerUpModel;
        private float modelSizeIn3DSMax;
        private float speed;
        private float scale;
        private BoundingSphere collisionVolume;
        private PowerUpType powerUpType;
        private float yawRadians, pitchRadians, rollRadians;
        private float rotationSpeed;
        private float opacity;
        private Matrix mRotationMatrix;
        private Quaternion qYawPitchRoll;

        /// <summary>
        /// Each kind has an explicit number from 0 to 6, so casts between int and this enum are
        /// stable.
        /// </summary>
        public enum PowerUpType {
            PHASE_SHIFT = 0,
            BULLET_SPREAD = 1,
            SHIELD = 2,
            OMNIWEAPON = 3,
            HEAL = 4,
            SPLITTING_BULLETS = 5,
            BLACK_HOLE = 6
        } // end enum

        public PowerUp( Model newPowerUpModel, Vector3 newPosition, PowerUpType newPowerUpType, float newOpacity = 1.0f ) {
            //initialize variables
            speed = 0.1f;
            scale = 1;
            modelSizeIn3DSMax = 57;
            opacity = newOpacity;
            rotationSpeed = 0.03f;

            vPosition = newPosition;
            powerUpModel = newPowerUpModel;
            // Each starting angle is a whole number of degrees from 0 to 360 inclusive, converted
            // to radians.
            yawRadians = MathHelper.ToRadians( Game1.randomNumberGenerator.Next( 0, 361 ) );
            pitchRadians = MathHelper.ToRadians( Game1.randomNumberGenerator.Next( 0, 361 ) );
            rollRadians = MathHelper.ToRadians( Game1.randomNumberGenerator.Next( 0, 361 ) );

            qYawPitchRoll = Quaternion.CreateFromYawPitchRoll( yawRadians, pitchRadians, rollRadians );
            mRotationMatrix = Matrix.CreateFromQuaternion( qYawPitchRoll );


            // Used to vary the generation of the random
            // directions the power up will move in
            float floatSpeedX = ( float ) Game1.randomNumberGenerator.NextDouble();
            float floatSpeedY = ( float ) Game1.randomNumberGenerator.NextDouble();
            float floatSpeedZ = ( float ) Game1.randomNumberGenerator.NextDouble();

            // Each component is NextDouble() in [0, 1), made negative on a coin flip, so every
            // axis moves at under 1 unit per step before the 0.1 speed factor; the vector is not
            // normalised.
            int signX = Game1.randomNumberGenerator.Next( 0, 2 );
            int signY = Game1.randomNumberGenerator.Next( 0, 2 );
            int signZ = Game1.randomNumberGenerator.Next( 0, 2 );

            if ( signX == 0 ) {
                floatSpeedX *= ( -1.0f );
            }
            if ( signY == 0 ) {
                floatSpeedY *= ( -1.0f );
            }
            if ( signZ == 0 ) {
                floatSpeedZ *= ( -1.0f );
            }

            // Assigning the current velocity of the power up
            vVelocity = new Vector3( floatSpeedX, floatSpeedY, floatSpeedZ );

            // Assigning the collision radius of the power up
            collisionVolume = new BoundingSphere( vPosition, ( modelSizeIn3DSMax * Game1.CONVERT_3DSMAX2011_UNITS_TO_XNA * scale ) * 4 );

            //assign power up type
            powerUpType = newPowerUpType;
        }

        public void Update( GameTime gameTime ) {
            // The bounds check comes before the move and flips all three components even if only
            // one axis is outside; for example, at X = 100.05 with velocity X = 0.5, the flip
            // moves it back by 0.05 to 100.0 this step.
            if ( isOutOfBounds() ) {
                vVelocity *= -1;
            }
            vPosition += vVelocity * speed;
            collisionVolume.Center = vPosition;
            // Only roll and yaw turn, by 0.03 rad per call; pitch keeps its starting value.
            rollRadians += rotationSpeed;
            yawRadians += rotationSpeed;
            qYawPitchRoll = Quaternion.CreateFromYawPitchRoll( yawRadians, pitchRadians, rollRadians );
            mRotationMatrix = Matrix.CreateFromQuaternion( qYawPitchRoll );
        }

        public void Draw( GameTime gameTime ) {
            Game1.DrawModel( powerUpModel, vPosition, mRotationMatrix, scale, opacity, true );
        }

        /// <summary>
        /// The limits are exclusive, so a coordinate of exactly ±100 still counts as inside.
        /// </summary>
        public bool isOutOfBounds() {
            //if outside of the game cube
            if ( vPosition.X < -100 || vPosition.X > 100 || vPosition.Y < -100 || vPosition.Y > 100 || vPosition.Z < -100 || vPosition.Z > 100 ) {
                return true;
            }
            else {
                return false;
            }
        }

        public bool hasCollidedWith( BoundingSphere potentialCollisionObject ) {
            if ( collisionVolume.Intersects( potentialCollisionObject ) ) {
                return true;
            }
            else {
                return false;
            }
        }

        public BoundingSphere getCollisionVolume() {
            return collisionVolume;
        }

        public PowerUpType getPowerUpType() {
            return powerUpType;
        }
    }
}
