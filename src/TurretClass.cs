/*
 * Drives a turret that fires one water bullet at a time and resolves the bullet's hits against
 * tiles, objects, players and their eggs. Draw and Update share the turret sprite's frame. Draw
 * lets the animation run only while no bullet is alive, and Update fires when that frame reaches
 * 11. Draw then freezes the sprite at frame 0 until the bullet dies, so each shot waits for a full
 * run of the animation. Egg hits go through the game's explosion and smoke particle systems and
 * sound engine.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace Robot
{
     public class TurretClass
     {
          public Vector2 pos;
          public AnimatedTexture2D Sprite;

          public Vector2 waterbulletpos;
          public AnimatedTexture2D waterbullet;
          /// <summary>
          /// Pixels added to waterbulletpos on each Update while the bullet is alive.
          /// </summary>
          Vector2 waterbulletvel;
          /// <summary>
          /// Width and height of the bullet's hit box, in pixels.
          /// </summary>
          Point waterbulletsize;

          Game1 parent;

          public bool waterbulletalive = false;

          public TurretClass(ContentManager Content, Vector2 inpos, Game1 th)
          {
               parent = th;
               pos = inpos;
               Sprite = new AnimatedTexture2D(Content.Load<Texture2D>("imgs\\mobs\\turret"), 12, 100f);

               waterbullet = new AnimatedTexture2D(Content.Load<Texture2D>("imgs\\mobs\\waterbullet"), 6, 50f);
               waterbulletsize = new Point(10, 10);
          }

          /// <summary>
          /// Does nothing while a bullet is alive, so only one bullet exists per turret.
          /// </summary>
          void FireWaterBullet()
          {
               if (!waterbulletalive)
               {
                    // Spawns 35 px right of and 10 px below the turret origin and moves 4 px right
                    // per update.
                    waterbulletpos = pos + new Vector2(35, 10);
                    waterbulletvel = new Vector2(4, 0);
                    waterbulletalive = true;

                    // Plays only when the turret lies between 7 px above and 678 px below the
                    // player-one camera's Y. For example, with the camera at Y 1000, a turret at
                    // 1500 gives -500 and plays, while one at 1700 gives -700 and stays silent.
                    if (parent.player1camera.Y - pos.Y > -678 & parent.player1camera.Y - pos.Y < 7)
                         parent.SoundEngin.Turret.Play(1f * parent.SoundEngin.EffectLevel / 10, -1, 0, false); 
               }
          }

          public void Update(ref GameTime gameTime, ref GloableClass world, ref TileClass[,] tiles, ref ObjectClass[] objs, ref int numofobj, ref Mobs player1, ref Mobs player2, int nop, byte dif)
          {
               // A bullet fired in this call is not moved until the next call, but it is already
               // collision-tested below.
               if (waterbulletalive) waterbulletpos += waterbulletvel;
               else if (Sprite.curframe == 11) FireWaterBullet();

               if (waterbulletalive)
               {
                    // The tile is looked up at the bullet's next position (position plus velocity,
                    // divided by TileSize). The hit test then uses the bullet's current rectangle
                    // against that tile's rect.
                    if (tiles[(int)(waterbulletpos.X + waterbulletvel.X) / Game1.TileSize, (int)(waterbulletpos.Y + waterbulletvel.Y) / Game1.TileSize].Exist)
                         if (new Rectangle((int)waterbulletpos.X, (int)waterbulletpos.Y, waterbulletsize.X, waterbulletsize.Y).Intersects(tiles[(int)(waterbulletpos.X + waterbulletvel.X) / Game1.TileSize, (int)(waterbulletpos.Y + waterbulletvel.Y) / Game1.TileSize].rect)) waterbulletalive = false;

                    // Any non-null object among the first numofobj entries stops the bullet
                    // without other effect.
                    for (int i = 0; i < numofobj; i++)
                         if (objs[i] != null)
                              if(new Rectangle((int)waterbulletpos.X, (int)waterbulletpos.Y, waterbulletsize.X, waterbulletsize.Y).Intersects(new Rectangle((int)objs[i].pos.X, (int)objs[i].pos.Y, objs[i].spriterect.Width, objs[i].spriterect.Height))) waterbulletalive = false;

                    // The tests that follow run even after an earlier one has cleared
                    // waterbulletalive, so one update can both damage a player and hit an egg.
                    if (new Rectangle((int)waterbulletpos.X, (int)waterbulletpos.Y, waterbulletsize.X, waterbulletsize.Y).Intersects(new Rectangle((int)player1.pos.X, (int)player1.pos.Y, player1.spriterect.Width, player1.spriterect.Height)))
                    {
                         // Damage scales with difficulty: dif 0 removes 25 HP, and dif 2 removes
                         // 75.
                         player1.Hp -= 25 * (dif + 1);
                         waterbulletalive = false;
                    }
                    if (new Rectangle((int)waterbulletpos.X, (int)waterbulletpos.Y, waterbulletsize.X, waterbulletsize.Y).Intersects(new Rectangle((int)player1.Egg.pos.X, (int)player1.Egg.pos.Y, player1.Egg.spriterect.Width, player1.Egg.spriterect.Height)))
                    {
                         // An egg hit starts the egg's animation and emits explosion and smoke
                         // bursts over a full circle at 20 px right of and 65 px below
                         // parent.Player1's egg.
                         player1.Egg.sprite.animate = true; waterbulletalive = false;

                         parent.BoxParticalsExplosion.SetAngles(0, 2 * (float)Math.PI);
                         parent.BoxParticalsExplosion.AddParticles(parent.Player1.Egg.pos + new Vector2(20, 65));
                         parent.BoxParticalsSmoke.SetAngles(0, 2 * (float)Math.PI);
                         parent.BoxParticalsSmoke.AddParticles(parent.Player1.Egg.pos + new Vector2(20, 65));
                         parent.SoundEngin.Exsposion.Play(parent.SoundEngin.EffectLevel / 10f);
                    }
                    // Player two and its egg are only tested in two-player games.
                    if (nop == 2)
                    {
                         if (new Rectangle((int)waterbulletpos.X, (int)waterbulletpos.Y, waterbulletsize.X, waterbulletsize.Y).Intersects(new Rectangle((int)player2.pos.X, (int)player2.pos.Y, player2.spriterect.Width, player2.spriterect.Height)))
                         {
                              player2.Hp -= 25 * (dif + 1);
                              waterbulletalive = false;
                         }
                         if (new Rectangle((int)waterbulletpos.X, (int)waterbulletpos.Y, waterbulletsize.X, waterbulletsize.Y).Intersects(new Rectangle((int)player2.Egg.pos.X, (int)player2.Egg.pos.Y, player2.Egg.spriterect.Width, player2.Egg.spriterect.Height)))
                         {
                              player2.Egg.sprite.animate = true; waterbulletalive = false;

                              parent.BoxParticalsExplosion.SetAngles(0, 2 * (float)Math.PI);
                              parent.BoxParticalsExplosion.AddParticles(player2.Egg.pos + new Vector2(20, 65));
                              parent.BoxParticalsSmoke.SetAngles(0, 2 * (float)Math.PI);
                              parent.BoxParticalsSmoke.AddParticles(player2.Egg.pos + new Vector2(20, 65));
                              parent.SoundEngin.Exsposion.Play(parent.SoundEngin.EffectLevel / 10f);
                         }
                    }
               }
          }

          /// <summary>
          /// Besides drawing, this sets the animation state that Update reads, so the firing cycle
          /// depends on Draw being called.
          /// </summary>
          public void Draw(ref GameTime gameTime, ref SpriteBatch spriteBatch, ref Vector2 campos)
          {
               if (waterbulletalive)
               {
                    Sprite.animate = false;
                    // Resetting to frame 0 means the animation must climb back to frame 11 before
                    // the next shot.
                    Sprite.SetFrame(0);
               }
               else
                    Sprite.animate = true;
               
               
               Sprite.Draw(gameTime, spriteBatch, pos - campos, Color.White);

               if (waterbulletalive)
                    waterbullet.Draw(gameTime, spriteBatch, waterbulletpos - campos, Color.White);
          }

     }
}
