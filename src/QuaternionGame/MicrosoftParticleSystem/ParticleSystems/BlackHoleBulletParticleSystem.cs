/*
 * Sets up a short-lived purple particle effect by overriding ParticleSystem.InitializeSettings.
 * Every value matches EnemyBulletParticleSystem except the color.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Particle3DSample;

namespace QuaternionGame.MicrosoftParticleSystem.ParticleSystems
{
    class BlackHoleBulletParticleSystem : ParticleSystem
    {
        public BlackHoleBulletParticleSystem(Game game, ContentManager content) : base(game, content)
        {
        }

        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "images//particles//smoke_white_bright";

            settings.MaxParticles = 10000;

            // With DurationRandomness at 0, each particle lives exactly 0.2 seconds.
            settings.Duration = TimeSpan.FromSeconds(.2f);
            settings.DurationRandomness = 0;

            // Zero sensitivity means particles inherit none of the emitter's velocity, so they
            // stay near their emission point.
            settings.EmitterVelocitySensitivity = 0;

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 1;

            settings.MinVerticalVelocity = -.1f;
            settings.MaxVerticalVelocity = .1f;

            // Both bounds share one purple RGB value and differ only in alpha, 255 versus 128, so
            // particles vary only in opacity.
            settings.MinColor = new Color(189, 16, 220, 255);
            settings.MaxColor = new Color(189, 16, 220, 128);

            settings.MinRotateSpeed = 0;
            settings.MaxRotateSpeed = 0;

            settings.MinStartSize = .5f;
            settings.MaxStartSize = 1.5f;

            settings.MinEndSize = 2;
            settings.MaxEndSize = 5.5f;
        }
    }
}
