/*
 * Configures four ParticleSystem subclasses by overriding InitializeConstants with their own
 * emission arc, speed, lifetime, scale, particle count, spin, blend mode and draw order. The
 * friction and laser systems also override InitializeParticle so that each particle's acceleration
 * opposes its starting velocity. The bang and tile-break systems keep the acceleration range given
 * in their constants instead. Callers can replace the arc after construction through SetAngles or
 * SetAngle, and the tile-break system takes a one-shot speed cap through its setspeed field.
 */
#region Using Statements

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace Robot.Particles
{
     /// <summary>
     /// Short-lived, alpha-blended puffs whose zero acceleration range is overwritten for each
     /// particle in InitializeParticle.
     /// </summary>
     public class FrictionParticleSystem : ParticleSystem
     {
          #region Initialization

          public FrictionParticleSystem(Game1 game, int howManyEffects,
               String textureFileName)
               : base(game, howManyEffects, textureFileName)
          {
          }

          /// <summary>
          /// Replaces the arc set by InitializeConstants; angles are in radians and the minimum is
          /// passed first.
          /// </summary>
          public void SetAngles(float minangle, float maxangle)
          {
               MaxAngle = maxangle;
               MinAngle = minangle;
          }

          protected override void InitializeConstants()
          {
               // The default arc spans half a radian, between 0 and -0.5.
               MaxAngle = -0.5f;
               MinAngle = 0f;

               minInitialSpeed = 40;
               maxInitialSpeed = 200;

               minAcceleration = 0;
               maxAcceleration = 0;

               minLifetime = 0.2f;
               maxLifetime = 0.6f;

               minScale = 0.2f;
               maxScale = 0.5f;

               minNumParticles = 13;
               maxNumParticles = 25;

               minRotationSpeed = -MathHelper.PiOver4;
               maxRotationSpeed = MathHelper.PiOver4;

               spriteBlendMode = SpriteBlendMode.AlphaBlend;

               // Shares draw order 200 with the laser and side-thrust systems, above the 100 used
               // by the bang and tile-break systems.
               DrawOrder = 200;
          }


          #endregion

          #region Update and Draw

          protected override void InitializeParticle(Particle p, Vector2 where)
          {
               base.InitializeParticle(p, where);

               // Runs after the base setup so it can read the velocity and lifetime just chosen.
               // With a speed of 200 and a lifetime of 0.4 s the acceleration is 500 against the
               // motion, so a constant deceleration reaches zero speed just as the particle
               // expires.
               p.acceleration = -p.velocity / p.lifetime;
          }
          #endregion
     }

     public class LazerParticleSystem : ParticleSystem
     {
          #region Initialization

          public LazerParticleSystem(Game1 game, int howManyEffects,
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
               // A quarter-turn arc centred on -1 radian, from about -1.785 to -0.215.
               MaxAngle = -1f + MathHelper.PiOver4;
               MinAngle = -1f - MathHelper.PiOver4;

               // Min and max are equal, so every spark starts at 400 and only direction, lifetime
               // and scale vary.
               minInitialSpeed = 400;
               maxInitialSpeed = 400;

               minAcceleration = 0;
               maxAcceleration = 0;

               minLifetime = 0.1f;
               maxLifetime = 0.5f;

               minScale = 0.05f;
               maxScale = 0.1f;

               minNumParticles = 40;
               maxNumParticles = 45;

               minRotationSpeed = -MathHelper.PiOver4;
               maxRotationSpeed = MathHelper.PiOver4;

               // Additive blending adds colours, so overlapping sparks brighten rather than cover
               // each other.
               spriteBlendMode = SpriteBlendMode.Additive;

               DrawOrder = 200;
          }


          #endregion

          #region Update and Draw

          protected override void InitializeParticle(Particle p, Vector2 where)
          {
               base.InitializeParticle(p, where);

               // Lifetime sets the reach. At 400 with a 0.1 s lifetime the deceleration is 4000
               // and the travel under constant deceleration is v·t/2 = 20 px. With a 0.5 s
               // lifetime it is 800, giving 100 px.
               p.acceleration = -p.velocity/p.lifetime;
          }
          #endregion
     }

     /// <summary>
     /// The default arc collapses to the single angle π/2, and particles slow through the constant
     /// acceleration range because InitializeParticle is not overridden.
     /// </summary>
     public class bangsystem : ParticleSystem
     {
          #region Initialization

          public bangsystem(Game1 game, int howManyEffects,
               String textureFileName)
               : base(game, howManyEffects, textureFileName)
          {
          }

         /// <summary>
         /// Unlike SetAngles in the other systems, this takes the minimum first and assigns it
         /// first.
         /// </summary>
         public void SetAngle(float min,float max)
          {
               MinAngle = min;
               MaxAngle = max;
          }

          protected override void InitializeConstants()
          {
               MaxAngle = MathHelper.PiOver2;
               MinAngle = MathHelper.PiOver2;

               minInitialSpeed = 5;
               maxInitialSpeed = 20;

               minAcceleration = -0.5f;
               maxAcceleration = -1f;

               minLifetime = 0.4f;
               maxLifetime = 1.2f;

               minScale = 0.025f;
               maxScale = 0.1f;

               minNumParticles = 10;
               maxNumParticles = 20;

               minRotationSpeed = -MathHelper.PiOver4;
               maxRotationSpeed = MathHelper.PiOver4;

               spriteBlendMode = SpriteBlendMode.AlphaBlend;

               DrawOrder = 100;
          }
          #endregion
     }

     public class BreakTilePsrticalEffect : ParticleSystem
     {
          /// <summary>
          /// One-shot override for the top initial speed, read and cleared by InitializeConstants.
          /// </summary>
          public float setspeed = 0;
         #region Initialization

          public BreakTilePsrticalEffect(Game1 game, int howManyEffects,
               String textureFileName)
               : base(game, howManyEffects, textureFileName)
          {
          }


          protected override void InitializeConstants()
          {

               // Full circle, so debris scatters in every direction.
               MaxAngle =  MathHelper.TwoPi;
               MinAngle = 0;

               minInitialSpeed = 20;
               maxInitialSpeed = 100;
               // Zero means no override. With setspeed 300 the speed range becomes 20–300. It is
               // then reset, so a later call falls back to 100 unless setspeed is set again
               // beforehand.
               if (setspeed != 0)
                    maxInitialSpeed = setspeed;
               setspeed = 0;

               minAcceleration = -0.5f;
               maxAcceleration = -2f;

               minLifetime = 0.5f;
               maxLifetime = 1.5f;

               minScale = 0.1f;
               maxScale = 0.3f;

               minNumParticles = 10;
               maxNumParticles = 20;

               minRotationSpeed = -MathHelper.PiOver4;
               maxRotationSpeed = MathHelper.PiOver4;

               spriteBlendMode = SpriteBlendMode.AlphaBlend;

               DrawOrder = 100;
          }
          #endregion
     }
}
