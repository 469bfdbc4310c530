/*
 * Configures the particle system for the black hole's centre by overriding InitializeSettings:
 * large, white, additively blended particles with zero random velocity and no lifetime randomness.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Particle3DSample;

namespace QuaternionGame.MicrosoftParticleSystem.ParticleSystems
{
    class BlackHoleCenterParticleSystem : ParticleSystem
    {
        public BlackHoleCenterParticleSystem(Game game, ContentManager content)
            : base(game, content)
        { }

        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "images//particles//blackhole5";

            settings.MaxParticles = 10000;

            settings.Duration = TimeSpan.FromSeconds(1);

            // With zero randomness, every particle lives exactly one second.
            settings.DurationRandomness = 0;

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 0;

            settings.MinVerticalVelocity = 0;
            settings.MaxVerticalVelocity = 0;

            settings.EndVelocity = 0;

            settings.MinColor = Color.White;
            settings.MaxColor = Color.White;

            settings.MinRotateSpeed = 0;
            settings.MaxRotateSpeed = 4;

            settings.MinStartSize = 25;
            settings.MaxStartSize = 90;

            settings.MinEndSize = 20;
            settings.MaxEndSize = 80;

            // Additive blending adds each particle's color to what lies behind it, so overlapping
            // white particles brighten the image rather than hide each other.
            settings.BlendState = BlendState.Additive;
        }

    }
}
