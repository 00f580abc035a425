/*
 * Configures a narrow, additive spark jet for side thrust. The sparks fire along a single angle
 * that callers can change with SetAngles, and each one decelerates to a stop over its own
 * lifetime.
 */
#region Using Statements

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace Robot.Particles
{
     public class SideThrustParticleSystem : ParticleSystem
     {
          #region Initialization

          public SideThrustParticleSystem(Game1 game, int howManyEffects,
               String textureFileName)
               : base(game, howManyEffects, textureFileName)
          {
          }

          public void SetAngles(float minangle, float maxangle)
          {
               MaxAngle = maxangle;
               MinAngle = minangle;
          }

          protected override void InitializeConstants()
          {
               // Both ends are 0, so until SetAngles is called every particle leaves at the same
               // angle.
               MaxAngle = 0f;
               MinAngle = 0f;

               minInitialSpeed = 40;
               maxInitialSpeed = 200;

               minAcceleration = 0;
               maxAcceleration = 0;

               minLifetime = 0.1f;
               maxLifetime = 0.3f;

               minScale = 0.025f;
               maxScale = 0.1f;

               minNumParticles = 20;
               maxNumParticles = 25;

               minRotationSpeed = -MathHelper.PiOver4;
               maxRotationSpeed = MathHelper.PiOver4;

               spriteBlendMode = SpriteBlendMode.Additive;

               DrawOrder = 200;
          }


          #endregion

          #region Update and Draw

          protected override void InitializeParticle(Particle p, Vector2 where)
          {
               base.InitializeParticle(p, where);

               // With a speed of 200 and a lifetime of 0.1 s the deceleration is 2000; at a
               // constant rate that stops the particle after v·t/2 = 10 px.
               p.acceleration = -p.velocity / p.lifetime;
          }
          #endregion
     }
}
