using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Particle3DSample
{
    // Settings class controls the appearance and animation of a particle system.
    public class ParticleSettings
    {
        // Name of the texture used to render particles.
        public string TextureName = null;


        // Maximum number of particles that can be displayed at one time.
        public int MaxParticles = 100;


        // How long these particles will last.
        public TimeSpan Duration = TimeSpan.FromSeconds(1);

        // If greater than zero, some particles will last a shorter time than others.
        public float DurationRandomness = 0;


        // Controls how much particles are influenced by the velocity of the object
        // which created them.
        public float EmitterVelocitySensitivity = 1;


        // Range of values controlling the particle velocity, which is picked randomly
        // and then remains constant for the lifetime of the particle.
        public float MinHorizontalVelocity = 0;
        /// <summary>
        /// Horizontal and vertical velocities are each picked from their range once per particle
        /// and then held constant.
        /// </summary>
        public float MaxHorizontalVelocity = 0;
        public float MinVerticalVelocity = 0;
        public float MaxVerticalVelocity = 0;


        // Direction and strength of the gravity effect. Note that this can point in
        // any direction, not just down!
        public Vector3 Gravity = new Vector3(0, 0, 0);


        // Controls how the particle velocity will change during the course of its life.
        // Values larger than 1 make the particles speed up over time, while values
        // smaller than 1 make them slow down.
        public float EndVelocity = 1;


        // Range of values controlling the particle tint, how fast the particles rotate
        // and how large they start. These values are used to pick a random value when
        // a particle is first created, which then remains constant for its lifetime.
        public Color MinColor = Color.White;
        /// <summary>
        /// Color is chosen between MinColor and MaxColor at creation; equal values give a fixed
        /// tint.
        /// </summary>
        public Color MaxColor = Color.White;

        public float MinRotateSpeed = 0;
        public float MaxRotateSpeed = 0;

        /// <summary>
        /// Start and end sizes are each picked from their range, and the particle's size is
        /// interpolated from start to end over its lifetime.
        /// </summary>
        public float MinStartSize = 100;
        public float MaxStartSize = 100;


        // Range of values controlling how large the particles become when they expire.
        // Particle size is interpolated between minSize and maxSize over the course of
        // the particle lifetime.
        public float MinEndSize = 100;
        public float MaxEndSize = 100;


        // Alpha blending settings.
        public BlendState BlendState = BlendState.NonPremultiplied;
    }
}
