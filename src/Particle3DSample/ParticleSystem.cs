/*
 * Keeps a list of CPU-side particles and draws each one as a camera-facing textured quad. Each
 * particle's velocity, colour, spin, sizes and lifetime are drawn at random between the bounds of
 * a ParticleSettings that the subclass fills in InitializeSettings. Initialize fills those
 * settings before base.Initialize, which in XNA calls LoadContent, so the texture name is set by
 * the time it is loaded. Update ages every particle by the frame time and drops the expired ones.
 * Draw rebuilds a vertex array every frame from each particle's age and the view set through
 * SetCamera, then draws it with the device states swapped in and restored afterwards.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Particle3DSample
{
    /// <summary>
    /// Base class of the particle systems. Each subclass fills a ParticleSettings in
    /// InitializeSettings; particles are aged on the CPU and drawn as camera-facing textured
    /// quads through a BasicEffect.
    /// </summary>
    public abstract class ParticleSystem : DrawableGameComponent
    {
        /// <summary>
        /// One live particle. Position is the spawn point and is not changed after spawning; Draw
        /// works out the current position from it, Velocity and Age on every frame.
        /// </summary>
        class Particle
        {
            public Vector3 Position;
            public Vector3 Velocity;
            public Color Color;
            public float RotateSpeed;
            public float StartSize;
            public float EndSize;
            /// <summary>
            /// Seconds since spawning, advanced by Update; Draw divides it by Life to get the
            /// 0-to-1 progress that drives movement, size and fade.
            /// </summary>
            public float Age;
            public float Life;
        }

        /// <summary>
        /// One generator shared by every particle system instance.
        /// </summary>
        static Random random = new Random();

        /// <summary>
        /// Holds the ParticleSettings defaults until Initialize passes it to the subclass's
        /// InitializeSettings.
        /// </summary>
        ParticleSettings settings = new ParticleSettings();
        ContentManager content;
        Texture2D texture;
        BasicEffect effect;
        /// <summary>
        /// AddParticle caps the count at settings.MaxParticles, and Update removes expired entries.
        /// </summary>
        List<Particle> particles = new List<Particle>();

        /// <summary>
        /// Identity until SetCamera is called; Draw uses both the view and its inverse.
        /// </summary>
        Matrix view = Matrix.Identity;
        Matrix projection = Matrix.Identity;

        protected ParticleSystem(Game game, ContentManager content)
            : base(game)
        {
            this.content = content;
        }

        protected abstract void InitializeSettings(ParticleSettings settings);

        public override void Initialize()
        {
            // Must precede base.Initialize, because that call leads to LoadContent, which reads
            // settings.TextureName.
            InitializeSettings(settings);
            base.Initialize();
        }

        protected override void LoadContent()
        {
            texture = content.Load<Texture2D>(settings.TextureName);
            // Per-vertex colour carries each particle's tint and its fade-out, because every
            // vertex gets the particle's colour scaled by remaining life.
            effect = new BasicEffect(GraphicsDevice);
            effect.TextureEnabled = true;
            effect.VertexColorEnabled = true;
            effect.Texture = texture;
        }

        public void SetCamera(Matrix view, Matrix projection)
        {
            this.view = view;
            this.projection = projection;
        }

        public void AddParticle(Vector3 position, Vector3 velocity)
        {
            // When the list is full, the new particle is dropped and no old one is replaced; 30
            // calls against a cap of 20 leave 20 particles.
            if (particles.Count >= settings.MaxParticles)
                return;

            Particle particle = new Particle();
            particle.Position = position;

            // A random horizontal speed in a random direction, and a random vertical speed.
            float horizontalVelocity = MathHelper.Lerp(settings.MinHorizontalVelocity, settings.MaxHorizontalVelocity, (float)random.NextDouble());
            // A uniform angle in [0, 2π) that spreads the horizontal speed over X and Z, while Y
            // gets its own random vertical speed.
            double horizontalAngle = random.NextDouble() * MathHelper.TwoPi;
            // The emitter's velocity is scaled first, and the random components are added on top
            // of it.
            particle.Velocity = velocity * settings.EmitterVelocitySensitivity;
            particle.Velocity.X += horizontalVelocity * (float)Math.Cos(horizontalAngle);
            particle.Velocity.Z += horizontalVelocity * (float)Math.Sin(horizontalAngle);
            particle.Velocity.Y += MathHelper.Lerp(settings.MinVerticalVelocity, settings.MaxVerticalVelocity, (float)random.NextDouble());

            // Color.Lerp blends each channel, alpha included, by the same random amount.
            particle.Color = Color.Lerp(settings.MinColor, settings.MaxColor, (float)random.NextDouble());
            particle.RotateSpeed = MathHelper.Lerp(settings.MinRotateSpeed, settings.MaxRotateSpeed, (float)random.NextDouble());
            particle.StartSize = MathHelper.Lerp(settings.MinStartSize, settings.MaxStartSize, (float)random.NextDouble());
            particle.EndSize = MathHelper.Lerp(settings.MinEndSize, settings.MaxEndSize, (float)random.NextDouble());

            // DurationRandomness shortens the life of some particles.
            particle.Life = (float)settings.Duration.TotalSeconds / (1 + settings.DurationRandomness * (float)random.NextDouble());

            // As an example, with a Duration of 2 s and DurationRandomness 1, Life falls between 2
            // s (random 0) and just over 1 s (random near 1).
            particles.Add(particle);
        }

        public override void Update(GameTime gameTime)
        {
            // Frame time in seconds, added to every particle's age.
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            foreach (Particle particle in particles)
                particle.Age += elapsed;
            // Removal runs after aging, so a particle goes on the first Update where Age reaches
            // Life. With Life 0.5, steps of 0.2 and 0.31 take it to 0.51, and it is removed.
            particles.RemoveAll(particle => particle.Age >= particle.Life);

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            // With no particles, no vertex array is built and nothing is drawn.
            if (particles.Count > 0)
            {
                // The inverse of the view is the camera's world transform; its Right and Up give
                // the screen axes in world space, which keep every quad facing the camera.
                Matrix camera = Matrix.Invert(view);
                VertexPositionColorTexture[] vertices = new VertexPositionColorTexture[particles.Count * 6];

                for (int i = 0; i < particles.Count; i++)
                {
                    Particle particle = particles[i];
                    // Runs from 0 up to below 1 for any particle that has survived an Update,
                    // since those at Age ≥ Life were removed.
                    float normalizedAge = particle.Age / particle.Life;
                    float life = particle.Life;

                    // The velocity eases from itself to EndVelocity times itself over the life;
                    // the distance covered is the integral of that speed.
                    float distance = life * (normalizedAge + (settings.EndVelocity - 1) * normalizedAge * normalizedAge / 2);
                    // The distance factor is the integral of a speed that eases linearly from 1 to
                    // EndVelocity. With EndVelocity 1 it equals Age (constant speed); with
                    // EndVelocity 0 it reaches Life/2 at the end. Gravity adds ½·g·Age².
                    Vector3 center = particle.Position + particle.Velocity * distance + settings.Gravity * particle.Age * particle.Age / 2;

                    // Size eases from StartSize to EndSize. With 10 and 30 at half life, the size
                    // is 20 and halfSize is 10.
                    float halfSize = MathHelper.Lerp(particle.StartSize, particle.EndSize, normalizedAge) / 2;
                    float rotation = particle.RotateSpeed * particle.Age;
                    // Scaling cos and sin by halfSize makes right and up the quad's half-extent
                    // vectors, rotated by RotateSpeed·Age within the camera plane.
                    float cos = (float)Math.Cos(rotation) * halfSize;
                    float sin = (float)Math.Sin(rotation) * halfSize;
                    Vector3 right = camera.Right * cos + camera.Up * sin;
                    Vector3 up = camera.Up * cos - camera.Right * sin;

                    // Multiplying a Color by a float scales all four channels, so the particle
                    // fades to transparent black as it nears the end of its life.
                    Color color = particle.Color * (1 - normalizedAge);

                    // Two triangles per particle, (top-left, top-right, bottom-right) and
                    // (top-left, bottom-right, bottom-left), give the six vertices per particle
                    // and the Count·2 primitives drawn below.
                    VertexPositionColorTexture topLeft = new VertexPositionColorTexture(center - right + up, color, new Vector2(0, 0));
                    VertexPositionColorTexture bottomRight = new VertexPositionColorTexture(center + right - up, color, new Vector2(1, 1));
                    vertices[i * 6] = topLeft;
                    vertices[i * 6 + 1] = new VertexPositionColorTexture(center + right + up, color, new Vector2(1, 0));
                    vertices[i * 6 + 2] = bottomRight;
                    vertices[i * 6 + 3] = topLeft;
                    vertices[i * 6 + 4] = bottomRight;
                    vertices[i * 6 + 5] = new VertexPositionColorTexture(center - right - up, color, new Vector2(0, 1));
                }

                // The current device states are saved so that the restore at the end leaves other
                // drawing unaffected.
                BlendState blendState = GraphicsDevice.BlendState;
                DepthStencilState depthStencilState = GraphicsDevice.DepthStencilState;
                RasterizerState rasterizerState = GraphicsDevice.RasterizerState;

                GraphicsDevice.BlendState = settings.BlendState;
                // DepthRead tests against the scene's depth without writing it, so particles are
                // hidden by solid geometry but not by each other. CullNone draws both windings of
                // each quad.
                GraphicsDevice.DepthStencilState = DepthStencilState.DepthRead;
                GraphicsDevice.RasterizerState = RasterizerState.CullNone;

                effect.World = Matrix.Identity;
                effect.View = view;
                effect.Projection = projection;
                // The pass must be applied after World, View and Projection are set, so the draw
                // uses them.
                effect.CurrentTechnique.Passes[0].Apply();
                GraphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleList, vertices, 0, particles.Count * 2);

                GraphicsDevice.BlendState = blendState;
                GraphicsDevice.DepthStencilState = depthStencilState;
                GraphicsDevice.RasterizerState = rasterizerState;
            }

            base.Draw(gameTime);
        }
    }
}
