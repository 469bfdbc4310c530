/*
 * Configures the cyan engine flare trail by overriding InitializeSettings: a cap of 100 particles,
 * a one-second base lifetime and small particles that grow as they age.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Particle3DSample;

namespace QuaternionGame.MicrosoftParticleSystem.ParticleSystems
{
    class PlayerEngineFlareParticleSystem : ParticleSystem
    {
        public PlayerEngineFlareParticleSystem(Game game, ContentManager content)
            : base(game, content)
        {
        }

        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "images//particles//smoke_blue_bright";
            settings.MaxParticles = 100;

            settings.Duration = TimeSpan.FromSeconds(1);

            settings.DurationRandomness = 1.5f;

            // A sensitivity of 20 lets each particle take on much of the emitter's velocity, which
            // dwarfs the near-zero random velocity ranges set below.
            settings.EmitterVelocitySensitivity = 20f;

            //because flare is directional, it just shoots directly towards its position. No velocities to be changed here.
            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 1f;

            settings.MinVerticalVelocity = -0.1f;
            settings.MaxVerticalVelocity = 0.1f;

            // Alpha runs from 255 down to 128, so particles range from opaque to about half
            // transparent.
            settings.MinColor = new Color(0, 255, 252, 255);
            settings.MaxColor = new Color(0, 255, 255, 128);

            settings.MinRotateSpeed = -4;
            settings.MaxRotateSpeed = 4;

            settings.MinStartSize = 0.5f;
            settings.MaxStartSize = 1.5f;

            settings.MinEndSize = 2f;
            settings.MaxEndSize = 5.5f;
        }
    }
}
