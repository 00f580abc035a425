/*
 * One particle moved by Euler steps: Initialize resets motion and age, Update advances it by dt,
 * and Active is true while age stays below lifetime.
 */
using Microsoft.Xna.Framework;

namespace Robot.Particles
{
    public class Particle
    {
        public bool Active
        {
            // Update keeps running past the lifetime; a lifetime of 0 or less makes the particle
            // inactive from the start.
            get { return timeSinceStart < lifetime; }
        }

#region Particle Attributes
        public Vector2 position;
        public Vector2 velocity;
        public Vector2 acceleration;

        public float lifetime;
        public float timeSinceStart;

        public float scale;

        public float rotation;
        public float rotationSpeed;
#endregion

        // set particle variables
        public void Initialize(Vector2 position, Vector2 velocity, Vector2 acceleration, float lifetime, float scale, float rotationSpeed)
        {
            this.position = position;
            this.velocity = velocity;
            this.acceleration = acceleration;
            this.lifetime = lifetime;
            this.scale = scale;
            this.rotationSpeed = rotationSpeed;
            this.timeSinceStart = 0.0f;
            this.rotation = ParticleSystem.RandomBetween(0, MathHelper.TwoPi);
        }

        /// <summary>
        /// Update the particle position using euler integration
        /// </summary>
        public void Update(float dt)
        {
            // Velocity changes before position, so this step already moves by the new velocity:
            // from rest with acceleration 10 and dt 0.5, velocity becomes 5 and position moves
            // 2.5.
            velocity += acceleration * dt;
            position += velocity * dt;
            rotation += rotationSpeed * dt;
            timeSinceStart += dt;
        }
    }
}
