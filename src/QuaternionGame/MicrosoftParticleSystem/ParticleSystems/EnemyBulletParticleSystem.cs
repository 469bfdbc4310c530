/*
 * Sets up a short-lived green particle effect for enemy bullets through
 * ParticleSystem.InitializeSettings. It shares every value except color with
 * BlackHoleBulletParticleSystem.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Particle3DSample;

namespace QuaternionGame.MicrosoftParticleSystem.ParticleSystems
{
    class EnemyBulletParticleSystem : ParticleSystem
    {
        public EnemyBulletParticleSystem(Game game, ContentManager content) : base(game, content)
        {
        }

        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "images//particles//smoke_white_bright";

            settings.MaxParticles = 10000;

            // Each particle lasts exactly 0.2 seconds because DurationRandomness is 0.
            settings.Duration = TimeSpan.FromSeconds(.2f);
            settings.DurationRandomness = 0;

            settings.EmitterVelocitySensitivity = 0;
    
            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 1;

            settings.MinVerticalVelocity = -.1f;
            settings.MaxVerticalVelocity = .1f;

            // Pure green at full alpha and at alpha 128 bound each particle's color, so particles
            // differ only in transparency.
            settings.MinColor = new Color(0, 255, 0, 255);
            settings.MaxColor = new Color(0, 255, 0, 128);

            settings.MinRotateSpeed = 0;
            settings.MaxRotateSpeed = 0;

            // Start sizes of 0.5 to 1.5 grow to end sizes of 2 to 5.5 over the 0.2-second life.
            settings.MinStartSize = .5f;
            settings.MaxStartSize = 1.5f;

            settings.MinEndSize = 2;
            settings.MaxEndSize = 5.5f;
        }
    }
}
