/*
 * Models one asteroid that drifts and spins inside a cube spanning -100 to 100 on each axis. The
 * constructors differ only in which of model, position and velocity come from the caller and which
 * are drawn from Game1.randomNumberGenerator; all of them give a random orientation and a bounding
 * sphere sized from the model size, a conversion constant and the scale. Each frame, Update
 * bounces the asteroid off the cube walls, advances its roll, rebuilds the rotation matrix, moves
 * it and recenters the sphere. Draw renders it with that matrix. Other code tests hits through the
 * sphere.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace QuaternionGame
{
    /// <summary>
    /// Instances depend on Game1's static random generator, models and particle systems, so those
    /// must be set up before any constructor or generateDeathEffect runs.
    /// </summary>
    public class Asteroid
    {
        // Used for preventing a visual glitch
        private bool hasBeenHit;

        // Self explanatory
        public Vector3 vPosition;
        /// <summary>
        /// The per-frame step is vVelocity times speed, not vVelocity itself; the random
        /// constructors keep each component strictly between -1 and 1.
        /// </summary>
        public Vector3 vVelocity;

        private Model asteroidModel;
        /// <summary>
        /// Feeds only the collision radius, which is this value times
        /// Game1.CONVERT_3DSMAX2011_UNITS_TO_XNA times scale.
        /// </summary>
        private int modelSizeIn3DSMax;
        /// <summary>
        /// Multiplier applied to vVelocity in Update: 0.1, or 0.1 times speedScale in the second
        /// and third constructors.
        /// </summary>
        private float speed;
        private float scale;
        /// <summary>
        /// Yaw and pitch stay fixed after construction; only roll changes while the asteroid spins.
        /// </summary>
        private float yawRadians;
        private float pitchRadians;
        private float rollRadians;
        /// <summary>
        /// Radians added to roll on each Update call, so one full turn takes about 628 updates.
        /// </summary>
        private float rotationSpeed;
        private int damage;

        // Invisible object that is in every game object that can collide with anything. It's used for any intersections with other bounding spheres.
        private BoundingSphere collisionVolume;

        // Matrix necessary for rotating object
        private Matrix mRotationMatrix;

        // Quaternion object used for building the rotation matrix
        private Quaternion qYawPitchRoll;

        /// <summary>
        /// Copies the caller's position and velocity unchanged and ignores any speed scaling, so
        /// speed stays at 0.1.
        /// </summary>
        public Asteroid(Model newAsteroidModel, Vector3 vAsteroidPosition, Vector3 vAsteroidVelocity, int newModelSizeIn3DSMax = 150, float newScale = 1.0f, int newDamage = 40)
        {
            speed = 0.1f;
            rotationSpeed = 0.01f;
            scale = newScale;
            modelSizeIn3DSMax = newModelSizeIn3DSMax;
            vPosition = new Vector3(vAsteroidPosition.X, vAsteroidPosition.Y, vAsteroidPosition.Z);
            vVelocity = new Vector3(vAsteroidVelocity.X, vAsteroidVelocity.Y, vAsteroidVelocity.Z);
            asteroidModel = newAsteroidModel;
            damage = newDamage;
            hasBeenHit = false;

            // Next(0, 361) yields whole degrees from 0 to 360 inclusive, converted to radians.
            yawRadians = MathHelper.ToRadians(Game1.randomNumberGenerator.Next(0, 361));
            pitchRadians = MathHelper.ToRadians(Game1.randomNumberGenerator.Next(0, 361));
            rollRadians = MathHelper.ToRadians(Game1.randomNumberGenerator.Next(0, 361));

            qYawPitchRoll = Quaternion.CreateFromYawPitchRoll(yawRadians, pitchRadians, rollRadians);
            mRotationMatrix = Matrix.CreateFromQuaternion(qYawPitchRoll);

            // With the defaults the radius is 150 times the conversion constant; a scale of 3
            // triples it.
            collisionVolume = new BoundingSphere(vPosition, modelSizeIn3DSMax * Game1.CONVERT_3DSMAX2011_UNITS_TO_XNA * scale);
        }

        /// <summary>
        /// Uses the given position but draws a random velocity the same way the next two
        /// constructors do.
        /// </summary>
        public Asteroid(Model newAsteroidModel, Vector3 vAsteroidPosition, int newModelSizeIn3DSMax = 150, float newScale = 1.0f, float speedScale = 1.0f, int newDamage = 40)
        {
            speed = 0.1f * speedScale;
            rotationSpeed = 0.01f;
            scale = newScale;
            modelSizeIn3DSMax = newModelSizeIn3DSMax;
            vPosition = new Vector3(vAsteroidPosition.X, vAsteroidPosition.Y, vAsteroidPosition.Z);
            asteroidModel = newAsteroidModel;
            damage = newDamage;

            // NextDouble returns values in [0, 1), so each magnitude is below 1 before the sign is
            // chosen.
            float xVel = (float)Game1.randomNumberGenerator.NextDouble();
            float yVel = (float)Game1.randomNumberGenerator.NextDouble();
            float zVel = (float)Game1.randomNumberGenerator.NextDouble();

            // Next(0, 2) returns 0 or 1, and 0 negates that axis, so each sign is an even chance.
            int flipX = Game1.randomNumberGenerator.Next(0, 2);
            int flipY = Game1.randomNumberGenerator.Next(0, 2);
            int flipZ = Game1.randomNumberGenerator.Next(0, 2);

            yawRadians = MathHelper.ToRadians(Game1.randomNumberGenerator.Next(0, 361));
            pitchRadians = MathHelper.ToRadians(Game1.randomNumberGenerator.Next(0, 361));
            rollRadians = MathHelper.ToRadians(Game1.randomNumberGenerator.Next(0, 361));

            qYawPitchRoll = Quaternion.CreateFromYawPitchRoll(yawRadians, pitchRadians, rollRadians);
            mRotationMatrix = Matrix.CreateFromQuaternion(qYawPitchRoll);

            // Depending on the random flip it'll flip the sign of velocities
            if (flipX == 0)
                xVel *= -1;

            if (flipY == 0)
                yVel *= -1;

            if (flipZ == 0)
                zVel *= -1;

            // Example: xVel 0.4 with flipX 0 becomes -0.4; a velocity of (-0.4, 0.7, 0.2) at speed
            // 0.1 moves the asteroid (-0.04, 0.07, 0.02) per Update.
            vVelocity = new Vector3(xVel, yVel, zVel);

            collisionVolume = new BoundingSphere(vPosition, modelSizeIn3DSMax * Game1.CONVERT_3DSMAX2011_UNITS_TO_XNA * scale);
        }

        /// <summary>
        /// Draws both position and velocity at random and, unlike the parameterless constructor,
        /// may place the asteroid right at the origin.
        /// </summary>
        public Asteroid(Model newAsteroidModel, int newModelSizeIn3DSMax = 150, float newScale = 1.0f, float speedScale = 1.0f, int newDamage = 40)
        {
            speed = 0.1f * speedScale;
            rotationSpeed = 0.01f;
            scale = newScale;
            modelSizeIn3DSMax = newModelSizeIn3DSMax;
            asteroidModel = newAsteroidModel;
            damage = newDamage;

            // Next(-100, 101) gives whole numbers from -100 to 100, so the start point lies inside
            // the region isOutOfBounds accepts.
            vPosition = new Vector3(Game1.randomNumberGenerator.Next(-100, 101), Game1.randomNumberGenerator.Next(-100, 101), Game1.randomNumberGenerator.Next(-100, 101));

            float xVel = (float)Game1.randomNumberGenerator.NextDouble();
            float yVel = (float)Game1.randomNumberGenerator.NextDouble();
            float zVel = (float)Game1.randomNumberGenerator.NextDouble();

            int flipX = Game1.randomNumberGenerator.Next(0, 2);
            int flipY = Game1.randomNumberGenerator.Next(0, 2);
            int flipZ = Game1.randomNumberGenerator.Next(0, 2);

            yawRadians = MathHelper.ToRadians(Game1.randomNumberGenerator.Next(0, 361));
            pitchRadians = MathHelper.ToRadians(Game1.randomNumberGenerator.Next(0, 361));
            rollRadians = MathHelper.ToRadians(Game1.randomNumberGenerator.Next(0, 361));

            qYawPitchRoll = Quaternion.CreateFromYawPitchRoll(yawRadians, pitchRadians, rollRadians);
            mRotationMatrix = Matrix.CreateFromQuaternion(qYawPitchRoll);

            // Depending on the random flip it'll flip the sign of velocities
            if (flipX == 0)
                xVel *= -1;

            if (flipY == 0)
                yVel *= -1;

            if (flipZ == 0)
                zVel *= -1;

            vVelocity = new Vector3(xVel, yVel, zVel);

            collisionVolume = new BoundingSphere(vPosition, modelSizeIn3DSMax * Game1.CONVERT_3DSMAX2011_UNITS_TO_XNA * scale);
        }

        /* Creates an asteroid at a random position around < 100, 100, 100 > that's not within 15.0F of the player using a random model
        *  and randomizing its velocity by their respective combinations of positive and negative
        */

        public Asteroid(int newDamage = 40)
        {
            // This constructor fixes scale at 3 and size at 150, and picks the model at random.
            speed = 0.1f;
            rotationSpeed = 0.01f;
            scale = 3.0f;
            modelSizeIn3DSMax = 150;
            asteroidModel = getRandomAsteroidModel();
            damage = newDamage;

            vPosition = new Vector3(Game1.randomNumberGenerator.Next(-100, 101), Game1.randomNumberGenerator.Next(-100, 101), Game1.randomNumberGenerator.Next(-100, 101));

            // Redraws until the point is at least 15 from the origin; for example, (10, 5, 0) is
            // about 11.18 away and gets redrawn. The loop can repeat several times but ends, since
            // most of the cube lies outside that radius.
            while (Vector3.Distance(vPosition, Vector3.Zero) < 15.0f)
                vPosition = new Vector3(Game1.randomNumberGenerator.Next(-100, 101), Game1.randomNumberGenerator.Next(-100, 101), Game1.randomNumberGenerator.Next(-100, 101));

            float xVel = (float)Game1.randomNumberGenerator.NextDouble();
            float yVel = (float)Game1.randomNumberGenerator.NextDouble();
            float zVel = (float)Game1.randomNumberGenerator.NextDouble();

            int flipX = Game1.randomNumberGenerator.Next(0, 2);
            int flipY = Game1.randomNumberGenerator.Next(0, 2);
            int flipZ = Game1.randomNumberGenerator.Next(0, 2);

            yawRadians = MathHelper.ToRadians(Game1.randomNumberGenerator.Next(0, 361));
            pitchRadians = MathHelper.ToRadians(Game1.randomNumberGenerator.Next(0, 361));
            rollRadians = MathHelper.ToRadians(Game1.randomNumberGenerator.Next(0, 361));

            qYawPitchRoll = Quaternion.CreateFromYawPitchRoll(yawRadians, pitchRadians, rollRadians);
            mRotationMatrix = Matrix.CreateFromQuaternion(qYawPitchRoll);

            // Depending on the random flip it'll flip the sign of velocities
            if (flipX == 0)
                xVel *= -1;

            if (flipY == 0)
                yVel *= -1;

            if (flipZ == 0)
                zVel *= -1;

            vVelocity = new Vector3(xVel, yVel, zVel);

            collisionVolume = new BoundingSphere(vPosition, modelSizeIn3DSMax * Game1.CONVERT_3DSMAX2011_UNITS_TO_XNA * scale);
        }

        
        // Useful for dealing with powerup logic. Should be called when invincibility wears out.
        public void restoreInitialSpeed()
        {
            // Scales the current velocity in place by speed. Repeated calls compound: with speed
            // 0.1, (1, 0, 0) becomes (0.1, 0, 0) and then (0.01, 0, 0).
            vVelocity *= speed;
        }

        public void Update(GameTime gameTime)
        {
            // Negates all three components when any axis has left the cube, not just the axis that
            // crossed. The move further down then carries it back inward; for example, X at 100.05
            // moving at +0.05 per step returns to 100.0.
            if (isOutOfBounds())
                vVelocity *= -1;

            // A simulation of the asteroid "spinning"
            rollRadians += rotationSpeed;

            // Updating the matrix used to rotate, using rollRadians offset by rotationSpeed
            qYawPitchRoll = Quaternion.CreateFromYawPitchRoll(yawRadians, pitchRadians, rollRadians);
            // Rebuilt from the three stored angles each frame rather than multiplied onto the
            // previous matrix, so rounding errors do not pile up in the matrix.
            mRotationMatrix = Matrix.CreateFromQuaternion(qYawPitchRoll);

            // Updating position
            vPosition = vPosition + vVelocity * speed;

            // Updating collisionVolume
            collisionVolume.Center = vPosition;
        }

        public void Draw(GameTime gameTime)
        {
            // Renders with the position and rotation matrix left by the most recent Update.
            Game1.DrawModelNoLighting(asteroidModel, vPosition, mRotationMatrix, scale, 1.0f);
        }

        // Used for finding a random model within the asteroid manager when it's time to make them
        private Model getRandomAsteroidModel()
        {
            // Next(0, 5) returns 0 to 4, so each of the five models is equally likely.
            switch(Game1.randomNumberGenerator.Next(0, 5))
            { 
                case 0:
                    return Game1.asteroidModel_0;
                case 1:
                    return Game1.asteroidModel_1;
                case 2:
                    return Game1.asteroidModel_2;
                case 3:
                    return Game1.asteroidModel_3;
                case 4:
                    return Game1.asteroidModel_4;
                default:
                    return Game1.asteroidModel_0;
            }
        }

        // Makes a call to another method in another class to generate particles.
        public virtual void generateDeathEffect()
        {
            // Creates 5 particles in that area
            for (int i = 0; i < 5; i++)
                Game1.asteroidExplosionParticles.AddParticle(vPosition, vVelocity);
        }

        // Detects if the asteroid is outside the bounds of the level
        public bool isOutOfBounds()
        {
            // Comparisons are strict, so a coordinate of exactly 100 or -100 still counts as
            // inside.
            if (vPosition.X < -100f || vPosition.X > 100f || vPosition.Y < -100f || vPosition.Y > 100f || vPosition.Z < -100f || vPosition.Z > 100f)
                return true;
            return false;
        }

        // Detects if the asteroid has collided with any given bounding sphere
        public bool hasCollidedWith(BoundingSphere potentialCollisionObject)
        {
            // The sphere's center tracks vPosition only through Update, so a position set directly
            // on the public field is not seen here until the next Update.
            if (collisionVolume.Intersects(potentialCollisionObject))
            {
                return true;
            }
            return false;
        }

        // Self explanatory

        public BoundingSphere getCollisionVolume()
        {
            // BoundingSphere is a struct, so callers get a copy, and changing it does not move
            // this asteroid's volume.
            return collisionVolume;
        }

        public Vector3 getPosition()
        {
            return vPosition;
        }

        public Vector3 getVelocity()
        {
            return vVelocity;
        }

        public float getScale()
        {
            return scale;
        }

        public int getDamage()
        {
            return damage;
        }

        // Prevents a visual glitch that causes some asteroids to appear in front of nebulae
        public bool getHasBeenHit()
        {
            // Only setHasBeenHit changes this flag; nothing in this class reads it, so its effect
            // depends on the callers.
            return hasBeenHit;
        }

        public void setHasBeenHit(bool hasAsteroidBeenHit)
        {
            hasBeenHit = hasAsteroidBeenHit;
        }
    }
}
