/*
 * Models one player's robot in a tile world. Input methods set velocity, energy and drilling
 * state. Update then resolves that velocity against nearby tiles, game objects and the eggs,
 * applies friction and moves the robot. The two getcol overloads push the robot out of overlaps,
 * snap it against edges, set the contact flags and apply hazard damage; Update clears each flag
 * whose side no probe touched, so Drill and Jump read contact from the latest collision pass. A
 * drill started by Drill is finished by Update one second later, and sounds and rumble keep going
 * only while input methods are called again before each Update.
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
    public class Mobs
    {
        //Set up **********************************************************************
        Game1 game;
        /// <summary>
        /// Set by every thrust method and by drillthrust, then read and cleared at the end of
        /// Update and AUpdate. If no thrust call came since the last update, the looping thrust
        /// sound is paused, so thrust has to be requested again before each update to stay audible.
        /// </summary>
        private bool isthrusting = false;
        /// <summary>
        /// Is 1 only for the robot named "player2" and 0 otherwise. It selects which of the game's
        /// two sets of smoke, thrust and side-thruster particle systems this robot feeds.
        /// </summary>
        private byte id = 0;
        public Texture2D wheel;
        /// <summary>
        /// Lowered by contact with tile types 6 and 7 by an amount that depends on difficulty;
        /// Update sets GameOver once it reaches zero or below.
        /// </summary>
        public float MaxHp=100;
        public float Hp=100;
        /// <summary>
        /// Spent by the thrust methods and restored by 1 per Update while below MaxEnergy; the
        /// game's unlimited-energy switch refills it at the end of every Update.
        /// </summary>
        public float Energy=100;
        public float MaxEnergy = 100;
        public int score;

        /// <summary>
        /// Drawn 190 pixels below the egg whenever the egg itself is drawn.
        /// </summary>
        public AnimatedTexture2D DropLevel;
        /// <summary>
        /// The robot's own egg. Update runs its collision and update in most modes and sets
        /// GameOver as soon as Egg.alive is false.
        /// </summary>
        public ObjectClass Egg;

        /// <summary>
        /// Game time at which the current drill started; Update removes the target tile once more
        /// than 1000 ms have passed since it.
        /// </summary>
        TimeSpan drillingtime;
        bool rumble = false;        
        /// <summary>
        /// Per-frame probe results using the same index meaning as ground. Update clears them at
        /// its start and getcol sets them when a rectangle lies within a pixel or two of that side
        /// of the robot.
        /// </summary>
        private Boolean[] groundstate;

        /// <summary>
        /// Set by the move methods and read by Draw to decide where side-thruster particles go and
        /// how the side-thrust sound is panned.
        /// </summary>
        public bool ismoveingleft = false;
        public bool ismoveingright = false;
        /// <summary>
        /// Only the value "player2" changes behaviour: it gives id 1, a green tint and the second
        /// player's egg rules in co-op; any other name is treated as the first player.
        /// </summary>
        public string name = "robin";
        /// <summary>
        /// One angle in radians shared by all three wheels drawn in Draw; Update advances it only
        /// while the robot is on the ground and not on ice.
        /// </summary>
        public float wheeelrot = 0;
        /// <summary>
        /// Holds one entry per level, sized from Game1.NumberOfLevels.
        /// </summary>
        public int[] Pbestscore= new int[Game1.NumberOfLevels];
        /// <summary>
        /// Horizontal move requested since the last Update. The move methods set it even while
        /// drilling, and Update zeroes it at its end, so it only covers input between two updates.
        /// </summary>
        public float AttempMoveAmount = 0;
        /// <summary>
        /// Creats a rect the length of the object
        /// </summary>
        private Rectangle GetRect
        {
            //Where the rect relitive to the sprite location
            get { return new Rectangle((int)(pos.X + vel.X), (int)(pos.Y + vel.Y), 50, 50); }
        }

        /// <summary>
        /// Like GetRect, this is the hitbox at the next position, pos plus vel, but inset one pixel
        /// on each side to 48 pixels wide, so touching a wall sideways does not count.
        /// </summary>
        private Rectangle GetRect2
        {
            //Where the rect relitive to the sprite location
            get { return new Rectangle((int)(pos.X + vel.X) + 1, (int)(pos.Y + vel.Y), 48, 50); }
        }

        public bool isdrilling = false;
        public bool GameOver = false;
        /// <summary>
        /// Contact flags: 0 below, 1 above, 2 left, 3 right. getcol sets one when it snaps the
        /// robot against a rectangle, and Update clears only the sides no probe touched this frame,
        /// so a flag stays true across frames while contact lasts.
        /// </summary>
        private bool[] ground;
        public AnimatedTexture2D sprite;
        /// <summary>
        /// True means facing right; MoveRight, AMoveRight and positive input in Move set it. Drill
        /// uses it to pick the tile to drill, and Draw flips the texture when it is true.
        /// </summary>
        public bool dir = true;
        //Defines the location as a vector2
        public Vector2 pos;
        /// <summary>
        /// Pixels per update, added to pos in Update and AUpdate. Positive Y points down the
        /// screen, so thrust and Jump make vel.Y negative to rise.
        /// </summary>
        public Vector2 vel;
        public AnimatedTexture2D Lazer;
        /// <summary>
        /// The three looping sound instances are created once in the constructor and afterwards
        /// only played, resumed, paused or stopped; StopSound stops all three.
        /// </summary>
        SoundEffectInstance movesound;
        SoundEffectInstance thrustsound;
        SoundEffectInstance sidethrust;
        /// <summary>
        /// Recomputed at the start of every Update from type 2 tiles under the robot. It stops the
        /// wheels turning and, in Draw, keeps the side-thrust sound playing while the robot is on
        /// the ground.
        /// </summary>
        bool onice;
        //Defines the size of one frame
        public Rectangle spriterect;
        

        //Constructor for the object
        public Mobs(Texture2D intex, Texture2D eggtext,Texture2D Droptext, Texture2D inlazer, ContentManager Content, Game1 ingame,string playern)
        {
            // The caller's player name is stored first because id, the tint and the co-op rules
            // all depend on it.
            name = playern;
            if (name == "player2") id = 1;
            game = ingame;
            //Sets the 4 bool object to false
            ground = new bool[4];
            // Both contact arrays start all false, so a new robot counts as airborne until a
            // collision sets ground[0].
            groundstate = new bool[4];
            //Gets the size of the object
            spriterect.Width = intex.Width / 4; 
            // One frame is a quarter of the texture width because the sheet holds four frames side
            // by side, which matches the four-frame AnimatedTexture2D built below.
            spriterect.Height = intex.Height; 
            
            //Sets the beginning position of the object
            pos = new Vector2(600, 50);
            vel = Vector2.Zero;
            //creats the AnimatedTexture2D object and gets the parameters
            sprite = new AnimatedTexture2D(intex, 4, 100);
            
            // Each robot owns a separate egg object; its id is set to -1 after construction.
            Egg = new ObjectClass(eggtext,game, 11);
            Egg.id = -1;
            // Play with the loop flag returns a looping instance; starting it silent and stopping
            // it at once leaves an instance that Update later resumes, pauses and retunes.
            movesound = Content.Load<SoundEffect>("audio\\effects\\TrackSoundEffect").Play(0, 0, 0, true);
            movesound.Stop();
            movesound.Volume = 1;

            DropLevel = new AnimatedTexture2D(Droptext, 2, 100);

            // One thrust effect backs two instances: the vertical thrust sound and sidethrust,
            // which starts with a pitch of 0.4 and a lower volume.
            SoundEffect SE = Content.Load<SoundEffect>("audio\\effects\\thrust");
            thrustsound = SE.Play(0, 0, 0, true);
            thrustsound.Stop();
            thrustsound.Volume = 0.2f;

            Lazer = new AnimatedTexture2D(inlazer, 6, 30); 
            sidethrust = SE.Play(0, 0.4f, 0, true);
            sidethrust.Stop();
            sidethrust.Volume = 0.1f;
            wheel = Content.Load<Texture2D>("imgs\\mobs\\wheel");
        }

        /// <summary>
        /// Starts a one-second drill of the tile diagonally below in front of the robot. The tile
        /// must exist, be type 0 and have an empty tile above it. The robot must stand on the
        /// ground, and Update finishes the drill by removing that tile. When no case matches,
        /// nothing changes except the rumble check at the end.
        /// </summary>
        public void Drill(TileClass[,] tiles, GameTime time, ref SoundEffect sound, bool play, ObjectClass[] Objs, int numbobj)
        {
            int i;
            // No new drill can start while one is running or while the robot is airborne, so
            // drillingtime keeps the start of the current drill.
            if (ground[0] && !isdrilling)
            {
                if (dir == true)
                {
                    // Facing right, the target column comes from pos.X + 50, rounded by
                    // Convert.ToInt32 to the nearest whole number (halves go to the even one),
                    // unlike the truncating (int) casts used elsewhere. With a tile size of 40 and
                    // pos.X 116, 166/40 = 4.15 gives column 4.
                    for (i = 0; i < numbobj;i++ )
                    {
                        if (Objs[i]!=null)
                        {
                            // While the robot overlaps any object (its rectangle raised 2 pixels),
                            // the tile checks alone decide, with no need for solid ground under
                            // the robot itself.
                            if (new Rectangle((int)pos.X, (int)pos.Y, spriterect.Width, spriterect.Height).Intersects(new Rectangle((int)Objs[i].pos.X, (int)Objs[i].pos.Y - 2, Objs[i].spriterect.Width, Objs[i].spriterect.Height)))
                            {
                                if ((tiles[Convert.ToInt32((pos.X + 50) / Game1.TileSize), Convert.ToInt32((pos.Y) / Game1.TileSize) + 1].Exist) && (!tiles[Convert.ToInt32((pos.X + 50) / Game1.TileSize), Convert.ToInt32((pos.Y) / Game1.TileSize)].Exist) && tiles[Convert.ToInt32((pos.X + 50) / Game1.TileSize), Convert.ToInt32((pos.Y) / Game1.TileSize) + 1].Type == 0)
                                {
                                    // Starting a drill stops horizontal motion, plays the sound
                                    // scaled by the effect level (level 10 gives 0.5), records the
                                    // start time and animates the target tile; break ends the
                                    // search after the first match.
                                    vel.X = 0;
                                    if (play)
                                        sound.Play(0.5f * game.SoundEngin.EffectLevel/10f);
                                    isdrilling = true;
                                    drillingtime = time.TotalGameTime;
                                    tiles[Convert.ToInt32((pos.X + 50) / Game1.TileSize), Convert.ToInt32((pos.Y) / Game1.TileSize) + 1].sprite.animate = true;
                                    break;
                                }
                            }
                        }
                    }
                    // Without an overlapping object, the tile under the robot's own truncated
                    // column must also exist, so the robot stands on solid ground next to the hole
                    // it digs.
                    if (!isdrilling)
                    {
                        if ((tiles[Convert.ToInt32((pos.X + 50) / Game1.TileSize), Convert.ToInt32((pos.Y) / Game1.TileSize) + 1].Exist) && (!tiles[Convert.ToInt32((pos.X + 50) / Game1.TileSize), Convert.ToInt32((pos.Y) / Game1.TileSize)].Exist) && (tiles[(int)(pos.X / Game1.TileSize), (int)(pos.Y / Game1.TileSize) + 1].Exist) && tiles[Convert.ToInt32((pos.X + 50) / Game1.TileSize), Convert.ToInt32((pos.Y) / Game1.TileSize) + 1].Type == 0)
                        {
                            vel.X = 0;
                            if (play)
                                sound.Play(0.5f* game.SoundEngin.EffectLevel / 10);
                            isdrilling = true;
                            drillingtime = time.TotalGameTime;
                            tiles[Convert.ToInt32((pos.X + 50) / Game1.TileSize), Convert.ToInt32((pos.Y) / Game1.TileSize) + 1].sprite.animate = true;
                        }
                    }
                }
                else
                {
                    // Facing left, the target column comes from pos.X - 60, and the fallback below
                    // also needs a tile under column (pos.X + 40).
                    for (i = 0; i < numbobj; i++)
                    {
                        if (Objs[i] != null)
                        {
                            if (new Rectangle((int)pos.X, (int)pos.Y, spriterect.Width, spriterect.Height).Intersects(new Rectangle((int)Objs[i].pos.X, (int)Objs[i].pos.Y - 2, Objs[i].spriterect.Width, Objs[i].spriterect.Height)))
                            {
                                if ((tiles[Convert.ToInt32((pos.X - 60) / Game1.TileSize), Convert.ToInt32((pos.Y) / Game1.TileSize) + 1].Exist) && (!tiles[Convert.ToInt32((pos.X - 60) / Game1.TileSize), Convert.ToInt32((pos.Y) / Game1.TileSize)].Exist) && tiles[Convert.ToInt32((pos.X - 60) / Game1.TileSize), Convert.ToInt32((pos.Y) / Game1.TileSize) + 1].Type == 0)
                                {
                                    vel.X = 0;
                                    if (play)
                                        sound.Play(0.5f* game.SoundEngin.EffectLevel / 10);
                                    isdrilling = true;
                                    drillingtime = time.TotalGameTime;
                                    tiles[Convert.ToInt32((pos.X - 60) / Game1.TileSize), Convert.ToInt32((pos.Y) / Game1.TileSize) + 1].sprite.animate = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (!isdrilling)
                    {
                        if ((tiles[Convert.ToInt32((pos.X - 60) / Game1.TileSize), Convert.ToInt32((pos.Y) / Game1.TileSize) + 1].Exist) && (!tiles[Convert.ToInt32((pos.X - 60) / Game1.TileSize), Convert.ToInt32((pos.Y) / Game1.TileSize)].Exist) && (tiles[(int)((pos.X + 40) / Game1.TileSize), (int)(pos.Y / Game1.TileSize) + 1].Exist) && tiles[Convert.ToInt32((pos.X - 60) / Game1.TileSize), Convert.ToInt32((pos.Y) / Game1.TileSize) + 1].Type == 0)
                        {
                            vel.X = 0;
                            if (play)
                                sound.Play(0.5f * game.SoundEngin.EffectLevel / 10);
                            isdrilling = true;
                            drillingtime = time.TotalGameTime;
                            tiles[Convert.ToInt32((pos.X - 60) / Game1.TileSize), Convert.ToInt32((pos.Y) / Game1.TileSize) + 1].sprite.animate = true;
                        }
                    }
                }
            }
            // While drilling, these motor strengths stay set across frames, because Update clears
            // them only when no drill is running.
            if (game.RumbleLevel > 0)
                if (isdrilling)
                {
                    smallM = 0.3f;
                    largeM = 0.1f;;
                    rumble = true;
                }
            
        }
        //Function for getting collision form the object
        public void getcol(Rectangle rect,int type,ref ObjectClass ob)
        {
            // A type 6 rectangle loses its top 4 pixels, so the robot has to sink in slightly
            // before that contact counts.
            if (type == 6)
            {
                rect.Y += 4;
                rect.Height -= 4;
            }
            //3 stage influid collition detection
            //cheacks to see if sprite bound intersets  if so:            
            if (new Rectangle((int)pos.X, (int)pos.Y, spriterect.Width, spriterect.Height).Intersects(rect))
            {
                // The robot is pushed out of the overlapping rectangle in the nearest free
                // direction. Each ring tries up, left, right and down at the ring's distance, in that
                // order, so with equal distances the upward exit wins. For example, an overlap of
                // 3 pixels from above and 3 from the left resolves upward.
                int distance = 1;//this stests to see if in broder
                // Holds the trial offset; it stays zero if the loop below ends at once, and
                // whatever offset clears the rectangle is added to pos.
                Vector2 direction = Vector2.Zero;
                // This loop only ends when some direction clears the rectangle. It relies on the
                // rectangle being finite, because distance grows by one each ring until an exit is
                // found.
                while (new Rectangle((int)(pos.X + direction.X), (int)(pos.Y + direction.Y), spriterect.Width, spriterect.Height).Intersects(rect))
                {
                    direction.Y = -distance;
                    direction.X = 0;
                    if (!new Rectangle((int)(pos.X + direction.X), (int)(pos.Y + direction.Y), spriterect.Width, spriterect.Height).Intersects(rect))
                        break;
                    direction.X = -distance;
                    direction.Y = 0;
                    if (!new Rectangle((int)(pos.X + direction.X), (int)(pos.Y + direction.Y), spriterect.Width, spriterect.Height).Intersects(rect))
                        break;
                    direction.X = distance;
                    direction.Y = 0;
                    if (!new Rectangle((int)(pos.X + direction.X), (int)(pos.Y + direction.Y), spriterect.Width, spriterect.Height).Intersects(rect))
                        break;
                    direction.Y = distance;
                    direction.X = 0;
                    if (!new Rectangle((int)(pos.X + direction.X), (int)(pos.Y + direction.Y), spriterect.Width, spriterect.Height).Intersects(rect))
                        break;
                    distance++;
                }
                pos += direction;
                
            }
            // Each probe shifts the robot 1 or 2 pixels toward one side; type 6 is left out, so
            // those rectangles never count as floor, ceiling or wall for the flag clearing in
            // Update.
            if (type != 6)// bones
            {
                //cheacks to see what its hitting             
                if (new Rectangle((int)pos.X, (int)pos.Y + 2, spriterect.Width, spriterect.Height).Intersects(rect)) groundstate[0] = true;
                if (new Rectangle((int)pos.X, (int)pos.Y - 2, spriterect.Width, spriterect.Height).Intersects(rect)) groundstate[1] = true;
                if (new Rectangle((int)pos.X + 1, (int)pos.Y, spriterect.Width, spriterect.Height).Intersects(rect)) groundstate[3] = true;
                if (new Rectangle((int)pos.X - 2, (int)pos.Y, spriterect.Width, spriterect.Height).Intersects(rect)) groundstate[2] = true;
            }
            
            // Uses contact flags from earlier passes: on the ground, downward speed is cancelled,
            // and when also touching a ceiling, upward speed is too.
            if (ground[0])//cheaks to see if ob
            {
                if (vel.Y > 0)// and moving up
                    vel.Y = 0;//prevents going tholw rect
                else
                    if (ground[1])
                        if (vel.Y < 0) vel.Y = 0;
            }

            //cheacks if the sprit
            if ((new Rectangle((int)pos.X, (int)(pos.Y + vel.Y), spriterect.Width, spriterect.Height).Intersects(rect)) && !(new Rectangle((int)(pos.X + vel.X), (int)pos.Y, spriterect.Width, spriterect.Height).Intersects(rect)))
            {
                // A vertical hit is chosen when the next vertical step overlaps and the next
                // horizontal step alone does not; otherwise the horizontal branch below is tried.
                // Moving up snaps the robot under the rectangle, and any other case snaps it on
                // top.
                if (vel.Y < 0) // if moving up
                {
                    pos.Y = rect.Y + rect.Height;// Gets half hieght of rect
                    ground[1] = true;
                }
                else
                {
                    pos.Y = rect.Y - spriterect.Height;// if bow it the object top  minus by hash
                    ground[0] = true;
                }

                // Type 5 bounces: vel.Y 5 becomes -4, while 2 becomes -1.6 and is then zeroed, so
                // small bounces die out.
                if (type == 5)
                {
                    vel.Y *= -0.8f;
                    if (vel.Y < 2 && vel.Y > -2) vel.Y = 0;
                }
                else if (type == 6)
                {
                    // Contact damage by difficulty: 1, 2 or 5 Hp for levels 0 to 2, and level 3
                    // sets Hp to zero. For type 6 vertical speed is left unchanged.
                    if (game.Diff == 0)
                        Hp -= 1;
                    else if (game.Diff == 1)
                        Hp -= 2;
                    else if (game.Diff == 2)
                        Hp -= 5;
                    else if (game.Diff == 3)
                        Hp = 0;
                }
                else
                    vel.Y = 0;
            }
            else// if the sprit do not colid on for up of down
            {
                // A side hit snaps the robot flush to the rectangle's left or right edge and sets
                // ground[2] or ground[3].
                if ((new Rectangle((int)(pos.X + vel.X), (int)pos.Y, spriterect.Width, spriterect.Height).Intersects(rect)))
                {
                    if (vel.X < 0) // if moving left
                    {
                        pos.X = rect.X + rect.Width; // left of the object
                        ground[2] = true;
                    }
                    else
                    {
                        pos.X = rect.X - spriterect.Width;
                        ground[3] = true;
                    }
                    if (type == 6)
                    {
                        if (game.Diff == 0)
                            Hp -= 1;
                        else if (game.Diff == 1)
                            Hp -= 2;
                        else if (game.Diff == 2)
                            Hp -= 5;
                        else if (game.Diff == 3)
                            Hp = 0;
                    }
                    else
                    {
                        // Objects of type -1 take the robot's speed nearly unchanged when it is on
                        // the ground (divided by 1.04, so 6 gives about 5.77) but only a twentieth
                        // when airborne; eggs of type -2 take the full speed.
                        if (type == -1)
                        {
                            if (ground[0])
                                ob.vel.X = vel.X / 1.04f;
                            else
                                ob.vel.X = vel.X / 20f;
                        }
                        else if (type == -2)//if player
                        {                            
                            ob.vel.X = vel.X;
                            
                            
                        }
                    }
                    if (ob.vel.X < 0)
                        rect.X += (int)(-1 + ob.vel.X);
                    else
                        rect.X += (int)ob.vel.X;

                    if (new Rectangle((int)(pos.X + vel.X), (int)pos.Y, spriterect.Width, spriterect.Height).Intersects(rect))
                        vel.X = 0;

                    rect.X -= (int)ob.vel.X;

                    // After any side contact the robot's own horizontal speed is zeroed for this
                    // frame, so a pushed object moves while the robot stands still.
                    vel.X = 0;
                }
            }

            if (type == 6)
            {
                rect.Y -= 4;
                rect.Height += 4;
            }
        }
        /// <summary>
        /// Resolves a collision with a tile rectangle. frame is the tile's current animation frame
        /// and only matters for type 4. Unlike the object overload, it never moves anything else,
        /// and a side hit just stops the robot.
        /// </summary>
        public void getcol(Rectangle rect, int type, ref int frame)
        {
            // A type 4 tile whose animation has reached frame 3 is skipped entirely, so the robot
            // passes through it.
            if (type == 4)
                if (frame == 3)
                    return;

            //cheacks to see if sprite bound intersets  if so:            
            if (new Rectangle((int)pos.X, (int)pos.Y, spriterect.Width, spriterect.Height).Intersects(rect) || type == 4)
            {
                // Type 7 only deals damage on overlap and returns, with no push-out, snapping or
                // contact flags.
                if (type == 7)
                {
                    if (new Rectangle((int)pos.X, (int)pos.Y, spriterect.Width, spriterect.Height).Intersects(rect))
                    {
                        if (game.Diff == 0)
                            Hp -= 1;
                        else if (game.Diff == 1)
                            Hp -= 2;
                        else if (game.Diff == 2)
                            Hp -= 5;
                        else if (game.Diff == 3)
                            Hp = 0;
                    }
                    return;
                }

                // Type 6 uses a smaller box: 14 pixels off the top and 6 off the bottom. A tile at
                // Y 100 with height 50 becomes Y 114 with height 30.
                if (type == 6)
                {
                    rect.Y += 14;
                    rect.Height -= 20;
                }
                if (new Rectangle((int)pos.X, (int)pos.Y, spriterect.Width, spriterect.Height).Intersects(rect))
                {
                    int distance = 1;//this stests to see if in broder
                    Vector2 direction = Vector2.Zero;
                    // Type 4 skips the push-out, so the robot is only stopped by the snapping
                    // below.
                    if (type != 4)
                    {
                        while (new Rectangle((int)(pos.X + direction.X), (int)(pos.Y + direction.Y), spriterect.Width, spriterect.Height).Intersects(rect))
                        {
                            direction.Y = -distance;
                            direction.X = 0;
                            if (!new Rectangle((int)(pos.X + direction.X), (int)(pos.Y + direction.Y), spriterect.Width, spriterect.Height).Intersects(rect))
                                break;
                            direction.X = -distance;
                            direction.Y = 0;
                            if (!new Rectangle((int)(pos.X + direction.X), (int)(pos.Y + direction.Y), spriterect.Width, spriterect.Height).Intersects(rect))
                                break;
                            direction.X = distance;
                            direction.Y = 0;
                            if (!new Rectangle((int)(pos.X + direction.X), (int)(pos.Y + direction.Y), spriterect.Width, spriterect.Height).Intersects(rect))
                                break;
                            direction.Y = distance;
                            direction.X = 0;
                            if (!new Rectangle((int)(pos.X + direction.X), (int)(pos.Y + direction.Y), spriterect.Width, spriterect.Height).Intersects(rect))
                                break;
                            distance++;
                        }
                        pos += direction;
                    }
                    
                    // As in the object overload, type 6 never sets a probe flag.
                    if (type != 6)// bones
                    {
                        //cheacks to see what its hitting             
                        if (new Rectangle((int)pos.X, (int)pos.Y + 2, spriterect.Width, spriterect.Height).Intersects(rect)) groundstate[0] = true;
                        if (new Rectangle((int)pos.X, (int)pos.Y - 2, spriterect.Width, spriterect.Height).Intersects(rect)) groundstate[1] = true;
                        if (new Rectangle((int)pos.X + 1, (int)pos.Y, spriterect.Width, spriterect.Height).Intersects(rect)) groundstate[3] = true;
                        if (new Rectangle((int)pos.X - 2, (int)pos.Y, spriterect.Width, spriterect.Height).Intersects(rect)) groundstate[2] = true;
                    }

                    // Cancels vertical speed against the floor, and against a ceiling when both
                    // contacts are set, before the next step is tested.
                    if (ground[0])//cheaks to see if ob
                    {
                        if (vel.Y > 0)// and moving up
                            vel.Y = 0;//prevents going tholw rect
                        else
                            if (ground[1])
                                if (vel.Y < 0) vel.Y = 0;
                    }
                    //cheacks if the sprit
                    if ((new Rectangle((int)pos.X, (int)(pos.Y + vel.Y), spriterect.Width, spriterect.Height).Intersects(rect)) && !(new Rectangle((int)(pos.X + vel.X), (int)pos.Y, spriterect.Width, spriterect.Height).Intersects(rect)))
                    {
                        // Same vertical snapping as the object overload: moving up puts the robot
                        // under the tile and sets ground[1]; otherwise it lands on top and sets
                        // ground[0].
                        if (vel.Y < 0) // if moving up
                        {
                            pos.Y = rect.Y + rect.Height;// Gets half hieght of rect
                            ground[1] = true;
                        }
                        else
                        {
                            pos.Y = rect.Y - spriterect.Height;// if bow it the object top  minus by hash
                            ground[0] = true;
                        }
                        // Type 5 tiles bounce with 80% of the speed reversed and settle once it
                        // falls below 2; other non-hazard tiles just stop vertical motion.
                        if (type == 5)
                        {
                            vel.Y *= -0.8f;
                            if (vel.Y < 2 && vel.Y > -2) vel.Y = 0;
                        }
                        else if (type == 6)
                        {
                            if (game.Diff == 0)
                                Hp -= 1;
                            else if (game.Diff == 1)
                                Hp -= 2;
                            else if (game.Diff == 2)
                                Hp -= 5;
                            else if (game.Diff == 3)
                                Hp = 0;
                        }
                        else
                            vel.Y = 0;
                    }
                    else// if the sprit do not colid on for up of down
                    {
                        // With no vertical hit, a horizontal overlap on the next step snaps the
                        // robot beside the tile and sets ground[2] or ground[3].
                        if ((new Rectangle((int)(pos.X + vel.X), (int)pos.Y, spriterect.Width, spriterect.Height).Intersects(rect)))
                        {
                            if (vel.X < 0) // if moving left
                            {
                                pos.X = rect.X + rect.Width; // left of the object
                                ground[2] = true;
                            }
                            else
                            {
                                pos.X = rect.X - spriterect.Width;
                                ground[3] = true;
                            }
                            // Hazard tiles damage the robot on side contact but leave vel.X
                            // unchanged, unlike other tiles, which stop it.
                            if (type == 6)
                            {
                                if (game.Diff == 0)
                                    Hp -= 1;
                                else if (game.Diff == 1)
                                    Hp -= 2;
                                else if (game.Diff == 2)
                                    Hp -= 5;
                                else if (game.Diff == 3)
                                    Hp = 0;
                            }
                            else
                                vel.X = 0;
                        }
                    }

                    if (type == 6)
                    {
                        rect.Y -= 14;
                        rect.Height += 20;
                    }
                }
            }
        }
        float smallM=0;
        float largeM=0;
        /// <summary>
        /// Digital right input: sets full speed 6. Update then applies friction before moving, so
        /// the robot advances 5 pixels (6/1.2) per update while the key is held.
        /// </summary>
        public void MoveRight(ref TileClass[,] tiles)
        {
            // Recorded before the drilling check, so the attempt is visible even when movement is
            // refused.
            AttempMoveAmount = 6;

            if (!isdrilling)
            {
                if (ground[0])
                {
                    // When the robot stands on its own egg (its bottom at or above the egg's top,
                    // within 2 pixels), the egg is nudged one unit the opposite way.
                    if (pos.Y+spriterect.Height <= Egg.pos.Y)
                    {
                        if (new Rectangle((int)pos.X, (int)pos.Y, spriterect.Width, spriterect.Height+2).Intersects(
                               new Rectangle((int)Egg.pos.X, (int)Egg.pos.Y, Egg.spriterect.Width, Egg.spriterect.Height)))
                        {
                            Egg.vel.X-=1;
                        }
                    }
                }
                // Speed is set outright rather than accelerated, so it does not build up across
                // repeated calls.
                vel.X = 6;
                ismoveingright = true;
                dir = true;
                sprite.animate = true;
            }
        }
        /// <summary>
        /// Accelerating variant with no drilling or ground checks: each call changes speed by 0.5
        /// up to a limit of 6, so from rest twelve calls reach full speed. It does not start the
        /// animation.
        /// </summary>
        public void AMoveLeft()
        {
            vel.X -= 0.5f;
            if (vel.X < -6) vel.X = -6;
            ismoveingleft = true;
            dir = false;
        }
        /// <summary>
        /// Mirror of AMoveLeft: +0.5 per call, capped at 6, facing right.
        /// </summary>
        public void AMoveRight()
        {
            vel.X += 0.5f;
            if (vel.X > 6) vel.X = 6;
            ismoveingright = true;
            dir = true;
        }
        /// <summary>
        /// Mirror of MoveRight: speed -6, and an egg under the robot is nudged one unit to the
        /// right.
        /// </summary>
        public void MoveLeft(ref TileClass[,] tiles)
        {
            AttempMoveAmount = -6;

            if (!isdrilling)
            {
                if (ground[0])
                {
                    if (pos.Y + spriterect.Height <= Egg.pos.Y)
                    {
                        if (new Rectangle((int)pos.X, (int)pos.Y, spriterect.Width, spriterect.Height + 2).Intersects(
                               new Rectangle((int)Egg.pos.X, (int)Egg.pos.Y, Egg.spriterect.Width, Egg.spriterect.Height)))
                        {
                            Egg.vel.X+=1;
                        }
                    }
                }
                vel.X = -6;
                ismoveingleft = true;
                dir = false;
                sprite.animate = true;
            }
        }
        /// <summary>
        /// Analog horizontal input. The value is filtered through a dead zone and a short ramp,
        /// then scaled into vel.X. The same value also drives egg push, facing and light rumble.
        /// Nothing happens while drilling.
        /// </summary>
        public void Move(ref TileClass[,] tiles,float amount)
        {
            if (!isdrilling)
            {
                // Input below 0.5 in size counts as none, which also resets the ramp counter.
                if (Math.Abs(amount) < 0.5f) amount = 0;
                if (amount != 0)
                {
                    // The first six updates of continuous input are halved, giving a brief soft
                    // start; movedelay returns to 0 as soon as the input drops to zero.
                    if (movedelay < 6)
                    {
                        amount /= 2;
                        movedelay++;
                    }
                    // Below 4.8 the speed is half the input, from 4.8 up the full input. On the
                    // first frames an input of 6 is halved to 3 and gives vel.X 1.5; after six
                    // frames 6 gives 6, and 4 gives 2.
                    if (Math.Abs(amount) < 4.8f)
                        vel.X = amount / 2;
                    else
                        if (Math.Abs(amount) < 3)
                            vel.X = amount / 4;
                        else
                        vel.X = amount;
                }
                else
                    movedelay = 0;

                // Stores the input after dead zone and ramp, so it can differ from the raw amount.
                AttempMoveAmount = amount;

               {
                    // Unlike MoveLeft and MoveRight there is no ground check here; an egg under
                    // the robot takes a fifth of its speed the opposite way, so vel.X 5 changes
                    // Egg.vel.X by -1.
                    if (pos.Y + spriterect.Height <= Egg.pos.Y)
                    {
                        if (new Rectangle((int)pos.X, (int)pos.Y, spriterect.Width, spriterect.Height + 2).Intersects(
                               new Rectangle((int)Egg.pos.X, (int)Egg.pos.Y, Egg.spriterect.Width, Egg.spriterect.Height)))
                        {
                            Egg.vel.X -= vel.X/5;
                        }
                    }
                }

                if (amount > 0)
                    ismoveingright = true;
                else if (amount < 0)
                    ismoveingleft = true;
                sprite.animate = true;


                // A light rumble grows with input: an amount of 6 gives smallM 0.12. Update clears
                // it after one vibration call unless drilling.
                rumble = true;
                if (ground[0])
                    smallM = Math.Abs(amount / 50f);
                else
                    smallM = Math.Abs(amount / 50f);

                //now set rotatoin
                if (vel.X > 0)
                    dir = true;
                else if (vel.X < 0)
                    dir = false;


            }

        }
        TimeSpan TimeSinceLastEffect = TimeSpan.Zero;
        /// <summary>
        /// Counts consecutive non-zero Move inputs up to 6 and is reset by a zero input.
        /// </summary>
        byte movedelay = 0;
        /// <summary>
        /// Called by Update while drilling without ground support. It zeroes vertical speed so the
        /// robot holds its height until the drill ends, and plays thrust effects and rumble.
        /// </summary>
        private void drillthrust()
        {
            vel.Y = 0;
            isthrusting = true;
            thrustsound.Volume = game.SoundEngin.EffectLevel / 10f * 0.2f;
            if (thrustsound.State != SoundState.Playing)
                thrustsound.Play();
            if (!game.InGameMenu && !game.LevelCompleate)
                if (id == 0)
                {
                    game.SmokeParticles1.AddParticles(pos + new Vector2(20, 80));
                    game.ThrustParticles1.AddParticles(pos + new Vector2(20, 80));
                }
                else
                {
                    game.SmokeParticles2.AddParticles(pos + new Vector2(20, 80));
                    game.ThrustParticles2.AddParticles(pos + new Vector2(20, 80));
                }

            // Energy only falls while positive, but a 2-point step from 1 still leaves it at -1.
            if (Energy > 0) Energy-=2;
            largeM = 0.3f;
            smallM = 0.3f;
            rumble = true;
        }
        /// <summary>
        /// Digital upward thrust, allowed while energy is positive and no drill is running. Each
        /// call adds 0.25 upward speed and costs 2 energy. With Update's +1 regeneration, holding
        /// it drains a net 1 per frame.
        /// </summary>
        public void Thrust(ref TileClass[,] tiles)
        {
            
            if (!isdrilling && Energy>0)
            {
                isthrusting = true;
                thrustsound.Volume = game.SoundEngin.EffectLevel / 10f * 0.2f;
                if (thrustsound.State != SoundState.Playing)
                        thrustsound.Play();
                // The check only needs energy above zero, so a call at 1 leaves -1 and blocks
                // thrust until regeneration lifts it back above zero.
                Energy-=2;
                if (!game.InGameMenu && !game.LevelCompleate)
                    if (id == 0)
                    {
                        game.SmokeParticles1.AddParticles(pos + new Vector2(20, 80));
                        game.ThrustParticles1.AddParticles(pos + new Vector2(20, 80));
                    }
                    else
                    {
                        game.SmokeParticles2.AddParticles(pos + new Vector2(20, 80));
                        game.ThrustParticles2.AddParticles(pos + new Vector2(20, 80));
                    }
                // Negative Y is up, so this adds 0.25 upward speed per call; Update does not apply
                // gravity, while AUpdate adds 0.2 per call.
                vel.Y -= 0.25f;
            }
        }
        /// <summary>
        /// Unconditional thrust: no energy, drilling or menu checks and no energy cost, always
        /// emitting particles and adding 0.25 upward speed.
        /// </summary>
        public void AThrust()
        {
            isthrusting = true;
            thrustsound.Volume = game.SoundEngin.EffectLevel / 10f * 0.2f;
            if (thrustsound.State != SoundState.Playing)
                thrustsound.Play();
            if (id == 0)
            {
                game.SmokeParticles1.AddParticles(pos + new Vector2(20, 80));
                game.ThrustParticles1.AddParticles(pos + new Vector2(20, 80));
            }
            else
            {
                game.SmokeParticles2.AddParticles(pos + new Vector2(20, 80));
                game.ThrustParticles2.AddParticles(pos + new Vector2(20, 80));
            }
            vel.Y -= 0.25f;
        }
        /// <summary>
        /// Analog thrust scaled by amount. Upward speed grows linearly with amount and energy cost
        /// with its square.
        /// </summary>
        public void Thrust(ref TileClass[,] tiles,float amount)
        {
            if (!isdrilling && Energy > 0)
            {
                isthrusting = true;
                // Pitch follows the trigger: 1 gives 0.5. The sound only starts when effects are
                // not muted.
                thrustsound.Pitch = amount/2f;
                thrustsound.Volume = game.SoundEngin.EffectLevel / 10f * 0.2f;
                if(game.SoundEngin.EffectLevel>0)
                if (thrustsound.State != SoundState.Playing)
                    thrustsound.Play();
                // Cost rises with the square of the input: 0.5 costs 0.5 energy, 1 costs 2.
                Energy-=2*amount*amount;
                if (!game.InGameMenu && !game.LevelCompleate)
                        if (id == 0)
                        {
                            game.SmokeParticles1.AddParticles(pos + new Vector2(20, 80));
                            game.ThrustParticles1.AddParticles(pos + new Vector2(20, 80));
                        }
                        else
                        {
                            game.SmokeParticles2.AddParticles(pos + new Vector2(20, 80));
                            game.ThrustParticles2.AddParticles(pos + new Vector2(20, 80));
                        }
                vel.Y -=  0.25f * amount;
                // Strong input drives the large motor and weak input the small one; between 0.7
                // and 0.8 both run, so 0.75 gives largeM about 0.107 and smallM 0.25.
                if (amount > 0.7f)
                {
                    largeM = (amount)/7f;
                    rumble = true;
                }
                if (amount < 0.8f)
                {
                    smallM = (amount ) / 3f;
                    rumble = true;
                }
            }
        }

        /// <summary>
        /// Stops whichever of the three looping sounds is playing; Update resumes the movement
        /// sound later through Resume.
        /// </summary>
        public void StopSound()
        {
            if (movesound.State == SoundState.Playing)
                movesound.Stop();
            if (sidethrust.State == SoundState.Playing)
                sidethrust.Stop();
            if (thrustsound.State == SoundState.Playing)
                thrustsound.Stop();
        }  //update adn sends animaction sprit and input to arys functions **************************************************************************************************
        /// <summary>
        /// Per-frame step. It resets probes, detects ice and turns the wheels, then collides with
        /// objects, nearby tiles and the eggs. After that it finishes any drill, checks game over
        /// and clears stale contact flags. Last come friction, sounds, drill hover, the move itself
        /// and rumble. Input methods must run before it, because it clears the per-frame thrust and
        /// move state.
        /// </summary>
        public void Update(ref TileClass[,] tiles, ref ObjectClass[] gameobjects,ref int numberofobjects,ref GameTime time, ref PlayerIndex pi)
        {
            
            onice = false;
            // The walk animation stops once horizontal speed is below 0.1 either way.
            if (vel.X > -0.1f && vel.X < 0.1f)//stops the animation after 1'frame
            {
                sprite.animate = false;
            }
            // Probes start false each frame; only getcol calls in this update can set them.
            groundstate[0] = false;
            groundstate[1] = false;
            groundstate[2] = false;
            groundstate[3] = false;
            // Ice counts when the tile under the robot's column is type 2 and the tile under the
            // next column is empty, or the reverse. The last check also accepts a type 2 tile
            // under the rounded column.
            if(tiles[(int)(((pos.X))/Game1.TileSize),(int)((pos.Y)/Game1.TileSize)+1].Exist)
                if (tiles[(int)(((pos.X)) / Game1.TileSize), (int)((pos.Y) / Game1.TileSize) + 1].Type == 2 &&!tiles[(int)((pos.X) / Game1.TileSize) + 1, (int)((pos.Y) / Game1.TileSize) + 1].Exist)
                {
                    onice = true;
                }
            if (tiles[(int)((pos.X) / Game1.TileSize) + 1, (int)((pos.Y) / Game1.TileSize) + 1].Exist)
                if (tiles[(int)((pos.X) / Game1.TileSize) + 1, (int)((pos.Y) / Game1.TileSize) + 1].Type == 2 &&!tiles[(int)(((pos.X)) / Game1.TileSize), (int)((pos.Y) / Game1.TileSize) + 1].Exist)
                {
                    onice = true;
                }
            if (tiles[(int)(((pos.X)) / Game1.TileSize), (int)((pos.Y) / Game1.TileSize) + 1].Exist)
                if (tiles[(int)(((pos.X)) / Game1.TileSize), (int)((pos.Y) / Game1.TileSize) + 1].Type == 2 &&!tiles[(int)((pos.X) / Game1.TileSize) + 1, (int)((pos.Y) / Game1.TileSize) + 1].Exist)
                {
                    onice = true;
                }
            if (tiles[(int)((pos.X) / Game1.TileSize) + 1, (int)((pos.Y) / Game1.TileSize) + 1].Exist)
                if (tiles[(int)((pos.X) / Game1.TileSize) + 1, (int)((pos.Y) / Game1.TileSize) + 1].Type == 2 &&!tiles[(int)(((pos.X)) / Game1.TileSize), (int)((pos.Y) / Game1.TileSize) + 1].Exist)
                {
                    onice = true;
                }
            if (tiles[Convert.ToInt32(((pos.X)) / Game1.TileSize), (int)((pos.Y) / Game1.TileSize) + 1].Exist)
                if (tiles[Convert.ToInt32(((pos.X) )/ Game1.TileSize), (int)((pos.Y) / Game1.TileSize) + 1].Type == 2)
                {
                    onice = true;
                }
            // On the ground and off ice, wheels turn by vel.X/8 radians: speed 5 gives 0.625 per
            // frame.
            if (!onice && ground[0])
            {
                wheeelrot += vel.X / 8f;
            }
            // Each non-null object is resolved as type -1, which can push it along with the robot.
            for (int i = 0; i < numberofobjects;i++ )
                if(gameobjects[i] !=null)
            getcol(new Rectangle((int)gameobjects[i].pos.X, (int)gameobjects[i].pos.Y, gameobjects[i].spriterect.Width, gameobjects[i].spriterect.Height), -1,ref gameobjects[i]);
            //coliton detection for 2d arry and everything else
            for (int i = (int)((pos.X) / Game1.TileSize)-1; i < (int)((pos.X) / Game1.TileSize) + 3; i++)
            {
                // Tiles are checked in a 4 by 4 window from one column and row before the robot's
                // tile to two after it; the check below skips indexes outside the map.
                for (int j = (int)((pos.Y) / Game1.TileSize)-1; j < (int)((pos.Y) / Game1.TileSize) + 3; j++)
                {
                    if ((i >= 0 && i < game.GameGloable.MaxHor) && (j >= 0 & j < game.GameGloable.MaxVer))
                        if (tiles[i, j].Exist)
                        {
                            
                                getcol(tiles[i, j].GetRect(), tiles[i, j].Type, ref tiles[i, j].sprite.curframe);//calls getcol to find if the char will collid with it                            
                        }
                }
            }

            // Looks below the robot's column and the next one, using a box 2 pixels taller than
            // the robot, for a tile that is not type 3, 4 or 6.
            bool onsolidtile=false;
            Point tilepnt=new Point((int)((pos.X) / Game1.TileSize),(int)((pos.Y) / Game1.TileSize)+1);
            Rectangle checkrec=new Rectangle((int)pos.X, (int)pos.Y,spriterect.Width,spriterect.Height+2);
            if (tiles[tilepnt.X, tilepnt.Y].Exist)
                if (tiles[tilepnt.X, tilepnt.Y].Type != 6 && tiles[tilepnt.X, tilepnt.Y].Type != 4 && tiles[tilepnt.X, tilepnt.Y].Type != 3)
                    if (checkrec.Intersects(tiles[tilepnt.X, tilepnt.Y].rect))
                    {
                        onsolidtile = true;
                    }
            if (tiles[tilepnt.X + 1, tilepnt.Y].Exist)
                if (tiles[tilepnt.X + 1, tilepnt.Y].Type != 6 && tiles[tilepnt.X + 1, tilepnt.Y].Type != 4 && tiles[tilepnt.X + 1, tilepnt.Y].Type != 3)
                    if (checkrec.Intersects(tiles[tilepnt.X + 1, tilepnt.Y].rect))
                    {
                        onsolidtile = true;
                    }
            // Only with no such solid tile underneath are type 3 tiles beneath the robot set
            // animating.
            if (onsolidtile==false)
            {

                if (tiles[tilepnt.X, tilepnt.Y].Exist)
                    if (tiles[tilepnt.X, tilepnt.Y].Type == 3)
                        if (checkrec.Intersects(tiles[tilepnt.X, tilepnt.Y].rect))
                        {
                            tiles[tilepnt.X, tilepnt.Y].sprite.animate = true;
                        }
                if (tiles[tilepnt.X + 1, tilepnt.Y].Exist)
                    if (tiles[tilepnt.X + 1, tilepnt.Y].Type == 3)
                        if (checkrec.Intersects(tiles[tilepnt.X + 1, tilepnt.Y].rect))
                        {
                            tiles[tilepnt.X + 1, tilepnt.Y].sprite.animate = true;
                        }
            }
                        
                    
            // In co-op, player 2 collides with player 1's egg as an egg (type -2), using a fixed
            // 36 by 40 box, and can push it at full speed.
            if(game.CoOpMode)
                if(name=="player2")
            getcol(new Rectangle((int)game.Player1.Egg.pos.X, (int)game.Player1.Egg.pos.Y, 36, 40), -2, ref game.Player1.Egg);
            // In co-op, player 1's egg also collides with player 2's body.
            if (game.CoOpMode)
                if (name != "player2")
                    Egg.getcol(new Rectangle((int)game.Player2.pos.X, (int)game.Player2.pos.Y, game.Player2.spriterect.Width, game.Player2.spriterect.Height), -1,0);
            // Player 2 skips its own egg only in co-op with more than one player. Otherwise the
            // egg is collided with this robot, updated, and then the robot is resolved against the
            // egg.
            if (!game.CoOpMode || game.NumberOfPlayers == 1 || name != "player2")
                {
                    Egg.getcol(new Rectangle((int)(pos.X), (int)(pos.Y), spriterect.Width, spriterect.Height), -1, 0);
                    Egg.Update(ref tiles, ref gameobjects, ref numberofobjects);
                    getcol(new Rectangle((int)Egg.pos.X, (int)Egg.pos.Y, Egg.spriterect.Width, Egg.spriterect.Height), -2, ref Egg);
                }
                


            if (isdrilling)//cheaks how long ant drill for
            {
                // A drill ends once more than 1000 ms of game time have passed since it started.
                if (drillingtime.TotalMilliseconds  + 1000 < time.TotalGameTime.TotalMilliseconds)
                {
                    if (dir == true)
                    {
                        // Recomputes the target column from the current position. Drilling zeroes
                        // vel.X and blocks moves, so pos.X normally still gives the same tile.
                        tiles[Convert.ToInt32((pos.X + 50) / Game1.TileSize), Convert.ToInt32((pos.Y) / Game1.TileSize) + 1].Exist = false;
                        // Type 0 tiles under the robot's column and under pos.X - 50 stop
                        // animating.
                        if(tiles[Convert.ToInt32((pos.X) / Game1.TileSize), Convert.ToInt32((pos.Y) / Game1.TileSize) + 1].Type == 0)
                            tiles[Convert.ToInt32((pos.X) / Game1.TileSize), Convert.ToInt32((pos.Y) / Game1.TileSize) + 1].sprite.animate = false;
                        if (tiles[Convert.ToInt32((pos.X - 50) / Game1.TileSize), Convert.ToInt32((pos.Y) / Game1.TileSize) + 1].Type == 0)
                            tiles[Convert.ToInt32((pos.X - 50) / Game1.TileSize), Convert.ToInt32((pos.Y) / Game1.TileSize) + 1].sprite.animate = false;
                        isdrilling = false;
                    }
                    else
                    {
                        // Facing left, only the tile at pos.X - 60 is removed; no animations are
                        // switched off.
                        tiles[Convert.ToInt32((pos.X-60) / Game1.TileSize), Convert.ToInt32((pos.Y) / Game1.TileSize) + 1].Exist = false;
                        isdrilling = false;
                        
                    }
                }
            }

            // GameOver is only ever set here, never cleared, so it stays true once the egg dies or
            // Hp reaches zero.
            if (Egg.alive == false)
                GameOver = true;
            if (Hp<= 0)
            {
                GameOver = true;
                
                   
            }

            // A flag set by getcol survives only if the matching probe touched something this
            // frame.
            if (groundstate[0]==false)
                ground[0] = groundstate[0];
            if (groundstate[1] == false)
                ground[1] = groundstate[1];
            if (groundstate[2] == false)
                ground[2] = groundstate[2];
            if (groundstate[3] == false)
                ground[3] = groundstate[3];

            // Friction divides horizontal speed by 1.2 each frame and zeroes it below 0.05; from 6
            // it takes 27 frames to stop.
            vel.X = vel.X/1.2f;
            if (vel.X > -0.05f && vel.X < 0.05f)
            {
                vel.X = 0;
            }

            // The track sound runs while the walk animation does and is paused otherwise.
            if(sprite.animate)
            {
                if (movesound.State != SoundState.Playing)
                {
                    movesound.Resume();
                }
            }
            else
            {
                if (movesound.State != SoundState.Paused)
                {
                    movesound.Pause();
                }
            }
            // Off the ground or on ice the track sound is paused even while animating.
            if(!(ground[0]&&!onice))
            {
                if (movesound.State == SoundState.Playing)
                {
                    movesound.Pause();
                }
            }

            // Pitch rises with speed: vel.X 5 gives 1.0.
            movesound.Pitch = Math.Abs(vel.X)/5;
            if (GameOver)
            {
                if (movesound.State != SoundState.Paused)
                {
                    movesound.Pause();
                }
            }

            // Regenerates 1 energy per Update while below the maximum.
            if(Energy<MaxEnergy)
            Energy+=1;

            // With the floor gone during a drill, drillthrust holds the robot in place and costs
            // energy each frame.
            if (isdrilling)
            {
                if(!ground[0])
                drillthrust();
            }

            //update pos
            pos += vel;
            // Thrust sound pauses unless some thrust method ran since the last update.
            if (!isthrusting)
            {
                if (thrustsound.State == SoundState.Playing)
                {
                    thrustsound.Pause();
                }
            }
            
            isthrusting = false;

            // Rumble strengths scale with the game's rumble level.
            if (game.RumbleLevel > 0)
                GamePad.SetVibration(pi, largeM*game.RumbleLevel,smallM*game.RumbleLevel);
            // Outside a drill, motor strengths and the rumble flag reset every frame, so move and
            // thrust rumble lasts only while input keeps setting them.
            if (isdrilling == false)
            {
                largeM = 0;
                smallM = 0;
                rumble = false;
            }
            // Menus and level completion silence the controller after the values above were sent.
            if (game.InGameMenu || game.LevelCompleate)
                GamePad.SetVibration(pi, 0, 0);

            // Cleared so the next frame's input is reported fresh.
            AttempMoveAmount = 0;
            movesound.Volume = game.SoundEngin.EffectLevel / 10f;
            // Unlimited energy overrides everything above by refilling energy after the frame's
            // spending.
            if (game.unlimitedenergy)Energy = MaxEnergy;
        }
        
        /// <summary>
        /// Jumps only from the ground and not while drilling, by setting upward speed 4.6.
        /// </summary>
        public void Jump()
        {
            if (ground[0] && !isdrilling)
            {
                    vel.Y = -4.6f;
            }
        }
        /// <summary>
        /// Simplified update with gravity 0.2 per call and no collisions, friction, sounds beyond
        /// thrust, or drilling.
        /// </summary>
        public void AUpdate(ref GameTime time)
        {
            //update vel
            vel.Y += 0.2f;

            if (!isthrusting)
            {
                if (thrustsound.State == SoundState.Playing)
                { thrustsound.Pause(); }
            }
            isthrusting = false;
            
            pos += vel;
        }
        /// <summary>
        /// Draws the robot, egg, drop marker and wheels at world position minus the camera offset.
        /// It also emits side-thruster particles and sound for the current move flags.
        /// </summary>
        public void Draw(ref SpriteBatch spriteBatch, GameTime gameTime,Vector2 player1camera)
        {
            // The texture is drawn unflipped when facing left and flipped when facing right;
            // player 2 gets a green tint.
            if (!dir)//idel animation
            {
                if (name == "player2")
                    sprite.Draw(gameTime, spriteBatch, pos - player1camera, Color.Green);
                else
                sprite.Draw(gameTime, spriteBatch, pos - player1camera);
            }
            else
            {
                if (name == "player2")
                    sprite.Draw(gameTime, spriteBatch, pos - player1camera, Color.Green,SpriteEffects.FlipHorizontally);
                else
                sprite.Draw(gameTime, spriteBatch, pos - player1camera, Color.White, SpriteEffects.FlipHorizontally);
            }

            // Moving right on the ground or ice pans the side thrust left and emits particles at
            // the robot's left edge pointing left (angle Pi).
            if (ismoveingright)//draw jet packs
            {
                if (onice || ground[0])
                {
                    sidethrust.Pan = -0.5f;
                    if (!game.InGameMenu && !game.LevelCompleate)
                    {
                        sidethrust.Volume = game.SoundEngin.EffectLevel / 10f * 0.1f;
                        if (sidethrust.State != SoundState.Playing)
                            sidethrust.Play();

                        if (id == 0)
                        {
                            game.SideThrusters1.SetAngles(MathHelper.Pi, MathHelper.Pi);
                            game.SideThrusters1.AddParticles(pos + new Vector2(0, 60));
                        }
                        else
                        {
                            game.SideThrusters2.SetAngles(MathHelper.Pi, MathHelper.Pi);
                            game.SideThrusters2.AddParticles(pos + new Vector2(0, 60));
                        }
                    }
                }
            }

            // Moving left mirrors this: pan right, particles from 40 pixels in, pointing right
            // (angle 0).
            if (ismoveingleft)
            {
                if (onice || ground[0])
                {
                    sidethrust.Pan = 0.5f;
                    if (!game.InGameMenu && !game.LevelCompleate)
                    {
                        sidethrust.Volume = game.SoundEngin.EffectLevel / 10f * 0.1f;
                        if (sidethrust.State != SoundState.Playing)
                            sidethrust.Play();
                        if (id == 0)
                        {
                            game.SideThrusters1.SetAngles(0, 0);
                            game.SideThrusters1.AddParticles(pos + new Vector2(40, 60));
                        }
                        else
                        {
                            game.SideThrusters2.SetAngles(0, 0);
                            game.SideThrusters2.AddParticles(pos + new Vector2(40, 60));
                        }
                    }
                }
            }
            // The side-thrust sound pauses when not moving or when on the ground off ice.
            if ((ismoveingleft == false && ismoveingright == false) || (ground[0] == true && onice == false))
                if (sidethrust.State == SoundState.Playing)
                    sidethrust.Pause();
            // Player 2's egg is skipped when only one player is active.
            if (!(game.NumberOfPlayers == 1 && name == "player2"))
            {
                if (name == "player2")
                    Egg.sprite.Draw(gameTime, spriteBatch, Egg.pos - player1camera, Color.Green);
                else
                    Egg.sprite.Draw(gameTime, spriteBatch, Egg.pos - player1camera);
                // Drawn 190 pixels below the egg.
                DropLevel.Draw(gameTime, spriteBatch, Egg.pos + new Vector2(0, 190) - player1camera);
            }

            // Three wheels sit 33 pixels down at 6, 20 and 34 pixels across, rotating by wheeelrot
            // about texture point 6.5, 6.5.
            spriteBatch.Draw(wheel,
                new Rectangle((int)(pos.X - player1camera.X + 6), (int)(pos.Y - player1camera.Y + 33), wheel.Width,wheel.Height),null
                ,
                Color.White,wheeelrot,new Vector2(6.5f,6.5f), SpriteEffects.None,0f
                );
          


            spriteBatch.Draw(wheel,
                new Rectangle((int)(pos.X - player1camera.X + 20), (int)(pos.Y - player1camera.Y + 33), wheel.Width, wheel.Height), null
                , 
                Color.White, wheeelrot, new Vector2(6.5f, 6.5f), SpriteEffects.None, 0f
                );

            spriteBatch.Draw(wheel,
                new Rectangle((int)(pos.X - player1camera.X + 34), (int)(pos.Y - player1camera.Y + 33), wheel.Width, wheel.Height), null
                , Color.White, wheeelrot, new Vector2(6.5f, 6.5f), SpriteEffects.None, 0f
                );
        }
    }
}
