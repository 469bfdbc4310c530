/*
 * Configures a particle effect by overriding InitializeSettings to fill in the ParticleSettings
 * object passed in by the ParticleSystem base class, choosing a yellow explosion texture, a cap of
 * 10000 particles and additive blending.
 */
using System;

namespace Particle3DSample
{    
    class ExplosionParticleSystem : ParticleSystem
    {
        public ExplosionParticleSystem(Microsoft.Xna.Framework.Game game, Microsoft.Xna.Framework.Content.ContentManager content)
            : base(game, content)
        { }

        protected override void InitializeSettings(ParticleSettings settings)
        {            
            settings.TextureName = "images//particles//explosion_yellow";

            settings.MaxParticles = 10000;

            settings.Duration = TimeSpan.FromSeconds(2);

            settings.DurationRandomness = 1;

            // Horizontal speed is at least 20, while vertical speed runs from -20 to 20, so the
            // burst spreads wider sideways than up or down.
            settings.MinHorizontalVelocity = 20;
            settings.MaxHorizontalVelocity = 30;

            settings.MinVerticalVelocity = -20;
            settings.MaxVerticalVelocity = 20;

            settings.EndVelocity = 0;

            settings.MinColor = Microsoft.Xna.Framework.Color.DarkGray;
            settings.MaxColor = Microsoft.Xna.Framework.Color.Gray;

            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;

            settings.MinStartSize = 7;
            settings.MaxStartSize = 7;

            // Particles start at a fixed size of 7 and end between 70 and 140, ten to twenty times
            // larger.
            settings.MinEndSize = 70;
            settings.MaxEndSize = 140;

            settings.BlendState = Microsoft.Xna.Framework.Graphics.BlendState.Additive;
        }
    }
}
