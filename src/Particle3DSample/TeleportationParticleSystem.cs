/*
 * Fills a ParticleSettings object for a teleport effect: green, additively blended sprites that
 * scatter in random directions, spin, and grow while they slow down, each living up to about one
 * second.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
namespace Particle3DSample
{
    // Custom particle system for the teleportation effect.
    class TeleportationParticleSystem : ParticleSystem
    {
        public TeleportationParticleSystem(Game game, ContentManager content)
            : base(game, content)
        { }

        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "images//particles//smoke_white_bright";
            settings.MaxParticles = 10000;
            settings.Duration = TimeSpan.FromSeconds(1.0f);
            // A randomness of 1 lets individual particles end noticeably sooner than the
            // one-second Duration.
            settings.DurationRandomness = 1f;
            // A bit of randomness
            settings.MinHorizontalVelocity = -4.0f;
            settings.MaxHorizontalVelocity = 4.0f;
            settings.MinVerticalVelocity = -4.0f;
            settings.MaxVerticalVelocity = 4.0f;

            // An end velocity of 0 is the far end of the below-1 range that, per ParticleSettings,
            // slows particles over their lives.
            settings.EndVelocity = 0.0f;

            // Green
            settings.MinColor = Color.Green;
            settings.MaxColor = Color.Green;

            settings.MinRotateSpeed = -1.0f;
            settings.MaxRotateSpeed = 1.0f;

            settings.MinStartSize = 14;
            settings.MaxStartSize = 20;

            settings.MinEndSize = 28;
            settings.MaxEndSize = 40;

            settings.BlendState = BlendState.Additive;
        }
    }


}
