/*
 * Sets up a fire-textured particle effect by overriding ParticleSystem.InitializeSettings. The
 * particles are faint, grow as they age, use additive blending and drift upward under a positive Y
 * gravity.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Particle3DSample
{
    class FireParticleSystem : ParticleSystem
    {
        public FireParticleSystem(Game game, ContentManager content) : base(game, content)
        {
        }

        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "fire";

            // Expanded the max particles in order to allow a fog-like effect.
            settings.MaxParticles = 2400;

            settings.Duration = TimeSpan.FromSeconds(2);

            settings.DurationRandomness = 1;

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = -10;
            settings.MaxVerticalVelocity = 10;

            // As a demonstration, a negative gravity makes the particles float upwards.
            settings.Gravity = new Vector3(0, 15, 0);

            // Alpha stays between 10 and 40 out of 255, so each particle is faint on its own and
            // the effect builds where many overlap.
            settings.MinColor = new Color(255, 255, 255, 10);
            settings.MaxColor = new Color(255, 255, 255, 40);

            settings.MinStartSize = 5;
            settings.MaxStartSize = 10;

            // End sizes of 10 to 40 exceed start sizes of 5 to 10, so every particle swells over
            // its lifetime.
            settings.MinEndSize = 10;
            settings.MaxEndSize = 40;

            // Use additive blending.
            settings.BlendState = BlendState.Additive;
        }
    }
}
