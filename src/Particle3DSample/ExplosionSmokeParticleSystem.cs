/*
 * Supplies the settings for an explosion smoke particle system by overriding InitializeSettings on
 * ParticleSystem, filling in the texture, particle cap, four-second lifetime, and the ranges for
 * velocity, color, spin and size.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Particle3DSample
{
    class ExplosionSmokeParticleSystem : ParticleSystem
    {
        public ExplosionSmokeParticleSystem(Game game, ContentManager content)
            : base(game, content)
        { }

        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "smoke";

            settings.MaxParticles = 200;

            settings.Duration = TimeSpan.FromSeconds(4);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 50;

            settings.MinVerticalVelocity = -10;
            settings.MaxVerticalVelocity = 50;

            // Set gravity upsidedown, so the smoke will fall downward.
            settings.Gravity = new Vector3(0, -20, 0);

            settings.EndVelocity = 0;

            settings.MinColor = Color.LightGray;
            settings.MaxColor = Color.White;

            settings.MinRotateSpeed = -2;
            settings.MaxRotateSpeed = 2;

            settings.MinStartSize = 7;
            settings.MaxStartSize = 7;

            // Every particle starts at exactly 7 and ends somewhere between 70 and 140, so each
            // puff grows 10 to 20 times over its life.
            settings.MinEndSize = 70;
            settings.MaxEndSize = 140;
        }
    }
}
