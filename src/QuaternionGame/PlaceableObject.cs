/*
 * Holds a model with a position and an orientation kept as yaw, pitch and roll angles, and
 * rebuilds a quaternion, a rotation matrix and six direction vectors from those angles. Each
 * rebuild rotates the saved original axes (front along -Z, top along +Y, right along +X), so the
 * direction vectors stay unit length and perpendicular. Update can spin the object about any mix
 * of the three axes by a fixed step per call. Draw hands the rotation matrix to the shared model
 * drawing routine.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace QuaternionGame {
    public class PlaceableObject {
        protected Vector3 vPosition, vFront, vBack, vTop, vBottom, vLeft, vRight;
        /// <summary>
        /// Copies of the starting axes; every rebuild transforms these, never the current vectors.
        /// </summary>
        protected Vector3 vOriginalFront, vOriginalBack, vOriginalTop, vOriginalBottom, vOriginalLeft, vOriginalRight;
        protected float rollRadians;
        protected float pitchRadians;
        protected float yawRadians;
        private Quaternion qYawPitchRoll;
        protected Matrix mRotationMatrix;
        protected Model model;
        private float rotationSpeed;

        private bool changesRoll = false;
        private bool changesPitch = false;
        private bool changesYaw = false;

        public PlaceableObject( Model newModel, Vector3 newPosition ) {
            //set up initial front, back, top, bottom matrix
            vFront = new Vector3( 0, 0, -1 );
            vBack = vFront * -1;
            vTop = new Vector3( 0, 1, 0 );
            vBottom = vTop * -1;
            vRight = new Vector3( 1, 0, 0 );
            vLeft = vRight * -1;

            model = newModel;
            vPosition = newPosition;
            // Only objects built with this two-argument constructor keep 0.0025; both longer
            // constructors overwrite it, with 0.0001 by default. A call with just a model and
            // position binds here because C# prefers the overload that needs no default arguments.
            rotationSpeed = 0.0025f;

            //identity
            rollRadians = 0;
            pitchRadians = 0;
            yawRadians = 0;
            //update original values
            vOriginalFront = vFront;
            vOriginalBack = vBack;
            vOriginalTop = vTop;
            vOriginalBottom = vBottom;
            vOriginalLeft = vLeft;
            vOriginalRight = vRight;
            mRotationMatrix = Matrix.Identity;
        }

        public PlaceableObject( Model newModel, Vector3 newPosition, Vector3 desiredFacingLocation, bool changeRollWithTime = false, bool changePitchWithTime = false, bool changeYawWithTime = false, float newRotationSpeed = 0.0001f )
            : this( newModel, newPosition ) {
            // Offset from the object to the point it should face.
            Vector3 v3ToTarget = desiredFacingLocation - vPosition;

            // The angles come from the starting front vector (0, 0, -1) and that offset; for an
            // offset of (1, 0, 0), yaw = atan2(0 - 1, -1 - 0) = atan2(-1, -1) ≈ -2.356 rad and
            // pitch = atan2(0, √2) = 0.
            pitchRadians = ComputePitch( ref vFront, ref v3ToTarget );
            yawRadians = ComputeYaw( ref vFront, ref v3ToTarget );

            qYawPitchRoll = Quaternion.CreateFromYawPitchRoll( yawRadians, pitchRadians, rollRadians );

            vFront = Vector3.Transform( vOriginalFront, qYawPitchRoll );
            vBack = -1 * vFront;
            vRight = Vector3.Transform( vOriginalRight, qYawPitchRoll );
            vLeft = -1 * vRight;
            vTop = Vector3.Transform( vOriginalTop, qYawPitchRoll );
            vBottom = -1 * vTop;
            mRotationMatrix = Matrix.CreateFromQuaternion( qYawPitchRoll );
            changesRoll = changeRollWithTime;
            changesPitch = changePitchWithTime;
            changesYaw = changeYawWithTime;
            rotationSpeed = newRotationSpeed;
        }

        public PlaceableObject( Model newModel, Vector3 newPosition, bool changeRollWithTime = false, bool changePitchWithTime = false, bool changeYawWithTime = false, float newRotationSpeed = 0.0001f )
            : this( newModel, newPosition ) {
            changesRoll = changeRollWithTime;
            changesPitch = changePitchWithTime;
            changesYaw = changeYawWithTime;
            rotationSpeed = newRotationSpeed;
        }

        public void Update( GameTime gameTime ) {
            if ( changesRoll ) {
                // Angles grow by rotationSpeed per call, not per second, so the spin rate depends
                // on how often Update is called.
                rollRadians += rotationSpeed;
            }
            if ( changesPitch ) {
                pitchRadians += rotationSpeed;
            }
            if ( changesYaw ) {
                yawRadians += rotationSpeed;
            }

            // convert radians to min: -2pi, max: 2pi
            while ( pitchRadians > 2 * MathHelper.Pi ) {
                // Wrapping keeps each angle within ±2π; for example, a yaw of 6.4 rad drops to
                // about 0.117 rad.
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


            qYawPitchRoll = Quaternion.CreateFromYawPitchRoll( yawRadians, pitchRadians, rollRadians );

            vFront = Vector3.Transform( vOriginalFront, qYawPitchRoll );
            vBack = -1 * vFront;
            vRight = Vector3.Transform( vOriginalRight, qYawPitchRoll );
            vLeft = -1 * vRight;
            vTop = Vector3.Transform( vOriginalTop, qYawPitchRoll );
            vBottom = -1 * vTop;
            mRotationMatrix = Matrix.CreateFromQuaternion( qYawPitchRoll );
        }

        public void Draw( GameTime gameTime ) {
            Game1.DrawModel( model, vPosition, mRotationMatrix, 1, 1, true );
        }

        protected float ComputeYaw( ref Vector3 origin, ref Vector3 target ) {
            return ( float ) Math.Atan2( origin.X - target.X, origin.Z - target.Z );
        }

        protected float ComputePitch( ref Vector3 origin, ref Vector3 target ) {
            // Atan2 of the height difference over the horizontal distance; the second argument is
            // never negative, so the result stays between -π/2 and π/2.
            return ( float ) Math.Atan2( target.Y - origin.Y, Math.Sqrt( Math.Pow( origin.X - target.X, 2 ) + Math.Pow( origin.Z - target.Z, 2 ) ) );
        }

        public Vector3 getPosition() {
            return new Vector3( vPosition.X, vPosition.Y, vPosition.Z );
        }
    }
}
