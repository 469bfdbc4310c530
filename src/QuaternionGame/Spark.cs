/*
 * A short-lived particle that drifts from a spawn point, fast at first and slower as it ages, and
 * flags itself for removal after 1500 ms. The constructors differ in how the model, size and
 * direction are picked: a random color model, a given model with a size range, or a given
 * direction and speed. The collision sphere's radius follows the drawing scale, and Update keeps
 * its center on the particle. Callers poll needsToBeRemoved and isOutOfBounds to decide when to
 * drop it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace QuaternionGame
{
    public class Spark
    {
        private Vector3 vPosition;
        private Vector3 vVelocity;
        private Model sparkModel;
        private float speed;
        /// <summary>
        /// Lifetime in ms, and also the numerator of the speed factor in Update.
        /// </summary>
        private int lifeSpanMs = 1500;
        private int timeElapsed = 0;
        private BoundingSphere collisionVolume;
        private float drawingScale = 1f;
        /// <summary>
        /// Set by Update once the lifetime has passed; the spark still moves on each Update until a
        /// caller removes it.
        /// </summary>
        private bool needsToDie = false;

        /// <summary>
        /// Random direction, one of three color models and a scale from 0 to 3.
        /// </summary>
        public Spark(Vector3 vSparkPosition)
        {
            
            speed = 0.01f;

            // NextDouble gives a value in [0, 1), and a Next(0, 2) result of 0 flips the sign with
            // even odds, so each component lies in (-1, 1) and the direction is not normalized.
            float velocityX = (float)Game1.randomNumberGenerator.NextDouble();
            float velocityY = (float)Game1.randomNumberGenerator.NextDouble();
            float velocityZ = (float)Game1.randomNumberGenerator.NextDouble();

            int randomInvertX = Game1.randomNumberGenerator.Next(0, 2);
            int randomInvertY = Game1.randomNumberGenerator.Next(0, 2);
            int randomInvertZ = Game1.randomNumberGenerator.Next(0, 2);

            if (randomInvertX == 0)
                velocityX *= -1;
            if (randomInvertY == 0)
                velocityY *= -1;
            if (randomInvertZ == 0)
                velocityZ *= -1;

            vVelocity = new Vector3(velocityX, velocityY, velocityZ);

            vPosition = new Vector3(vSparkPosition.X, vSparkPosition.Y, vSparkPosition.Z);

            // Picks one of three color models with equal odds, since Next(0, 3) yields 0, 1 or 2.
            switch (Game1.randomNumberGenerator.Next(0, 3))
            {
                case 0:
                    sparkModel = Game1.mSparkOrange;
                    break;
                case 1:
                    sparkModel = Game1.mSparkRed;
                    break;
                case 2:
                    sparkModel = Game1.mSparkWhite;
                    break;
                default:
                    sparkModel = Game1.mSparkWhite;
                    break;
            }

            // A whole-number scale from 0 to 3, since Next excludes 4.
            drawingScale = Game1.randomNumberGenerator.Next(0, 4);

            // The radius is half a converted model unit times the scale, so scale 2 gives a radius
            // of one converted unit.
            collisionVolume = new BoundingSphere(vPosition, (Game1.CONVERT_3DSMAX2011_UNITS_TO_XNA * 0.5f) * drawingScale);


        }

        /// <summary>
        /// Same random direction, with the caller's model and a scale from minSize to maxSize - 1,
        /// which is 4 to 7 by default.
        /// </summary>
        public Spark(Model newSparkModel, Vector3 vSparkPosition, int minSize=4, int maxSize=8)
        {
            speed = 0.01f;

            float velocityX = (float)Game1.randomNumberGenerator.NextDouble();
            float velocityY = (float)Game1.randomNumberGenerator.NextDouble();
            float velocityZ = (float)Game1.randomNumberGenerator.NextDouble();

            int randomInvertX = Game1.randomNumberGenerator.Next(0, 2);
            int randomInvertY = Game1.randomNumberGenerator.Next(0, 2);
            int randomInvertZ = Game1.randomNumberGenerator.Next(0, 2);

            if (randomInvertX == 0)
                velocityX *= -1;
            if (randomInvertY == 0)
                velocityY *= -1;
            if (randomInvertZ == 0)
                velocityZ *= -1;

            vVelocity = new Vector3(velocityX, velocityY, velocityZ);

            vPosition = new Vector3(vSparkPosition.X, vSparkPosition.Y, vSparkPosition.Z);

            sparkModel = newSparkModel;

            drawingScale = Game1.randomNumberGenerator.Next(minSize, maxSize);

            collisionVolume = new BoundingSphere(vPosition, (Game1.CONVERT_3DSMAX2011_UNITS_TO_XNA * 0.5f) * drawingScale);
        
        }

        /// <summary>
        /// Uses the given direction as the velocity unchanged, so its length and newSparkSpeed
        /// together set the drift rate; the scale is 1 to 3.
        /// </summary>
        public Spark(Model newSparkModel, Vector3 vSparkPosition, Vector3 vSparkDirection, float newSparkSpeed=.01f)
        {
            speed = newSparkSpeed;       
            vPosition = new Vector3(vSparkPosition.X, vSparkPosition.Y, vSparkPosition.Z);
            vVelocity = new Vector3(vSparkDirection.X, vSparkDirection.Y, vSparkDirection.Z);
            sparkModel = newSparkModel;
            drawingScale = Game1.randomNumberGenerator.Next(1, 4);
            collisionVolume = new BoundingSphere(vPosition, (Game1.CONVERT_3DSMAX2011_UNITS_TO_XNA * 0.5f) * drawingScale);

        }

        /// <summary>
        /// Builds a spark the same way as the position-only constructor.
        /// </summary>
        public Spark(Vector3 vSparkPosition, bool playerShipFlares)
        {

            speed = 0.01f;
            float velocityX = (float)Game1.randomNumberGenerator.NextDouble();
            float velocityY = (float)Game1.randomNumberGenerator.NextDouble();
            float velocityZ = (float)Game1.randomNumberGenerator.NextDouble();

            int randomInvertX = Game1.randomNumberGenerator.Next(0, 2);
            int randomInvertY = Game1.randomNumberGenerator.Next(0, 2);
            int randomInvertZ = Game1.randomNumberGenerator.Next(0, 2);

            if (randomInvertX == 0)
                velocityX *= -1;
            if (randomInvertY == 0)
                velocityY *= -1;
            if (randomInvertZ == 0)
                velocityZ *= -1;

            vVelocity = new Vector3(velocityX, velocityY, velocityZ);

            vPosition = new Vector3(vSparkPosition.X, vSparkPosition.Y, vSparkPosition.Z);

            switch (Game1.randomNumberGenerator.Next(0, 3))
            {
                case 0:
                    sparkModel = Game1.mSparkOrange;
                    break;
                case 1:
                    sparkModel = Game1.mSparkRed;
                    break;
                case 2:
                    sparkModel = Game1.mSparkWhite;
                    break;
                default:
                    sparkModel = Game1.mSparkWhite;
                    break;
            }

            drawingScale = Game1.randomNumberGenerator.Next(0, 4);

            collisionVolume = new BoundingSphere(vPosition, (Game1.CONVERT_3DSMAX2011_UNITS_TO_XNA * 0.5f) * drawingScale);
        }

        public void Update(GameTime gameTime)
        {
            // Age counts ElapsedGameTime from Game1.currentGameTime, not from the parameter.
            timeElapsed += Game1.currentGameTime.ElapsedGameTime.Milliseconds;
            if (timeElapsed > lifeSpanMs)
            {
                needsToDie = true;
            }

            // The step shrinks with age: lifeSpanMs / timeElapsed is 15 at 100 ms, 1.5 at 1000 ms
            // and 1 at 1500 ms, multiplied by speed and the velocity.
            vPosition += vVelocity * speed * ((float)lifeSpanMs / timeElapsed);
            collisionVolume.Center = vPosition;
        }

        public void Draw(GameTime gameTime)
        {
            // Drawn without rotation, scaled by drawingScale.
            Game1.DrawModel(sparkModel, vPosition, Matrix.Identity, drawingScale, 1.0f, true);
        }
        
        public bool hasCollidedWith(BoundingSphere potentialCollisionObject)
        {
            if (collisionVolume.Intersects(potentialCollisionObject))
                return true;
            else
                return false;
        }

        public BoundingSphere getCollisionVolume()
        {
            // Returns a copy, since BoundingSphere is a struct.
            return collisionVolume;
        }

        public Vector3 getPosition()
        {
            return vPosition;
        }

        public bool isOutOfBounds()
        {
            // True once any coordinate leaves the range -150 to 150 on its axis.
            if ((vPosition.X < -150f) || (vPosition.X > 150.0f)
                || (vPosition.Y < -150f) || (vPosition.Y > 150.0f)
                || (vPosition.Z < -150f) || (vPosition.Z > 150.0f))
            {
                return true;
            }
            else
                return false;
        }

        public bool needsToBeRemoved()
        {
            return needsToDie;
        }

    }

}
