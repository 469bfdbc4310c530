/*
 * Supplies the settings for a large, slow smoke effect: up to 600 particles that each last ten
 * seconds, rise at 10 to 20 units while spreading sideways by up to 15, and swell from size 4–7 to
 * 35–140.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Particle3DSample {
    class SmokePlumeParticleSystem : ParticleSystem {
        public SmokePlumeParticleSystem( Game game, ContentManager content ) : base( game, content ) { }

        protected override void InitializeSettings( ParticleSettings settings ) {
            settings.TextureName = "images//particles//smoke";

            settings.MaxParticles = 600;

            settings.Duration = TimeSpan.FromSeconds( 10 );

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = 10;
            settings.MaxVerticalVelocity = 20;

            // The gravity vector points mostly along negative X with a smaller downward part; its
            // sideways pull is four times its downward pull.
            settings.Gravity = new Vector3( -20, -5, 0 );

            settings.EndVelocity = 0.75f;

            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;

            settings.MinStartSize = 4;
            settings.MaxStartSize = 7;

            settings.MinEndSize = 35;
            settings.MaxEndSize = 140;
        }
    } 
}
