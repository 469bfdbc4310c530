/*
 * Configures the trail particles for pulsar bullets by overriding InitializeSettings: short-lived
 * particles that do not rotate, with a cap of 10000.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Particle3DSample;

namespace QuaternionGame.MicrosoftParticleSystem.ParticleSystems
{
    class PulsarBulletParticleSystem : ParticleSystem
    {
        public PulsarBulletParticleSystem(Game game, ContentManager content)
            : base(game, content)
        {
        }

        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "images//particles//smoke_white_bright";
            settings.MaxParticles = 10000;

            // A 0.2-second lifetime with zero randomness makes each particle vanish exactly 200 ms
            // after it is added, which keeps the trail short.
            settings.Duration = TimeSpan.FromSeconds(.2f);

            settings.DurationRandomness = 0 ;

            // Zero sensitivity makes particles ignore the velocity passed in when they are added,
            // unlike the engine flare's 20.
            settings.EmitterVelocitySensitivity = 0;

            //because bullet is directional, it just shoots directly towards its position. No velocities to be changed here.
            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 1f;

            settings.MinVerticalVelocity = -0.1f;
            settings.MaxVerticalVelocity = 0.1f;

            // Between the two colors, only green (118 to 188) and alpha (255 to 128) vary.
            settings.MinColor = new Color(152, 118, 54, 255);
            settings.MaxColor = new Color(152, 188, 54, 128);

            settings.MinRotateSpeed = 0;
            settings.MaxRotateSpeed = 0;

            settings.MinStartSize = 0.5f;
            settings.MaxStartSize = 1.5f;

            settings.MinEndSize = 2f;
            settings.MaxEndSize = 5.5f;
        }
    }
}
