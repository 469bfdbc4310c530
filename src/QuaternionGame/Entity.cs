/*
 * Base type for moving objects, holding a position, velocity and acceleration plus a bounding
 * sphere that follows the position. Update applies acceleration, then velocity, once per call;
 * Draw does nothing here, so derived types must supply rendering.
 */
#region Using Statements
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
    public class Entity
    {
        protected Vector3 vPosition = Vector3.Zero;
        protected Vector3 vVelocity = Vector3.Zero;
        protected Vector3 vAcceleration = Vector3.Zero;
        protected BoundingSphere collisionVolume;

        /// <summary>
        /// Size defaults to 0, which gives a point-sized sphere at the starting position.
        /// </summary>
        public Entity(Vector3 startingPosition, Vector3 startingVelocity, float size = 0)
        {
            vPosition = startingPosition;
            vVelocity = startingVelocity;
            collisionVolume = new BoundingSphere(vPosition, size);
        }

        /// <summary>
        /// Velocity gains the acceleration before position gains the velocity: velocity (0,1,0)
        /// with acceleration (0,1,0) moves the entity 2 units up on the first call.
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
            vVelocity += vAcceleration;
            vPosition += vVelocity;

            collisionVolume.Center = vPosition;
        }

        public virtual void Draw(GameTime gameTime)
        {

        }

        public Vector3 getPosition()
        {
            return vPosition;
        }

        public Vector3 getVelocity()
        {
            return vVelocity;
        }

        public Vector3 getAcceleration()
        {
            return vAcceleration;
        }

        /// <summary>
        /// The sphere is moved as well, so collision tests match right away; new velocity or
        /// acceleration only takes effect on the next Update.
        /// </summary>
        public void setPosition(Vector3 newPosition)
        {
            vPosition = newPosition;
            collisionVolume.Center = vPosition;
        }

        public void setVelocity(Vector3 newVelocity)
        {
            vVelocity = newVelocity;
        }

        public void setAcceleration(Vector3 newAcceleration)
        {
            vAcceleration = newAcceleration;
        }

        /**
         * Whether one sphere collides with another.
         */
        public bool hasCollidedWith(BoundingSphere potentialCollisionObject)
        {
            if (collisionVolume.Intersects(potentialCollisionObject))
            {
                return true;
            }
            return false;
        }
    }
}
