/*
 * Sets up the particle effect for a destroyed asteroid by overriding InitializeSettings. Its
 * values match the yellow explosion's except for a gray texture, half the horizontal and vertical
 * speeds, and half the end sizes, which gives a smaller, slower burst.
 */
using System;
using Particle3DSample;

namespace QuaternionGame.MicrosoftParticleSystem.ParticleSystems
{
    class AsteroidDestructionParticleSystem : ParticleSystem
    {
        public AsteroidDestructionParticleSystem(Microsoft.Xna.Framework.Game game, Microsoft.Xna.Framework.Content.ContentManager content)
            : base(game, content)
        { }

        protected override void InitializeSettings(ParticleSettings settings)
        {            
            settings.TextureName = "images//particles//explosion_gray";

            settings.MaxParticles = 10000;

            settings.Duration = TimeSpan.FromSeconds(2);

            settings.DurationRandomness = 1;

            settings.MinHorizontalVelocity = 10;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = -10;
            settings.MaxVerticalVelocity = 10;

            settings.EndVelocity = 0;

            // MinColor and MaxColor are both Gray, so every particle gets the same colour.
            settings.MinColor = Microsoft.Xna.Framework.Color.Gray;
            settings.MaxColor = Microsoft.Xna.Framework.Color.Gray;

            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;

            settings.MinStartSize = 7;
            settings.MaxStartSize = 7;

            // The end size of 35 to 70 is five to ten times the fixed start size of 7.
            settings.MinEndSize = 35;
            settings.MaxEndSize = 70;

            settings.BlendState = Microsoft.Xna.Framework.Graphics.BlendState.Additive;
        }

    }
}
