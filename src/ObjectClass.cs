/*
 * Simulates a movable game object (a box-like body) against a tile grid, the players, their eggs
 * and other objects, once per frame. Each Update clears the per-frame contact probes, calls getcol
 * for every nearby rectangle, and getcol pushes the object out of overlaps, snaps it against
 * surfaces and triggers sounds, particles and sprite animations through the parent Game1. After
 * collisions, Update detects ice and crumbling tiles underfoot, halves horizontal speed off ice,
 * then adds vel to pos. MoveLeft and MoveRight read onice as the previous Update left it, and the
 * ground flags persist across frames while the contact probes keep confirming them.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Robot
{
    public class ObjectClass
    {
        /// <summary>
        /// Setting sprite.animate starts the object's break or explode animation; the second Update
        /// marks the object dead once that animation reaches its last frame.
        /// </summary>
        public AnimatedTexture2D sprite;
        public Vector2 pos;
        /// <summary>
        /// Per-frame displacement: getcol tests contacts against pos plus vel, and Update adds vel
        /// to pos only after every contact has been resolved.
        /// </summary>
        public Vector2 vel;
        public bool alive = true;
        /// <summary>
        /// Only Width and Height are read, as the size of the collision box whose corner is pos.
        /// </summary>
        public Rectangle spriterect;
        /// <summary>
        /// A 50 by 50 box at the position the object will reach after this frame's move.
        /// </summary>
        private Rectangle GetRect
        {
            get { return new Rectangle((int)(pos.X + vel.X), (int)(pos.Y + vel.Y), 50, 50); }
        }

        /// <summary>
        /// Same look-ahead box trimmed 1 px on each side, x + 1 with width 48.
        /// </summary>
        private Rectangle GetRect2
        {
            get { return new Rectangle((int)(pos.X + vel.X) + 1, (int)(pos.Y + vel.Y), 48, 50); }
        }
        /// <summary>
        /// Contact flags in the order 0 ceiling above, 1 floor below, 2 wall on the left, 3 wall on
        /// the right; getcol sets them when it snaps the object, and Update clears one only when
        /// the matching probe in groundstate found nothing.
        /// </summary>
        public bool[] ground;
        /// <summary>
        /// Update skips the gameobjects slot whose index equals id, so id has to be this object's
        /// own slot for it not to collide with itself.
        /// </summary>
        public int id;
        Game1 parent;
        /// <summary>
        /// Set during Update from the tiles under the object; MoveLeft, MoveRight and the friction
        /// step read it.
        /// </summary>
        bool onice;
        /// <summary>
        /// Results of this frame's 1 to 2 px contact probes, in the same index order as ground;
        /// cleared at the start of each Update and only ever set to true by getcol.
        /// </summary>
        private bool[] groundstate;
        /// <summary>
        /// Single-frame object whose collision box is the whole texture and whose sprite does not
        /// animate until a collision starts it.
        /// </summary>
        public ObjectClass(Texture2D intex, Game1 theparent)
        {
            parent = theparent;
            ground = new bool[4];
            groundstate = new bool[4];
            if (intex != null)
            {
                spriterect.Width = intex.Width;
                spriterect.Height = intex.Height;
            }
            vel = Vector2.Zero;
            sprite = new AnimatedTexture2D(intex, 1, 1000f);
            sprite.animate = false;

            spriterect.Width = intex.Width;
            spriterect.Height = intex.Height;
        }
        /// <summary>
        /// Object with nof frames laid side by side in one texture, so the box width is one frame,
        /// e.g. a 400 px wide texture with 4 frames gives 100.
        /// </summary>
        public ObjectClass(Texture2D intex, Game1 theparent, int nof)
        {
            parent = theparent;
            ground = new bool[4];
            groundstate = new bool[4];
            if (intex != null)
            {
                spriterect.Width = intex.Width;
                spriterect.Height = intex.Height;
            }
            vel = Vector2.Zero;
            sprite = new AnimatedTexture2D(intex, nof, 1000f);
            sprite.animate = false;

            spriterect.Width = intex.Width / nof;
            spriterect.Height = intex.Height;
        }
        /// <summary>
        /// Copies position, id and box size from obj and takes its sprite, but starts at rest;
        /// alive, ground and onice keep this object's values.
        /// </summary>
        public void makecopy(ObjectClass obj)
        {
            sprite = obj.sprite;
            pos = obj.pos;
            vel = Vector2.Zero;
            id = obj.id;
            spriterect.Width = obj.spriterect.Width;
            spriterect.Height = obj.spriterect.Height;
        }
        /// <summary>
        /// Resolves contact with one rectangle: type is a tile type, or -1 for players, eggs and
        /// objects, which behave as plain solids, and frame is the tile sprite's current frame.
        /// Contact results land in pos, vel, ground, groundstate and sprite.animate.
        /// </summary>
        public void getcol(Rectangle rect, int type, int frame)
        {
            // A type 4 tile on frame 3 is ignored entirely.
            if (type == 4 && frame == 3) return;
            // A type 4 tile only counts when the object does not already overlap it, so an object
            // already inside one stays where it is.
            if (((type == 4) && (!(new Rectangle((int)pos.X, (int)pos.Y, spriterect.Width, spriterect.Height)).Intersects(rect))) || (type != 4))
            {
                // Type 7 never blocks; overlapping one only sets off this object's explosion.
                if (type == 7)
                {
                    if ((new Rectangle((int)pos.X, (int)pos.Y, spriterect.Width, spriterect.Height)).Intersects(rect))
                    {
                        if (sprite.numberofframes > 1)
                        {
                            // Fires once: the animation must not be running yet and must still be
                            // on frame 0.
                            if (!sprite.animate && sprite.curframe < 1)
                            {
                                parent.BoxParticalsExplosion.SetAngles(0, (float)Math.PI * 2);
                                parent.BoxParticalsExplosion.AddParticles(pos + new Vector2(20, 65));

                                parent.BoxParticalsSmoke.SetAngles(0, (float)Math.PI * 2);
                                parent.BoxParticalsSmoke.AddParticles(pos + new Vector2(20, 65));
                                // Volume is EffectLevel / 10, so a level of 7 plays at 0.7.
                                parent.SoundEngin.Exsposion.Play(parent.SoundEngin.EffectLevel / 10f);
                                sprite.animate = true;
                            }
                        }
                    }
                }
                else
                {
                    // The type 6 rect loses its top 14 px; Rectangle is a struct, so this only
                    // alters the local copy. Type 6 is never pushed out, probed or snapped
                    // against; contact with it only starts this object's animation.
                    if (type == 6)
                    {
                        rect.Y += 14;
                        rect.Height -= 14;
                    }
                    if(type != 6)
                    if ((new Rectangle((int)pos.X, (int)pos.Y, spriterect.Width, spriterect.Height)).Intersects(rect))
                    {
                        int distance = 1;
                        Vector2 direction = Vector2.Zero;
                        if (type != 4)
                        {
                            // Searches outward one pixel at a time, trying up, left, right then
                            // down at each distance. It stops at the first offset that clears
                            // rect, so ties push the box upward. A box sunk 3 px into a floor
                            // clears at distance 3, straight up.
                            while ((new Rectangle((int)(pos.X + direction.X), (int)(pos.Y + direction.Y), spriterect.Width, spriterect.Height)).Intersects(rect))
                            {
                                direction.Y = -distance;
                                direction.X = 0;
                                if (!(new Rectangle((int)(pos.X + direction.X), (int)(pos.Y + direction.Y), spriterect.Width, spriterect.Height)).Intersects(rect)) break;
                                direction.X = -distance;
                                direction.Y = 0;
                                if (!(new Rectangle((int)(pos.X + direction.X), (int)(pos.Y + direction.Y), spriterect.Width, spriterect.Height)).Intersects(rect)) break;
                                direction.X = distance;
                                direction.Y = 0;
                                if (!(new Rectangle((int)(pos.X + direction.X), (int)(pos.Y + direction.Y), spriterect.Width, spriterect.Height)).Intersects(rect)) break;
                                direction.Y = distance;
                                direction.X = 0;
                                if (!(new Rectangle((int)(pos.X + direction.X), (int)(pos.Y + direction.Y), spriterect.Width, spriterect.Height)).Intersects(rect)) break;
                                distance++;
                            }
                        }
                        // direction holds the first offset that cleared rect, or zero if the
                        // object was not pushed.
                        pos += direction;
                    }
                    if(type != 6)
                    {
                        // Probes 2 px down, 2 px up, 1 px right and 2 px left after the push-out;
                        // since groundstate is only reset in Update, a hit from any rectangle this
                        // frame keeps that side flagged.
                        if ((new Rectangle((int)(pos.X), (int)(pos.Y) + 2, spriterect.Width, spriterect.Height)).Intersects(rect)) groundstate[1] = true;

                        if ((new Rectangle((int)(pos.X), (int)(pos.Y) - 2, spriterect.Width, spriterect.Height)).Intersects(rect)) groundstate[0] = true;

                        if ((new Rectangle((int)(pos.X) + 1, (int)(pos.Y), spriterect.Width, spriterect.Height)).Intersects(rect)) groundstate[3] = true;

                        if ((new Rectangle((int)(pos.X) - 2, (int)(pos.Y), spriterect.Width, spriterect.Height)).Intersects(rect)) groundstate[2] = true;
                    }

                    // A floor stops downward speed and, only without a floor, a ceiling stops
                    // upward speed, so the velocity test below does not re-hit a surface already
                    // resting on.
                    if (ground[1])
                    {
                        if (vel.Y > 0)
                            vel.Y = 0;
                    }
                    else
                        if (ground[0])
                        {
                            if (vel.Y < 0)
                                vel.Y = 0;
                        }
                    // Resolves vertically only when the vertical move alone hits and the
                    // horizontal move alone does not; if both would hit, as at a corner, the
                    // horizontal branch below handles it instead.
                    if ((new Rectangle((int)pos.X, (int)(pos.Y + vel.Y), spriterect.Width, spriterect.Height)).Intersects(rect)
                    && !(new Rectangle((int)(pos.X + vel.X), (int)pos.Y, spriterect.Width, spriterect.Height)).Intersects(rect))
                    {
                        if (type != 6)
                        {
                            // Moving up lands the top edge on the rect's bottom edge; vel.Y of
                            // zero takes the landing branch.
                            if (vel.Y < 0)
                            {
                                pos.Y = (rect.Y + rect.Height);
                                ground[0] = true;
                                // A ceiling hit faster than 8 px per frame starts the object's own
                                // animation, except on type 5.
                                if (vel.Y < -8 && sprite.numberofframes > 0 && type != 5)
                                    sprite.animate = true;
                            }
                            else
                            {

                                // Places the object on top of the rect and records a floor.
                                pos.Y = (rect.Y - spriterect.Height);
                                ground[1] = true;
                                // Landing faster than 8 on a multi-frame sprite breaks it open
                                // with the same explosion as type 7.
                                if (vel.Y > 8 && sprite.numberofframes > 1 && type != 5)
                                {
                                    parent.BoxParticalsExplosion.SetAngles(0, (float)Math.PI * 2);
                                    parent.BoxParticalsExplosion.AddParticles(pos + new Vector2(20, 65));

                                    parent.BoxParticalsSmoke.SetAngles(0, (float)Math.PI * 2);
                                    parent.BoxParticalsSmoke.AddParticles(pos + new Vector2(20, 65));
                                    parent.SoundEngin.Exsposion.Play(parent.SoundEngin.EffectLevel / 10f);
                                    sprite.animate = true;
                                }
                            }
                        }

                        if (type == 5)
                        {
                            // Type 5 bounces at 80 percent: 10 becomes -8, and 2.4 becomes -1.92,
                            // which falls inside plus or minus 2 and is zeroed so the bounce ends.
                            vel.Y *= -0.8f;
                            if (vel.Y < 2 && vel.Y > -2)
                                vel.Y = 0;
                        }
                        else
                        {
                            if (type == 6)
                            {
                                if (sprite.numberofframes > 0)
                                    sprite.animate = true;
                            }
                            else
                            {
                                // Landings faster than 5 spray smoke both ways and play a thud
                                // unless the in-game menu or level-complete state is up; volume is
                                // min(vel.Y / 20, 1) times EffectLevel / 10, e.g. 10 with level 10
                                // gives 0.5.
                                if (vel.Y > 5)
                                {
                                    if (!parent.InGameMenu && !parent.LevelCompleate)
                                    {
                                        parent.SmallSmokeParticles.SetAngle(-0.4f, 0);
                                        parent.SmallSmokeParticles.AddParticles(pos + new Vector2(spriterect.Width / 2, spriterect.Height * 2));

                                        parent.SmallSmokeParticles.SetAngle((float)Math.PI, (float)(Math.PI + 0.4));
                                        parent.SmallSmokeParticles.AddParticles(pos + new Vector2(spriterect.Width / 2, spriterect.Height * 2));
                                        // Sprites with 11 or more frames use Bang2, lowered in
                                        // pitch by 0.4 with centred pan.
                                        if (sprite.numberofframes < 11)
                                            parent.SoundEngin.Bang.Play(Math.Min(vel.Y / 20f, 1f) * parent.SoundEngin.EffectLevel / 10f);
                                        else
                                            parent.SoundEngin.Bang2.Play(Math.Min(vel.Y / 20f, 1f) * parent.SoundEngin.EffectLevel / 10f, -0.4f, 0);
                                    }
                                }
                                // Every landing on an ordinary solid ends vertical motion.
                                vel.Y = 0;
                            }

                        }
                    }
                    else if ((new Rectangle((int)(pos.X + vel.X), (int)pos.Y, spriterect.Width, spriterect.Height)).Intersects(rect))
                    {
                        
                        // Snaps against the side the object was moving toward; vel.X of zero takes
                        // the right-wall branch.
                        if(type != 6)
                        {

                            if (vel.X < 0)
                            {
                                pos.X = (rect.X + rect.Width);
                                ground[2] = true;
                            }
                            else
                            {
                                pos.X = (rect.X - spriterect.Width);
                                ground[3] = true;
                            }
                        }
                        if (type == 6)
                        {
                            if(sprite.numberofframes  > 0)
                            {
                                sprite.animate = true;
                            }
                        }
                        else
                            vel.X = 0;
                    }
                    // Returns the local rect to its incoming size.
                    if (type == 6)
                    {
                        rect.Y -= 14;
                        rect.Height += 14;
                    }
                }
            }

        }
        /// <summary>
        /// The tile grid is not read here. On ice, existing momentum is kept: sliding at -3, a
        /// MoveRight call changes nothing, and only once vel.X is exactly 0 does it set 5. onice
        /// comes from the previous Update.
        /// </summary>
        public void MoveRight(ref TileClass[,] tiles)
        {
            if (!onice || vel.X == 0)
                vel.X = 5f;
        }
        /// <summary>
        /// Mirror of MoveRight: sets -5 unless the object is on ice and already moving.
        /// </summary>
        public void MoveLeft(ref TileClass[,] tiles)
        {
            if (!onice || vel.X == 0)
                vel.X = -5f;
        }
        /// <summary>
        /// Per-frame step for a level with players: p1 and its Egg always act as solids, p2 and its
        /// Egg only when nop is 2. Tiles, then other objects, are resolved before flags and
        /// friction are settled and vel is applied.
        /// </summary>
        public void Update(ref TileClass[,] tiles, ref ObjectClass[] gameobjects, ref int numberofobj, ref Mobs p1, ref Mobs p2, int nop)
        {

            onice = false;
            groundstate[0] = false;
            groundstate[1] = false;
            groundstate[2] = false;
            groundstate[3] = false;
            getcol(new Rectangle((int)p1.pos.X, (int)p1.pos.Y, p1.spriterect.Width, p1.spriterect.Height), -1, 0);
            getcol(new Rectangle((int)p1.Egg.pos.X, (int)p1.Egg.pos.Y, p1.Egg.spriterect.Width, p1.Egg.spriterect.Height), -1, 0);
            if (nop == 2)
            {
                getcol(new Rectangle((int)p2.pos.X, (int)p2.pos.Y, p2.spriterect.Width, p2.spriterect.Height), -1, 0);
                getcol(new Rectangle((int)p2.Egg.pos.X, (int)p2.Egg.pos.Y, p2.Egg.spriterect.Width, p2.Egg.spriterect.Height), -1, 0);
            }
            // Scans 3 columns and 4 rows around the tile holding pos, e.g. tile (5, 7) checks
            // columns 4 to 6 and rows 6 to 9, skipping cells outside MaxHor by MaxVer.
            for (int x = (int)(pos.X / Game1.TileSize)-1; x < (int)(pos.X / Game1.TileSize) + 2; x++)
            {
                for (int y = (int)(pos.Y / Game1.TileSize)-1; y < (int)(pos.Y / Game1.TileSize) + 3; y++)
                {
                    if ((x >= 0 && x < parent.GameGloable.MaxHor) && (y >= 0 && y < parent.GameGloable.MaxVer))
                    {
                        if (tiles[x, y].Exist)
                        {
                            getcol(tiles[x, y].GetRect(), tiles[x, y].Type, tiles[x, y].sprite.curframe);
                        }
                    }
                }
            }

            
            // The object is on ice when the tile under its left column is type 2 and the tile to
            // its right is empty, or the mirror case below.
            if (tiles[(int)(pos.X / Game1.TileSize), (int)(pos.Y / Game1.TileSize) + 1].Exist)
            {

                if (tiles[(int)(pos.X / Game1.TileSize), (int)(pos.Y / Game1.TileSize) + 1].Type == 2)
                {
                    if (!tiles[(int)(pos.X / Game1.TileSize) + 1, (int)(pos.Y / Game1.TileSize) + 1].Exist)
                    {
                        onice = true;
                    }
                }
            }
            if (tiles[(int)(pos.X / Game1.TileSize) + 1, (int)(pos.Y / Game1.TileSize) + 1].Exist)
            {

                if (tiles[(int)(pos.X / Game1.TileSize) + 1, (int)(pos.Y / Game1.TileSize) + 1].Type == 2)
                {
                    if (!tiles[(int)(pos.X / Game1.TileSize), (int)(pos.Y / Game1.TileSize) + 1].Exist)
                    {
                        onice = true;
                    }
                }
            }

            bool onbreakabletile = false;
            // tilepnt is the cell one row below the tile holding pos; the cell to its right covers
            // the object's right part when it straddles two columns.
            Point tilepnt = new Point((int)(pos.X / Game1.TileSize), (int)(pos.Y / Game1.TileSize) + 1);
            Rectangle checkrec = new Rectangle((int)pos.X, (int)pos.Y, spriterect.Width, spriterect.Height + 2);
            // checkrec is the box extended 2 px down. Touching a type 3, 4 or 6 tile beneath
            // either bottom column sets onbreakabletile, but only type 3 tiles are started crumbling.
            if (tiles[tilepnt.X, tilepnt.Y].Exist)
            {
                if (tiles[tilepnt.X, tilepnt.Y].Type == 6 || tiles[tilepnt.X, tilepnt.Y].Type == 4 || tiles[tilepnt.X, tilepnt.Y].Type == 3)
                {
                    if (checkrec.Intersects(tiles[tilepnt.X, tilepnt.Y].rect))
                    {
                        onbreakabletile = true;

                    }
                }
            }
            if (tiles[tilepnt.X + 1, tilepnt.Y].Exist)
            {
                if (tiles[tilepnt.X + 1, tilepnt.Y].Type == 6 || tiles[tilepnt.X + 1, tilepnt.Y].Type == 4 || tiles[tilepnt.X + 1, tilepnt.Y].Type == 3)
                {
                    if (checkrec.Intersects(tiles[tilepnt.X + 1, tilepnt.Y].rect))
                    {
                        onbreakabletile = true;

                    }
                }
            }
            if (onbreakabletile)
            {
                if (tiles[tilepnt.X, tilepnt.Y].Exist)
                {
                    if (tiles[tilepnt.X, tilepnt.Y].Type == 3)
                    {
                        if (checkrec.Intersects(tiles[tilepnt.X, tilepnt.Y].rect))
                        {
                            tiles[tilepnt.X, tilepnt.Y].sprite.animate = true;
                        }
                        
                    }
                    
                }
                if (tiles[tilepnt.X + 1, tilepnt.Y].Exist)
                {
                    if (tiles[tilepnt.X + 1, tilepnt.Y].Type == 3)
                    {
                        if (checkrec.Intersects(tiles[tilepnt.X + 1, tilepnt.Y].rect))
                        {
                            tiles[tilepnt.X + 1, tilepnt.Y].sprite.animate = true;
                        }
                    }
                }
            }
            // Convert.ToInt32 rounds to the nearest column instead of truncating, e.g. 5.6 checks
            // column 6 where the casts above use 5; an ice tile there sets onice whatever its
            // neighbours are.
            if (tiles[Convert.ToInt32(pos.X / Game1.TileSize), (int)(pos.Y / Game1.TileSize) + 1].Exist)
            {
                if (tiles[Convert.ToInt32(pos.X / Game1.TileSize), (int)(pos.Y / Game1.TileSize) + 1].Type == 2)
                {
                    onice = true;
                }
            }
            // Every other live object acts as a plain solid, using its position before its own
            // Update moves it.
            for (int z = 0; z < numberofobj; z++)
            {
                if (z != id && gameobjects[z] != null)
                {
                    getcol(new Rectangle((int)gameobjects[z].pos.X, (int)gameobjects[z].pos.Y, gameobjects[z].spriterect.Width, gameobjects[z].spriterect.Height), -1, 0);
                }
            }
            // Only clears flags: a side stays flagged while this frame's probe still touches
            // something, and only getcol's snaps set a flag.
            if (!groundstate[0])
                ground[0] = groundstate[0];
            if (!groundstate[1])
                ground[1] = groundstate[1];
            if (!groundstate[2])
                ground[2] = groundstate[2];
            if (!groundstate[3])
                ground[3] = groundstate[3];
            // Off ice, horizontal speed halves each frame: MoveRight's 5 becomes 2.5, then 1.25.
            if (!onice)
            {
                vel.X = vel.X / 2;
            }
            // Friction dust appears while the halved speed still exceeds 2, thrown opposite to the
            // motion from the trailing bottom corner.
            if (!onice)
            {
                if (vel.X > 2)
                {
                    if (!parent.InGameMenu && !parent.LevelCompleate)
                    {
                        parent.FrictionParticals.SetAngles(-(float)(Math.PI), -(float)(Math.PI - 0.4));
                        parent.FrictionParticals.AddParticles(pos + new Vector2(10, 90));
                    }
                }
                else
                    if (vel.X < -2)
                    {
                        if (!parent.InGameMenu && !parent.LevelCompleate)
                        {
                            parent.FrictionParticals.SetAngles(0, -0.4f);
                            parent.FrictionParticals.AddParticles(pos + new Vector2(35, 90));
                        }
                    }


            }
            // The move happens after all collisions, so the next frame's look-ahead checks start
            // from the new pos.
            pos += vel;
        }
        /// <summary>
        /// Per-frame step without players: kills the object once its animation ends, keeps pos
        /// non-negative, and otherwise follows the same collision, ice, crumbling and friction
        /// sequence as the other overload.
        /// </summary>
        public void Update(ref TileClass[,] tiles, ref ObjectClass[] gameobjects, ref int numberofobj)
        {

            onice = false;

            // Marks the object dead once its animation reaches the last frame, e.g. frame 5 of 6,
            // and stops the animation there.
            if (sprite.curframe >= sprite.numberofframes - 1)
            {
                alive = false;
                sprite.animate = false;
            }
            // A negative coordinate is moved back to 50 on that axis before the tile lookups.
            if (pos.X < 0)
            {
                pos.X = 50;
            }
            if (pos.Y < 0)
            {
                pos.Y = 50;
            }
            groundstate[0] = false;
            groundstate[1] = false;
            groundstate[2] = false;
            groundstate[3] = false;

            // Ice is checked before the tile scan and again after it, since push-out can move the
            // object onto different tiles.
            if (tiles[(int)(pos.X / Game1.TileSize), (int)(pos.Y / Game1.TileSize) + 1].Exist)
            {

                if (tiles[(int)(pos.X / Game1.TileSize), (int)(pos.Y / Game1.TileSize) + 1].Type == 2)
                {
                    if (!tiles[(int)(pos.X / Game1.TileSize) + 1, (int)(pos.Y / Game1.TileSize) + 1].Exist)
                    {
                        onice = true;
                    }
                }
            }
            if (tiles[(int)(pos.X / Game1.TileSize) + 1, (int)(pos.Y / Game1.TileSize) + 1].Exist)
            {

                if (tiles[(int)(pos.X / Game1.TileSize) + 1, (int)(pos.Y / Game1.TileSize) + 1].Type == 2)
                {
                    if (!tiles[(int)(pos.X / Game1.TileSize), (int)(pos.Y / Game1.TileSize) + 1].Exist)
                    {
                        onice = true;
                    }
                }
            }

            // This overload scans 4 columns.
            for (int x = (int)(pos.X / Game1.TileSize) - 1; x < (int)(pos.X / Game1.TileSize) + 3; x++)
            {
                for (int y = (int)(pos.Y / Game1.TileSize) - 1; y < (int)(pos.Y / Game1.TileSize) + 3; y++)
                {
                    if ((x >= 0 && x < parent.GameGloable.MaxHor) && (y >= 0 && y < parent.GameGloable.MaxVer))
                    {
                        if (tiles[x, y].Exist)
                        {

                            getcol(tiles[x, y].GetRect(), tiles[x, y].Type, tiles[x, y].sprite.curframe);

                        }
                    }
                }
            }


            // Repeated after the scan because pushing out up or left can make a coordinate
            // negative again.
            if (pos.X < 0)
            {
                pos.X = 50;
            }
            if (pos.Y < 0)
            {
                pos.Y = 50;
            }
            // Recomputes onice from the post-collision position; results only add to the earlier
            // check, never clear it.
            if (tiles[(int)(pos.X / Game1.TileSize), (int)(pos.Y / Game1.TileSize) + 1].Exist)
            {

                if (tiles[(int)(pos.X / Game1.TileSize), (int)(pos.Y / Game1.TileSize) + 1].Type == 2)
                {
                    if (!tiles[(int)(pos.X / Game1.TileSize) + 1, (int)(pos.Y / Game1.TileSize) + 1].Exist)
                    {
                        onice = true;
                    }
                }
            }
            if (tiles[(int)(pos.X / Game1.TileSize) + 1, (int)(pos.Y / Game1.TileSize) + 1].Exist)
            {

                if (tiles[(int)(pos.X / Game1.TileSize) + 1, (int)(pos.Y / Game1.TileSize) + 1].Type == 2)
                {
                    if (!tiles[(int)(pos.X / Game1.TileSize), (int)(pos.Y / Game1.TileSize) + 1].Exist)
                    {
                        onice = true;
                    }
                }
            }
            // Same crumbling check as the other overload: any type 3, 4 or 6 tile touched below
            // sets the flag, and touched type 3 tiles start animating.
            bool onbreakabletile = false;
            Point tilepnt = new Point((int)(pos.X / Game1.TileSize), (int)(pos.Y / Game1.TileSize) + 1);
            Rectangle checkrec = new Rectangle((int)pos.X, (int)pos.Y, spriterect.Width, spriterect.Height + 2);
            if (tiles[tilepnt.X, tilepnt.Y].Exist)
            {
                if (tiles[tilepnt.X, tilepnt.Y].Type == 6 || tiles[tilepnt.X, tilepnt.Y].Type == 4 || tiles[tilepnt.X, tilepnt.Y].Type == 3)
                {
                    if (checkrec.Intersects(tiles[tilepnt.X, tilepnt.Y].rect))
                    {
                        onbreakabletile = true;

                    }
                }
            }
            if (tiles[tilepnt.X + 1, tilepnt.Y].Exist)
            {
                if (tiles[tilepnt.X + 1, tilepnt.Y].Type == 6 || tiles[tilepnt.X + 1, tilepnt.Y].Type == 4 || tiles[tilepnt.X + 1, tilepnt.Y].Type == 3)
                {
                    if (checkrec.Intersects(tiles[tilepnt.X + 1, tilepnt.Y].rect))
                    {
                        onbreakabletile = true;

                    }
                }
            }
            if (onbreakabletile)
            {
                if (tiles[tilepnt.X, tilepnt.Y].Exist)
                {
                    if (tiles[tilepnt.X, tilepnt.Y].Type == 3)
                    {
                        if (checkrec.Intersects(tiles[tilepnt.X, tilepnt.Y].rect))
                        {
                            tiles[tilepnt.X, tilepnt.Y].sprite.animate = true;
                        }
                    }
                }
                if (tiles[tilepnt.X + 1, tilepnt.Y].Exist)
                {
                    if (tiles[tilepnt.X + 1, tilepnt.Y].Type == 3)
                    {
                        if (checkrec.Intersects(tiles[tilepnt.X + 1, tilepnt.Y].rect))
                        {
                            tiles[tilepnt.X + 1, tilepnt.Y].sprite.animate = true;
                        }
                    }
                }
            }
            // Nearest-column ice check, rounding as in the other overload.
            if (tiles[Convert.ToInt32(pos.X / Game1.TileSize), (int)(pos.Y / Game1.TileSize) + 1].Exist)
            {
                if (tiles[Convert.ToInt32(pos.X / Game1.TileSize), (int)(pos.Y / Game1.TileSize) + 1].Type == 2)
                {
                    onice = true;
                }
            }
            // Collides with every other non-null object in the first numberofobj slots, skipping
            // its own id.
            for (int z = 0; z < numberofobj; z++)
            {
                if (z != id && gameobjects[z] != null)
                {
                    getcol(new Rectangle((int)gameobjects[z].pos.X, (int)gameobjects[z].pos.Y, gameobjects[z].spriterect.Width, gameobjects[z].spriterect.Height), -1, 0);
                }
            }
            // Clears only the sides whose probe found nothing this frame.
            if (!groundstate[0])
                ground[0] = groundstate[0];
            if (!groundstate[1])
                ground[1] = groundstate[1];
            if (!groundstate[2])
                ground[2] = groundstate[2];
            if (!groundstate[3])
                ground[3] = groundstate[3];

            // Same halving friction off ice as the other overload.
            if (!onice)
            {
                vel.X = vel.X / 2;
            }
            if (!onice)
            {
                if (vel.X > 2)
                {
                    if (!parent.InGameMenu && !parent.LevelCompleate)
                    {
                        parent.FrictionParticals.SetAngles(-(float)(Math.PI), -(float)(Math.PI - 0.4));
                        // Dust is placed from the box height instead of fixed offsets, at 40 px
                        // below the bottom edge.
                        parent.FrictionParticals.AddParticles(pos + new Vector2(0, 40 + spriterect.Height));
                    }
                }
                else
                    if (vel.X < -2)
                    {
                        if (!parent.InGameMenu && !parent.LevelCompleate)
                        {
                            parent.FrictionParticals.SetAngles(0, -0.4f);
                            parent.FrictionParticals.AddParticles(pos + new Vector2(40, 40 + spriterect.Height));
                        }
                    }


            }
            // Applies the velocity left after collisions and friction.
            pos += vel;
        }
    }
}
