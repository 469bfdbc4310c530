/*
 * Supplies the settings for a short, bright burst: at most 20 white particles lasting about half a
 * second, flung at up to 20 units in any horizontal or vertical direction and growing from size 3
 * to 20–40.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace QuaternionGame.MicrosoftParticleSystem.ParticleSystems {
    class BlackHoleFlareParticleSystem : Particle3DSample.ParticleSystem {
        public BlackHoleFlareParticleSystem( Game game, ContentManager content ) : base( game, content ) { }

        protected override void InitializeSettings( Particle3DSample.ParticleSettings settings ) {
            settings.TextureName = "images//particles//blackhole_flare";
            settings.MaxParticles = 20;
            settings.Duration = TimeSpan.FromSeconds( 0.5 );
            settings.DurationRandomness = 1;
            settings.MinHorizontalVelocity = -20;
            settings.MaxHorizontalVelocity = 20;
            settings.MinVerticalVelocity = -20;
            settings.MaxVerticalVelocity = 20;
            settings.EndVelocity = 0;
            settings.MinColor = Color.White;
            settings.MaxColor = Color.White;
            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;
            settings.MinStartSize = 3;
            settings.MaxStartSize = 3;
            settings.MinEndSize = 20;
            settings.MaxEndSize = 40;
            // Additive blending adds each particle's colour onto what is behind it, so overlapping
            // white flares brighten toward pure white instead of hiding each other.
            settings.BlendState = BlendState.Additive;
        }
    }
}
