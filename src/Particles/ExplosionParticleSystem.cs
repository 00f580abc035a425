using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
 

namespace Robot.Particles
{
    /// <summary>
    /// A custom particle system class for the explosion effect.
    /// </summary>
    public class ExplosionParticleSystem : ParticleSystem
    {
        /// <summary>
        /// Direction saved by SetAngles so ResetAngles can restore it. A second SetAngles call
        /// before ResetAngles overwrites the saved pair.
        /// </summary>
        private float mxa; 
        private float mna; 
        /// <summary>
        /// Overrides maxInitialSpeed, but only when InitializeConstants runs. Zero keeps the
        /// default of 400.
        /// </summary>
        public float setspeed = 0.0f;


        /// <summary>
        /// Initializes a new explosion particle system instance.
        /// </summary>
        public ExplosionParticleSystem(Game1 game, int howManyEffects, string textureFileName)
            : base(game, howManyEffects, textureFileName)
        {
        }
        /// <summary>
        /// Only the last saved direction is kept, so calls do not nest.
        /// </summary>
        public void SetAngles(float minangle, float maxangle)
        {
            // Save the last direction
            mxa = this.MaxAngle;
            mna = this.MinAngle;
            
            // Create the new direction
            this.MaxAngle = maxangle;
            this.MinAngle = minangle;
        }

        /// <summary>
        /// Restores whatever SetAngles saved. Before any SetAngles call, both angles become 0.
        /// </summary>
        public void ResetAngles()
        {
            this.MaxAngle = mxa;
            this.MinAngle = mna;
        }
        

        /// <summary>
        /// Sets the particle system constants.
        /// </summary>
        protected override void InitializeConstants()
        {
            // Set the default angles
            MaxAngle = MathHelper.PiOver2;
            // Equal min and max give a single spray direction of PiOver2.
            MinAngle = MathHelper.PiOver2;

            // set up the constants--spawning parameters and particle variables
            minInitialSpeed = 40;
            maxInitialSpeed = 400; 
            // Cleared after use, so the next InitializeConstants call falls back to 400 unless
            // setspeed is set again.
            if (setspeed != 0.0f)
                maxInitialSpeed = setspeed;
            setspeed = 0.0f;  // Reset the 0 speed
            // InitializeParticle replaces each particle's acceleration, so these bounds have no
            // effect on the sparks.
            minAcceleration = 0.0f;
            maxAcceleration = 0.0f;
            minLifetime = .3f;
            maxLifetime = .7f;
            minScale = 0.05f;
            maxScale = 0.2f;
            minNumParticles = 20;
            maxNumParticles = 25;
            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;
            spriteBlendMode = SpriteBlendMode.Additive;
            // Higher than the smoke's 100, so in XNA's ordering the sparks draw after the smoke
            // and appear on top.
            DrawOrder = 200;
        }


        /// <summary>
        /// Helper for initializing explosion particles.
        /// </summary>
        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            // Must run first so velocity and lifetime are already set before the deceleration is
            // derived from them. Lifetime is at least 0.3, so the division is never by zero. For
            // example, velocity 400 with lifetime 0.5 gives acceleration -800, which reaches rest
            // exactly at death.
            base.InitializeParticle(p, where);

            // sets the acceleration so that the particle slows down
            // and comes to rest at the end of its lifetime.
            p.acceleration = -p.velocity / p.lifetime;
        }
    }
}
