/*
 * Runs pooled particle bursts: every particle is created once in Initialize and then moves between
 * a queue of free ones and the active set. Each subclass's InitializeConstants must fill the
 * ranges before the pool is sized, because the pool holds howManyEffects times maxNumParticles
 * particles. AddParticles takes particles off the queue and gives each one random values drawn
 * from those ranges. Update advances the active particles and puts back any that stopped being
 * active, and Draw renders the active ones with an age-based fade.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Robot.Particles
{
    /// <summary>
    /// Base of the particle effects: a fixed pool of particles, howManyEffects bursts of at most
    /// maxNumParticles each. Positions are world coordinates, drawn relative to player one's
    /// camera under the game's scaling matrix.
    /// </summary>
    public abstract class ParticleSystem : DrawableGameComponent
    {
        /// <summary>
        /// Static, so every system and RandomBetween draw from one shared sequence.
        /// </summary>
        private static Random random = new Random();

        private Game1 game;
        private int howManyEffects;
        private string textureFileName;
        private Texture2D texture;
        private Vector2 origin;
        private Particle[] particles;
        /// <summary>
        /// Starts holding the whole pool; a particle leaves it in AddParticles and comes back in
        /// Update once it stops being active.
        /// </summary>
        private Queue<Particle> freeParticles;

        /// <summary>
        /// Radians, as handed to Math.Cos and Math.Sin; this and the ranges below stay zero until
        /// InitializeConstants sets them.
        /// </summary>
        protected float MinAngle;
        protected float MaxAngle;
        protected float minInitialSpeed;
        protected float maxInitialSpeed;
        protected float minAcceleration;
        protected float maxAcceleration;
        protected float minLifetime;
        protected float maxLifetime;
        protected float minScale;
        protected float maxScale;
        protected int minNumParticles;
        protected int maxNumParticles;
        protected float minRotationSpeed;
        protected float maxRotationSpeed;
        /// <summary>
        /// A subclass may switch this, for example to Additive, before Draw passes it to Begin.
        /// </summary>
        protected SpriteBlendMode spriteBlendMode = SpriteBlendMode.AlphaBlend;

        protected ParticleSystem(Game1 game, int howManyEffects, string textureFileName)
            : base(game)
        {
            this.game = game;
            this.howManyEffects = howManyEffects;
            this.textureFileName = textureFileName;
        }

        protected abstract void InitializeConstants();

        public override void Initialize()
        {
            InitializeConstants();
            // Must come after InitializeConstants, since maxNumParticles is zero before it; 4
            // effects of up to 25 particles give a pool of 100.
            particles = new Particle[howManyEffects * maxNumParticles];
            freeParticles = new Queue<Particle>(particles.Length);
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i] = new Particle();
                freeParticles.Enqueue(particles[i]);
            }
            base.Initialize();
        }

        protected override void LoadContent()
        {
            texture = game.Content.Load<Texture2D>(textureFileName);
            // Integer division, so a 33-pixel-wide texture gives x = 16; Draw rotates and scales
            // each sprite about this point.
            origin = new Vector2(texture.Width / 2, texture.Height / 2);
            base.LoadContent();
        }

        /// <summary>
        /// Starts a burst of minNumParticles to maxNumParticles at a world position, as far as
        /// free particles last.
        /// </summary>
        public void AddParticles(Vector2 where)
        {
            // Random.Next excludes its upper bound, so min 20 and max 25 yield 20 to 24; it throws
            // if minNumParticles is larger than maxNumParticles.
            int numParticles = random.Next(minNumParticles, maxNumParticles);
            // Stops early when the queue runs dry, so a burst during heavy use is cut short and
            // the pool never grows.
            for (int i = 0; i < numParticles && freeParticles.Count > 0; i++)
                InitializeParticle(freeParticles.Dequeue(), where);
        }

        protected virtual void InitializeParticle(Particle p, Vector2 where)
        {
            float angle = RandomBetween(MinAngle, MaxAngle);
            // Unit vector for the angle; velocity and acceleration both point along it, so a
            // negative acceleration range slows the particle on its path.
            Vector2 direction = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
            p.Initialize(where, RandomBetween(minInitialSpeed, maxInitialSpeed) * direction,
                RandomBetween(minAcceleration, maxAcceleration) * direction,
                RandomBetween(minLifetime, maxLifetime), RandomBetween(minScale, maxScale),
                RandomBetween(minRotationSpeed, maxRotationSpeed));
        }

        public override void Update(GameTime gameTime)
        {
            // Seconds since the last frame, about 0.0167 at 60 frames a second.
            float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;
            foreach (Particle p in particles)
            {
                if (p.Active)
                {
                    p.Update(dt);
                    // Only a particle whose life ended in this very step is queued, so it enters
                    // the queue once rather than on every frame while inactive.
                    if (!p.Active)
                        freeParticles.Enqueue(p);
                }
            }
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            // Deferred keeps drawing in array order; the scaling matrix applies after positions
            // are moved into player one's camera space.
            game.spriteBatch.Begin(spriteBlendMode, SpriteSortMode.Deferred, SaveStateMode.None, game.ScalingMatrix);
            foreach (Particle p in particles)
            {
                if (!p.Active)
                    continue;
                // Fades in and out over the particle's life and grows a quarter as it ages.
                float age = p.timeSinceStart / p.lifetime;
                // 4·age·(1−age) is 0 at birth and at death and peaks at 255 at age 0.5; at age
                // 0.25 it gives 255 × 0.75 = 191.
                Color color = new Color(255, 255, 255, (int)(255 * 4 * age * (1 - age)));
                // Subtracting player1camera turns world coordinates into camera-relative ones; the
                // scale goes from 0.75 of the particle's scale at birth to its full scale at the
                // end.
                game.spriteBatch.Draw(texture, p.position - game.player1camera, null, color, p.rotation, origin, p.scale * (.75f + .25f * age), SpriteEffects.None, 0f);
            }
            game.spriteBatch.End();
            base.Draw(gameTime);
        }

        /// <summary>
        /// A random value between min and max; min may be the larger of the two.
        /// </summary>
        public static float RandomBetween(float min, float max)
        {
            // NextDouble lies in [0, 1), so min 2 and max 6 with a draw of 0.25 give 3, and max
            // itself is never returned.
            return min + (float)random.NextDouble() * (max - min);
        }
    }
}
