using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
 

namespace Robot.Particles
{
    /// <summary>
    /// A custom particle system class for the smoke that trails an explosion.
    /// As the explosion fades, it leaves behind a nice drifting cloud.
    /// </summary>
    public class ExplosionSmokeParticleSystem : ParticleSystem
    {
        private float mxa;
        private float mna;
        /// <summary>
        /// Replaces maxInitialSpeed once, at the next InitializeConstants call. Zero keeps 100.
        /// </summary>
        public float setspeed = 0.0f;


        /// <summary>
        /// Initializes a new explosion smoke particle system instance.
        /// </summary>
        public ExplosionSmokeParticleSystem(Game1 game, int howManyEffects, string textureFileName)
            : base(game, howManyEffects, textureFileName)
        {
        }

        /// <summary>
        /// Saves only one previous direction, so a second call overwrites the pair ResetAngles
        /// would restore.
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
        /// Before any SetAngles call, the saved angles are 0.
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
            MinAngle = MathHelper.PiOver2;

            minInitialSpeed = 20;
            maxInitialSpeed = 100;
            if (setspeed != 0.0f)
                maxInitialSpeed = setspeed;
            // Cleared so an override applies to a single initialization only.
            setspeed = 0.0f;  // Reset the 0 speed


            // Negative values slow the drift, so the cloud lingers near the burst.
            minAcceleration = -0.5f;
            maxAcceleration = -2;
            minLifetime = .5f;
            maxLifetime = 1.5f;
            minScale = 0.1f;
            maxScale = .3f;
            minNumParticles = 10;
            maxNumParticles = 20;
            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;
            spriteBlendMode = SpriteBlendMode.AlphaBlend;
            // Draws before the sparks (200), leaving the smoke underneath them.
            DrawOrder = 100;
        }
    }
}
