/*
 * Supplies the settings a ParticleSystem uses for a bright blue smoke effect: up to 2000 particles
 * that last about five seconds, barely move (0 to 1 sideways, ±0.1 vertically), spin either way,
 * and grow from size 1–3 to 4–11.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Particle3DSample {
    class PlayerBulletParticleSystem : ParticleSystem {
        public PlayerBulletParticleSystem( Game game, ContentManager content ) : base( game, content ) { }

        protected override void InitializeSettings( ParticleSettings settings ) {
            settings.TextureName = "images//particles//smoke_blue_bright";

            settings.MaxParticles = 2000;

            settings.Duration = TimeSpan.FromSeconds( 5 );
            settings.DurationRandomness = 1.5f;
            settings.EmitterVelocitySensitivity = 20;

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 1;

            settings.MinVerticalVelocity = -0.1f;
            settings.MaxVerticalVelocity = 0.1f;
            
            settings.MinColor = new Color(0, 255, 252, 255 );
            // MinColor and MaxColor differ mostly in alpha, 255 against 128, so the colour range
            // runs from opaque to about half transparent.
            settings.MaxColor = new Color( 0, 255, 255, 128 );

            settings.MinRotateSpeed = -4f;
            settings.MaxRotateSpeed = 4f;

            settings.MinStartSize = 1;
            settings.MaxStartSize = 3;

            settings.MinEndSize = 4;
            settings.MaxEndSize = 11;
        }
    } 
}
