/*
 * Runs the game's front-end menus as a state machine keyed by MenuLevel, with a buy prompt that
 * takes over both input and drawing while BuyReq is set. Update runs once per frame with the
 * current and previous keyboard and pad states. It moves CurrentSelection, switches screens, and
 * writes player slots, difficulty, audio and control settings into the parent Game1. When a level
 * is confirmed, it loads that level file and hands it to the parent. Draw then renders the screen
 * MenuLevel names inside one sprite batch, and both methods share the zoom pulse used for animated
 * highlights.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace Robot
{
    public class MenuClass
    {
        /// <summary>
        /// Vertical draw offset of the help image in pixels. UpdateHelp moves it in 5 px steps and
        /// only moves it while it is above -2000 or below 70, so it stays between those bounds.
        /// </summary>
        private int howtoplayoffset = 0;
        private float levelzoom = 0.5f;

        /// <summary>
        /// One bar segment, drawn once per volume step by DrawAudio.
        /// </summary>
        public Texture2D bartexture;
        public Texture2D savingtexture;
        public Texture2D loadingtexture;
        /// <summary>
        /// Panel background stretched behind text blocks on the main menu, the credits screen and
        /// the two-player overlay.
        /// </summary>
        public Texture2D TextBack;
        /// <summary>
        /// Full-screen image that DrawBuyReq places behind the buy prompt.
        /// </summary>
        public Texture2D splashscreen;


        /// <summary>
        /// Title art drawn full screen from the origin by DrawMainMenu and DrawCredits.
        /// </summary>
        private Texture2D arobotsconundrum;

        /// <summary>
        /// Drawn on both sides of the level number on the main menu, once unchanged and once
        /// flipped horizontally.
        /// </summary>
        private Texture2D Arrow;
        public Texture2D buttonA;
        public Texture2D buttonB;

        /// <summary>
        /// Owning game object. The settings this menu changes, the input states read by the
        /// sub-screen handlers, and the sprite batch used by most draw helpers all live on it.
        /// </summary>
        Game1 parent;

        /// <summary>
        /// While true, Update runs only UpdateBuyReq and Draw shows only the buy screen. It is set
        /// by holding Start and Back in trial mode, or by choosing Exit in trial mode, and it is
        /// cleared when the player confirms the right-hand option on the buy screen.
        /// </summary>
        public bool BuyReq = false;
        /// <summary>
        /// Set by choosing Exit on the main menu. Once BuyReq is false at the top of a later
        /// Update, ExitGame is raised. While set, it also changes the buy screen's right-hand
        /// option to the dashboard wording.
        /// </summary>
        public bool ExitReq = false;

        /// <summary>
        /// Highlighted buy-screen option: true for the buy option on the left, false for the return
        /// or exit option on the right.
        /// </summary>
        private bool Buy = true;

        /// <summary>
        /// Row marker. The list screens place it at y = 195 + CurrentSelection * 100, so row 2 sits
        /// at y 395; DrawTwoPlayerMenu stretches it into a bar instead.
        /// </summary>
        private Texture2D SelectionArrow;

        public Texture2D MenuBackDrop;

        /// <summary>
        /// Screen id: -1 press-A start screen, 0 main menu, 1 game options, 2 audio, 3 help, 4
        /// credits, 5 two-player options drawn over the main menu, 6 controls. The menu starts on
        /// -1.
        /// </summary>
        public int MenuLevel = -1;

        /// <summary>
        /// Highlighted row of the current screen. Its range depends on MenuLevel: 0-3 on the main
        /// menu, 0-4 on options, 0-2 on audio and controls, and 0-3 on the two-player overlay.
        /// Screen changes set it to the row the new screen should open on.
        /// </summary>
        public int CurrentSelection = 0;
        /// <summary>
        /// Zero-based index of the chosen level, from 0 to 29, shown to the player as index + 1. In
        /// a two-player versus game it is pulled back to 14 at most.
        /// </summary>
        public int CurrentLevelSelected = 0;

        /// <summary>
        /// Pulse scale for animated highlights. Update moves it by 0.01 per step between about 0.8
        /// and 1.2, and DrawStartToPlay and DrawBuyReq read it.
        /// </summary>
        private float zoom = 1f;
        /// <summary>
        /// True while zoom is growing; it flips when zoom passes 1.2 or drops below 0.8.
        /// </summary>
        private Boolean zoomdir=true;


        /// <summary>
        /// Tested on the start screen. Once it is true, the guide is closed and a gamer is signed
        /// in on PlayerOne's slot, the menu moves to the main menu and loads the saves; that code
        /// also clears the flag.
        /// </summary>
        public Boolean SigningIn = false;

        /// <summary>
        /// Sum of player one's best scores over all levels. It is recomputed on every main-menu
        /// Update and compared against each level's unlock cost.
        /// </summary>
        int totalpoints = 0;
        /// <summary>
        /// Raised by Update one call after Exit is chosen, once no buy prompt is pending.
        /// </summary>
        public bool ExitGame = false;

        public MenuClass(ContentManager Content, Game1 theparent)
        {
            // Each texture is loaded once through the content manager. The draw helpers use these
            // fields directly, so construction must finish before the first Draw.
            buttonA = Content.Load<Texture2D>("imgs\\buttons\\buttona");
            buttonB = Content.Load<Texture2D>("imgs\\buttons\\buttonb");
            bartexture = Content.Load<Texture2D>("imgs\\gui\\bar");

            parent = theparent;
            SelectionArrow = Content.Load<Texture2D>("imgs\\Gui\\Arrow");

            MenuBackDrop = Content.Load<Texture2D>("imgs\\gui\\menu");

            TextBack = Content.Load<Texture2D>("imgs\\gui\\textback");

            splashscreen = Content.Load<Texture2D>("imgs\\gui\\fullgamefeatchers");

            arobotsconundrum = Content.Load<Texture2D>("imgs\\gui\\arobotsconundrum");

            Arrow = Content.Load<Texture2D>("imgs\\gui\\arrowright");

            savingtexture = Content.Load<Texture2D>("imgs\\gui\\saveing");
            loadingtexture = Content.Load<Texture2D>("imgs\\gui\\loading");
        }

        /// <summary>
        /// Per-frame input handler. The states come in by ref so a screen change can overwrite the
        /// last-frame copies; this makes the press that caused the change look already held to
        /// later edge tests in the same call. The sub-screen handlers read parent.kb, parent.pad1
        /// and their last-frame twins instead of these parameters.
        /// </summary>
        public void Update(ref KeyboardState kb, ref KeyboardState lastkb, ref GamePadState pad1, ref GamePadState lastpad1, ref Boolean GameMode, ref Boolean LevelEditorMode, ref GameTime gameTime)
        {
            // In trial mode, the purchase prompt opens from any screen while Start and Back are
            // held together. This is a level test, not an edge test, so holding both keeps setting
            // BuyReq.
            if (Guide.IsTrialMode == true)
            {
                if (pad1.Buttons.Start == ButtonState.Pressed && pad1.Buttons.Back == ButtonState.Pressed)
                {
                    BuyReq = true;
                }
            }

            // Triangle-wave pulse. From 1.0 it climbs past 1.2 in about 21 steps, turns, falls
            // below 0.8 and turns again. The bounds are checked after the step, so zoom overshoots
            // each bound by up to one step.
            if (zoomdir == true)
            {
                zoom += 0.01f;
            }
            else
            {
                zoom -= 0.01f;
            }
            if (zoom > 1.2f)
            {
                zoomdir = false;
            }
            if (zoom < 0.8f)
            {
                zoomdir = true;
            }

     

            // The buy prompt is modal: none of the menu navigation below runs while it is up.
            if (BuyReq == true)
            {
                UpdateBuyReq();
            }
            else
            {
           

              

                        // With BuyReq cleared, a pending exit request completes. In trial mode
                        // Exit sets both flags, so the game leaves only after the player declines
                        // on the buy screen and UpdateBuyReq clears BuyReq.
                        if (ExitReq == true && BuyReq == false)
                        {
                            ExitGame = true;
                        }

                        

                // The number keys set the player count directly on any screen. When both keys are
                // down, 1 wins because it is tested last.
                if (kb.IsKeyDown(Keys.D2) == true )
                {
                    parent.NumberOfPlayers = 2;
                }

                
                if (kb.IsKeyDown(Keys.D1) == true )
                {
                    parent.NumberOfPlayers = 1;
                }


                if (zoomdir == true)
                {
                    zoom += 0.01f;
                }
                else
                {
                    zoom -= 0.01f;
                }

                if (zoom > 1.2f)
                {
                    zoomdir = false;
                }

                if (zoom < 0.8f)
                {
                    zoomdir = true;
                }

                // Up is shared by every screen, and the row moves only while it is above 0. The
                // trailing last-frame D-pad test covers all three inputs: the keyboard fires on
                // key release and the stick fires when it crosses 0.8, but neither fires on a
                // frame after D-pad Up was down.
                if ((kb.IsKeyUp(Keys.Up) == true && lastkb.IsKeyDown(Keys.Up) == true || pad1.ThumbSticks.Left.Y >= 0.8f && lastpad1.ThumbSticks.Left.Y < 0.8f || parent.pad1.DPad.Up == ButtonState.Pressed) && parent.lastpad1.DPad.Up == ButtonState.Released)
                {
                    if (CurrentSelection > 0)
                    {
                        CurrentSelection--;

                        // Menu clicks play only when effects are on, at EffectLevel / 10 volume,
                        // so level 7 plays at 0.7.
                        if (parent.SoundEngin.EffectLevel > 0)
                        {
                            parent.SoundEngin.MenuClickSound.Play((float)parent.SoundEngin.EffectLevel/10f);
                        }
                    }

                }
                // Down is handled per screen because each screen has its own last row. The options
                // list has five rows, 0 to 4.
                if (MenuLevel == 1)
                {
                    if ((kb.IsKeyUp(Keys.Down) == true && lastkb.IsKeyDown(Keys.Down) == true || pad1.ThumbSticks.Left.Y <= -0.8f && lastpad1.ThumbSticks.Left.Y > -0.8f || parent.pad1.DPad.Down == ButtonState.Pressed) && parent.lastpad1.DPad.Down == ButtonState.Released)
                    {
                        if (CurrentSelection < 4)
                        {
                            CurrentSelection++;

                            if (parent.SoundEngin.EffectLevel > 0)
                            {
                                parent.SoundEngin.MenuClickSound.Play((float)parent.SoundEngin.EffectLevel/10f);
                            }
                        }

                    }
                }

                // Screens 2, 5 and 6 run their own handlers, which read the parent's input states
                // rather than this method's parameters.
                if (MenuLevel == 2)
                {
                    UpdateAudio();
                }

                // The two-player overlay handler runs before the main menu block below. When it
                // sets MenuLevel back to 0, that block also runs in this same call.
                if (MenuLevel == 5)
                {
                    UpdateTwoPlayerMenu(ref gameTime);
                }


                if (MenuLevel == 6)
                {
                    UpdateControles();
                }


                // B or Backspace on the options list returns to the main menu. Copying the current
                // states into the by-ref last-frame states makes the main menu's B press-edge test
                // below fail in this call, so one press does not also drop through to the start
                // screen.
                if (kb.IsKeyDown(Keys.Back) == true || pad1.Buttons.B == ButtonState.Pressed)
                {
                    if (MenuLevel == 1)
                    {
                        lastkb = kb;
                        lastpad1 = pad1;
                        MenuLevel = 0;

                        // Returns with the arrow on the Options row, which is row 2 in the main
                        // menu's 195 + row * 100 arrow layout.
                        CurrentSelection = 2;
                    }

                }


                if (MenuLevel == 3)
                {
                    UpdateHelp(ref gameTime);
                }

              


                // Main menu input. It comes after the options-list B handling above, so a menu
                // that just went from 1 to 0 still reaches this block in the same call.
                if (MenuLevel == 0)
                {
                    // B on its press edge backs out to the start screen, where a new A press picks
                    // player one's pad again.
                    if (pad1.Buttons.B == ButtonState.Pressed && lastpad1.Buttons.B == ButtonState.Released)
                    {
                        CurrentSelection = 0;
                        MenuLevel = -1;

                    }



                    // Start on pad1 selects a one-player game. GetPlayerTwo may then move
                    // PlayerTwo to another pad holding Start, and Start on parent.pad2 selects two
                    // players. When both pads hold Start, two players wins because that test comes
                    // second.
                    if (pad1.Buttons.Start == ButtonState.Pressed)
                    {
                        parent.NumberOfPlayers = 1;
                    }

                    GetPlayerTwo();

                    if (parent.pad2.Buttons.Start == ButtonState.Pressed)
                    {
                        parent.NumberOfPlayers = 2;
                    }


                    if (pad1.Buttons.LeftShoulder == ButtonState.Pressed && lastpad1.Buttons.LeftShoulder == ButtonState.Released || kb.IsKeyDown(Keys.I) == true && lastkb.IsKeyUp(Keys.I) == true)
                    {
                        if (parent.Diff > 0)
                        {

                            parent.Diff--;
                        }
                    }

                    if (pad1.Buttons.RightShoulder == ButtonState.Pressed && lastpad1.Buttons.RightShoulder == ButtonState.Released || kb.IsKeyDown(Keys.O) == true && lastkb.IsKeyUp(Keys.O) == true)
                    {
                        if (parent.Diff < 3)
                        {
                            parent.Diff++;
                        }

                    }

                    // Rebuilt from zero each frame, so the total follows any change to the stored
                    // best scores. The unlock test here and the credits shown by DrawMainMenu both
                    // use it.
                    totalpoints = 0;

                    // Every index from 0 to NumberOfLevels - 1 is added, so Pbestscore must hold
                    // at least that many entries.
                    for (int i = 0; i < Game1.NumberOfLevels; i++)
                    {
                        totalpoints += parent.Player1.Pbestscore[i];
                    }

                    // The main menu has four rows, 0 to 3: level, level editor, options and exit.
                    if ((kb.IsKeyUp(Keys.Down) == true && lastkb.IsKeyDown(Keys.Down) == true || pad1.ThumbSticks.Left.Y <= -0.8f && lastpad1.ThumbSticks.Left.Y > -0.8f || parent.pad1.DPad.Down == ButtonState.Pressed) && parent.lastpad1.DPad.Down == ButtonState.Released)
                    {
                        if (CurrentSelection < 3)
                        {
                            CurrentSelection++;

                            if (parent.SoundEngin.EffectLevel > 0)
                            {
                                parent.SoundEngin.MenuClickSound.Play((float)parent.SoundEngin.EffectLevel/10f);
                            }
                        }
                    }

                    // On row 0 (the level picker), Left and Right change the level instead of the
                    // row.
                    if (CurrentSelection == 0)
                    {


                        // Unlike Up and Down, keyboard Left and Right fire when the key goes down,
                        // not when it is released. The trailing D-pad test again covers all three
                        // inputs.
                        if ((kb.IsKeyDown(Keys.Left) == true && lastkb.IsKeyUp(Keys.Left) == true || pad1.ThumbSticks.Left.X <= -0.8 && lastpad1.ThumbSticks.Left.X > -0.8 || parent.pad1.DPad.Left == ButtonState.Pressed) && parent.lastpad1.DPad.Left == ButtonState.Released)
                        {
                            if (CurrentLevelSelected > 0)
                            {
                                CurrentLevelSelected--;

                                if (parent.SoundEngin.EffectLevel > 0)
                                {
                                    parent.SoundEngin.MenuClickSound2.Play((float)parent.SoundEngin.EffectLevel/10f);
                                }
                            }

                        }


                        if ((kb.IsKeyDown(Keys.Right) == true && lastkb.IsKeyUp(Keys.Right) == true || pad1.ThumbSticks.Left.X >= 0.8 && lastpad1.ThumbSticks.Left.X < 0.8 || parent.pad1.DPad.Right == ButtonState.Pressed) && parent.lastpad1.DPad.Right == ButtonState.Released)
                        {
                            // Level indexes stop at 29, so there are thirty levels in all.
                            if (CurrentLevelSelected < 29)
                            {
                                CurrentLevelSelected++;

                                if (parent.SoundEngin.EffectLevel > 0)
                                {
                                    parent.SoundEngin.MenuClickSound2.Play((float)parent.SoundEngin.EffectLevel/10f);
                                }
                            }
                        }

                        // Versus play only offers indexes 0 to 14. Switching to two players while
                        // a later level is chosen pulls the choice back to 14 on the next frame
                        // this row is active.
                        if (parent.NumberOfPlayers == 2 && parent.CoOpMode == false)
                        {
                            if (CurrentLevelSelected > 14)
                            {
                                CurrentLevelSelected = 14;
                            }
                        }





                        // Confirms the level row. The select sound and dumpvolume run before any
                        // checks, so both happen even when the level turns out to be locked.
                        if (kb.IsKeyDown(Keys.Enter) == true && lastkb.IsKeyUp(Keys.Enter) == true || pad1.Buttons.A == ButtonState.Pressed && lastpad1.Buttons.A == ButtonState.Released)
                        {




                            if (parent.SoundEngin.EffectLevel > 0)
                            {
                                parent.SoundEngin.MenuSelect.Play((float) parent.SoundEngin.EffectLevel / 10f);
                            }
                            parent.SoundEngin.dumpvolume();

                            parent.LevelCompleate = false;

                            if (parent.NumberOfPlayers == 1)
                            {
                                // In trial mode, a single player can start only indexes 0 to 3.
                                if (Guide.IsTrialMode == false || CurrentLevelSelected < 4)
                                {
                                    // The unlock cost per level rises in tiers by displayed level
                                    // number: 1-10 cost 3000, 11-20 cost 4000, 21-25 cost 4500 and
                                    // 26-30 cost 5000. Each later if overrides the earlier ones.
                                    int CreditsPerLevel = 3000;

                                    if (CurrentLevelSelected + 1 > 10)
                                    {
                                        CreditsPerLevel = 4000;
                                    }

                                 
                                    if (CurrentLevelSelected + 1 > 20)
                                    {
                                        CreditsPerLevel = 4500;
                                    }

                                    if (CurrentLevelSelected + 1 > 25)
                                    {
                                        CreditsPerLevel = 5000;
                                    }


                                    // A level needs index * CreditsPerLevel total credits, so
                                    // level 1 needs 0 and level 13 (index 12) needs 12 * 4000 =
                                    // 48000. DrawMainMenu and UpdateTwoPlayerMenu repeat this
                                    // rule, so change all three together.
                                    if (CurrentLevelSelected * CreditsPerLevel <= totalpoints)
                                    {
                                        // Loads Content\levels\test{index}.xml into the parent's
                                        // tile, object, turret, start and end fields, all passed
                                        // by ref.
                                        parent.SavingSystem.Load(@"Content\levels\test" + CurrentLevelSelected.ToString() + ".xml", ref parent.GameGloable, ref parent.LevelTiles , ref parent.LevelGameObjects, ref parent.NumberOfObjects, ref parent.player1startloc, false, parent.StorageDevices.MainDevice, parent.TileIcons, parent.Content, ref parent.EndLoc, ref parent.WaterTurrets, ref parent.NumberOfTurrets, ref parent.player2startloc, parent);

                                        // These checks only ever set the flags to true; they do
                                        // not reset them. Player one counts as placed when its
                                        // start has Y above 0 or is anything other than (0, 0).
                                        // Player two counts only when its Y is above 0, and an end
                                        // location counts when EndLoc is above 0.
                                        if (parent.player1startloc.Y > 0)
                                        {
                                            parent.player1hasstartloc = true;
                                        }

                                        if (parent.player2startloc.Y > 0)
                                        {
                                            parent.player2hasstartloc = true;
                                        }

                                        if (parent.player1startloc != Vector2.Zero)
                                        {
                                            parent.player1hasstartloc = true;
                                        }

                                        if (parent.EndLoc > 0)
                                        {
                                            parent.HasEndLoc = true;
                                        }

                                        // Runs only after the load and the flag updates, so it
                                        // works on the freshly loaded level.
                                        parent.CopyLevelEditorToLevel(ref gameTime);
                                    }
                                }
                            }
                            else
                            {

                                // With two players, confirming opens the two-player overlay with
                                // Play Level (row 3) highlighted instead of starting at once.
                                // Trial mode allows only index 0 in versus and indexes 0-3 in
                                // co-op; a trial choice outside those does nothing.
                                if ((Guide.IsTrialMode ==true && parent.CoOpMode ==false) && CurrentLevelSelected < 1)
                                {
                                    MenuLevel = 5;
                                    CurrentSelection = 3;

                                }
                                else if (Guide.IsTrialMode == true && parent.CoOpMode == true && CurrentLevelSelected < 4)
                                {
                                    MenuLevel = 5;
                                    CurrentSelection = 3;
                                }
                                else if ((Guide.IsTrialMode == false))
                                {
                                    MenuLevel = 5;
                                    CurrentSelection = 3;
                                }







                            }
                        }
                    }
                }

                if (MenuLevel == -1)
                {
                    // Rebinds player one to whichever pad is pressing A, then re-reads pad1 from
                    // that slot so the checks below use the newly chosen controller in this frame.
                    GetPlayerOne();
                    pad1 = GamePad.GetState(parent.PlayerOne);

                    

                    parent.Player1.StopSound();

                    // Enter counts on the frame it goes down, like A here and the press-edge
                    // test elsewhere.
                    if (kb.IsKeyDown(Keys.Enter) == true && lastkb.IsKeyUp(Keys.Enter) == true || pad1.Buttons.A == ButtonState.Pressed && lastpad1.Buttons.A == ButtonState.Released)
                    {
                        // After the sign-in call, the current states become the last-frame states,
                        // so the same press fails every later Enter/A edge test in this call.
                        parent.HandleSingIn(ref gameTime);
                        lastpad1 = pad1;
                        lastkb = kb;
                        parent.Player1.StopSound();
                    }
                    
                    // Finishes sign-in once the guide has closed and PlayerOne's slot has a
                    // signed-in gamer. The menu moves to the main menu, takes the gamertag as the
                    // player name, and then loads the main and profile saves; the name is set
                    // before either load runs.
                    if (SigningIn == true && Guide.IsVisible == false && Gamer.SignedInGamers[parent.PlayerOne] != null)
                    {
                        SigningIn = false;
                        MenuLevel = 0;

                        parent.Player1.name = Gamer.SignedInGamers[parent.PlayerOne].Gamertag;
                        parent.MainSaveData.LoadGame(parent);
                        parent.ProfileSaveData.LoadGame(parent);
                    }

                    
                }

                // Shared Enter/A confirm for screens 0, 1, 2 and 4. It runs after the per-screen
                // handlers above. Row 0 of the main menu is handled in the level-row block
                // earlier, not here.
                if (kb.IsKeyDown(Keys.Enter) == true && lastkb.IsKeyUp(Keys.Enter) == true || pad1.Buttons.A == ButtonState.Pressed && lastpad1.Buttons.A == ButtonState.Released)
                {
                   

                    if (MenuLevel == 0)
                    {
                        // The level editor row does nothing in trial mode. Otherwise it switches
                        // the game into editor mode and zeroes player one's score.
                        if (CurrentSelection == 1)
                        {
                            if (Guide.IsTrialMode == false)
                            {
                                LevelEditorMode = true;
                                parent.Player1.score = 0;
                            }
                        }

                        if (CurrentSelection == 2)
                        {
                            MenuLevel = 1;
                            CurrentSelection = 0;
                            lastkb = kb;
                            lastpad1 = pad1;
                        }

                        // Exit only raises ExitReq; the exit itself happens at the top of a later
                        // Update. In trial mode BuyReq is set too, so the buy screen appears
                        // first, with the exit offered as its right-hand option.
                        if (CurrentSelection == 3)
                        {
                            
                            ExitReq = true;

                            if (Guide.IsTrialMode == true)
                            {
                                BuyReq = true;
                            }


                            
                        }

                    }
                    else if (MenuLevel == 1)
                    {
                        // Options rows map to screens: 0 help, 1 audio, 2 credits, 3 controls, and
                        // 4 back to the main menu on its Options row. The ifs are not chained with
                        // else, but each branch sets CurrentSelection to a row that no later if
                        // tests for, so one press takes only one branch.
                        if (CurrentSelection == 0)
                        {
                            // Help opens with CurrentSelection still at 0, the same row UpdateHelp
                            // sets when it leaves.
                            MenuLevel = 3;
                            parent.lastkb = parent.kb;
                            parent.lastpad1 = parent.pad1;
                        }

                        if (CurrentSelection == 1)
                        {
                            MenuLevel = 2;
                            CurrentSelection = 0;
                        }

                        if (CurrentSelection == 2)
                        {
                            MenuLevel = 4;
                            CurrentSelection = 0;
                        }

                        if (CurrentSelection == 3)
                        {
                            MenuLevel = 6;
                            CurrentSelection = 0;
                        }

                        if (CurrentSelection == 4)
                        {
                            MenuLevel = 0;
                            CurrentSelection = 2;
                        }
                    }
                    else if (MenuLevel == 2)
                    {
                        // Only the Back row (2) acts on the audio screen. It returns to the
                        // options list on the Audio row (1).
                        if (CurrentSelection == 2)
                        {
                            MenuLevel = 1;
                            CurrentSelection = 1;
                        }
                    }
                    else if (MenuLevel == 4)
                    {
                        // Any confirm leaves the credits screen and lands on the Credits row (2).
                        MenuLevel = 1;
                        CurrentSelection = 2;
                    }





                }
            }
        }


        /// <summary>
        /// Draws the main menu: title art, the row marker, two side panels, a left block with
        /// difficulty and player count, the four rows in the centre, and a right panel for the
        /// highlighted row. It shows totalpoints as Update last computed it.
        /// </summary>
        public void DrawMainMenu(ref SpriteBatch spriteBatch, ref FontClass FontPack)
        {
            

            spriteBatch.Draw(arobotsconundrum, new Vector2(0, 0), Color.White);

            spriteBatch.Draw(SelectionArrow, new Vector2(480, 195 + CurrentSelection * 100), Color.White);

            spriteBatch.Draw(TextBack, new Rectangle(825, 150, 400, 450), Color.White);
            spriteBatch.Draw(TextBack, new Rectangle(55, 150, 400, 450), Color.White);





            // Shadowed text is drawn twice: black offset by (2, 2) first, then the coloured copy
            // on top. A Diff outside 0-3 draws no difficulty line.
            if (parent.Diff == 0)
            {
                spriteBatch.DrawString(FontPack.DebugFontLarge, "Difficulty: Easy", new Vector2(102, 202), Color.Black);
                spriteBatch.DrawString(FontPack.DebugFontLarge, "Difficulty: Easy", new Vector2(100, 200), Color.White);
            }
            else if (parent.Diff == 1)
            {
                spriteBatch.DrawString(FontPack.DebugFontLarge, "Difficulty: Moderate", new Vector2(102, 202), Color.Black);
                spriteBatch.DrawString(FontPack.DebugFontLarge, "Difficulty: Moderate", new Vector2(100, 200), Color.AntiqueWhite);
            }
            else if (parent.Diff == 2)
            {
                spriteBatch.DrawString(FontPack.DebugFontLarge, "Difficulty: Hard", new Vector2(102, 202), Color.Black);
                spriteBatch.DrawString(FontPack.DebugFontLarge, "Difficulty: Hard", new Vector2(100, 200), Color.Orange);
            }
            else if (parent.Diff == 3)
            {
                spriteBatch.DrawString(FontPack.DebugFontLarge, "Difficulty: Very Hard", new Vector2(102, 202), Color.Black);
                spriteBatch.DrawString(FontPack.DebugFontLarge, "Difficulty: Very Hard", new Vector2(100, 200), Color.LightSalmon);
            }


            // Shown only in trial mode; it points to the Start plus Back combination that Update
            // checks.
            if (Guide.IsTrialMode == true)
            {
                spriteBatch.DrawString(parent.FontPack.DebugFont, "If You would like to buy this game press both 'BACK' And 'START'", new Vector2(300, 600), Color.White);
            }


            spriteBatch.DrawString(FontPack.DebugFontLarge, "Number Of Players: " + parent.NumberOfPlayers.ToString(), new Vector2(100, 270), Color.White);
            
            // The left panel describes how to switch to the other player count.
            if (parent.NumberOfPlayers == 1)
            {
                spriteBatch.DrawString(FontPack.DebugFontLarge, "For A Two Player Game", new Vector2(100, 400), Color.White);
                spriteBatch.DrawString(FontPack.DebugFontLarge, "Player Two Press Start!", new Vector2(100, 430), Color.White);
   
            }
            else
            {
                spriteBatch.DrawString(FontPack.DebugFontLarge, "For A One Player Game", new Vector2(100, 400), Color.White);
                spriteBatch.DrawString(FontPack.DebugFontLarge, "Player One Press Start!", new Vector2(100, 430), Color.White);
 
            }
            // The right panel and the row labels appear only on the main menu itself. When
            // DrawMainMenu runs under the two-player overlay (MenuLevel 5), only the art, marker,
            // panels and left block are drawn.
            if (MenuLevel == 0)
            {

                // Unlock details appear on the level row for one-player or co-op play; versus gets
                // its own message in the else branch.
                if (CurrentSelection == 0 && parent.NumberOfPlayers == 1 || (CurrentSelection == 0 && parent.CoOpMode == true))
                {
                    // In trial mode only indexes 0-3 get details; the others show the
                    // not-available text.
                    if (Guide.IsTrialMode == false || (CurrentLevelSelected < 4))
                    {
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Total Credits: " + totalpoints.ToString(), new Vector2(850, 200), Color.White);


                        // Same tiered cost as the unlock check in Update. For example, index 22
                        // (level 23) needs 22 * 4500 = 99000 credits.
                        int CreditsPerLevel = 3000;

                        if (CurrentLevelSelected + 1 > 10)
                        {
                            CreditsPerLevel = 4000;
                        }


                        if (CurrentLevelSelected + 1 > 20)
                        {
                            CreditsPerLevel = 4500;
                        }

                        if (CurrentLevelSelected  + 1 > 25)
                        {
                            CreditsPerLevel = 5000;
                        }



                        // An unlocked level shows the personal best for this index and the stored
                        // best-run name and score from the parent's tables. A locked level shows
                        // the credits it needs.
                        if (totalpoints >= CurrentLevelSelected * CreditsPerLevel)
                        {
                            spriteBatch.DrawString(FontPack.DebugFontLarge, "Personal Best", new Vector2(850, 300), Color.White);
                            spriteBatch.DrawString(FontPack.DebugFontLarge, "Credits: " + parent.Player1.Pbestscore[CurrentLevelSelected].ToString(), new Vector2(900, 350), Color.White);
                            spriteBatch.DrawString(FontPack.DebugFontLarge, "The Best Run", new Vector2(850, 400), Color.White);
                            spriteBatch.DrawString(FontPack.DebugFontLarge, "By " + parent.LevelScoresName[CurrentLevelSelected], new Vector2(900, 450), Color.White);
                            spriteBatch.DrawString(FontPack.DebugFontLarge, "Credits: " + parent.LevelScores[CurrentLevelSelected].ToString(), new Vector2(900, 500), Color.White);
                        }
                        else
                        {
                            spriteBatch.DrawString(FontPack.DebugFontLarge, "You Require " + (CurrentLevelSelected * CreditsPerLevel).ToString(), new Vector2(850, 300), Color.White);
                            spriteBatch.DrawString(FontPack.DebugFontLarge, "Credits To Unlock", new Vector2(850, 350), Color.White);
                            spriteBatch.DrawString(FontPack.DebugFontLarge, "This Level", new Vector2(850, 400), Color.White);
                        }

                    }
                    else
                    {
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "This Level Is Not  ", new Vector2(850, 300), Color.White);
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Available In Trial Mode", new Vector2(850, 350), Color.White);
                    }
                }
                else 
                {
                    if (CurrentSelection == 0 )
                    {
                        // In versus, trial mode offers only index 0, which matches the gate in
                        // Update.
                        if (CurrentLevelSelected > 0 && Guide.IsTrialMode == true)
                        {
                            spriteBatch.DrawString(FontPack.DebugFontLarge, "This Level Is Not  ", new Vector2(850, 300), Color.White);
                            spriteBatch.DrawString(FontPack.DebugFontLarge, "Available In Trial Mode", new Vector2(850, 350), Color.White);
                        
                        }
                        else
                        {
                            spriteBatch.DrawString(FontPack.DebugFont, "Battle It Out In V's Mode", new Vector2(850, 300), Color.White);
                        }
                    }
                }

                    // The highlighted row is drawn in plain white and shifted right beside the
                    // marker; the other rows are shadowed orange at x 500. On the level row,
                    // arrows are drawn at x 730 and, flipped and scaled to 50x50, at x 500.
                    if (CurrentSelection == 0)
                    {
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Level " + (CurrentLevelSelected + 1).ToString(), new Vector2(590, 200), Color.White);

                        spriteBatch.Draw(Arrow, new Vector2(730, 196), Color.White);
                        spriteBatch.Draw(Arrow, new Rectangle(500, 196, 50, 50), null, Color.White, 0f, Vector2.Zero, SpriteEffects.FlipHorizontally, 0);
                    }
                    else
                    {
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Level " + (CurrentLevelSelected + 1).ToString(), new Vector2(502, 202), Color.Black);
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Level " + (CurrentLevelSelected + 1).ToString(), new Vector2(500, 200), Color.Orange);
                    }

                    if (CurrentSelection == 1)
                    {
                        if (Guide.IsTrialMode == false)
                        {
                            spriteBatch.DrawString(FontPack.DebugFontLarge, "Level Editor", new Vector2(550, 300), Color.White);

                            // Only GotDevice == 2 shows the editor description; any other value
                            // shows the storage-device warning.
                            if (parent.StorageDevices.GotDevice == 2)
                            {
                                spriteBatch.DrawString(FontPack.DebugFont, "Want to build your own", new Vector2(852, 202), Color.Black);
                                spriteBatch.DrawString(FontPack.DebugFont, "              levels? ", new Vector2(852, 232), Color.Black);

                                spriteBatch.DrawString(FontPack.DebugFont, "Want to build your own", new Vector2(850, 200), Color.White);
                                spriteBatch.DrawString(FontPack.DebugFont, "              levels? ", new Vector2(850, 230), Color.White);

                                spriteBatch.DrawString(FontPack.DebugFont, "Well now you can with this", new Vector2(850, 290), Color.White);
                                spriteBatch.DrawString(FontPack.DebugFont, "fully featured level editor!", new Vector2(850, 320), Color.White);

                                spriteBatch.DrawString(FontPack.DebugFont, "You can build both single", new Vector2(850, 380), Color.White);
                                spriteBatch.DrawString(FontPack.DebugFont, "player and two player levels.", new Vector2(850, 410), Color.White);

                                spriteBatch.DrawString(FontPack.DebugFont, "Making levels is easy with", new Vector2(850, 470), Color.White);
                                spriteBatch.DrawString(FontPack.DebugFont, "this straight forward", new Vector2(850, 500), Color.White);
                                spriteBatch.DrawString(FontPack.DebugFont, "and simple Level Editor!", new Vector2(850, 530), Color.White);
                            }
                            else
                            {
                                spriteBatch.DrawString(FontPack.DebugFont, "YOU NEED A STORAGE DEVICE!", new Vector2(850, 380), Color.White);
                                spriteBatch.DrawString(FontPack.DebugFont, "TO USE THE LEVEL EDITOR!", new Vector2(850, 410), Color.White);
                            }
                       }
                       else
                       {
                            spriteBatch.DrawString(FontPack.DebugFontLarge, "Level Editor", new Vector2(500, 300), Color.White);
                            spriteBatch.DrawString(FontPack.DebugFont, "Level Editor Is Not", new Vector2(850, 380), Color.White);
                            spriteBatch.DrawString(FontPack.DebugFont, "Available In Trial Mode.", new Vector2(850, 410), Color.White);

                      }
                    }
                    else
                    {
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Level Editor", new Vector2(502, 302), Color.Black);
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Level Editor", new Vector2(500, 300), Color.Orange);
                    }

                    if (CurrentSelection == 2)
                    {
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Options", new Vector2(580, 400), Color.White);

                        spriteBatch.DrawString(FontPack.DebugFont, "Options", new Vector2(850, 200), Color.White);
                        spriteBatch.DrawString(FontPack.DebugFont, "Game Manual", new Vector2(850, 290), Color.White);


                        // The options panel summarizes the current settings. Music, effects and
                        // rumble read as on when their level is above zero.
                        if (parent.SoundEngin.MusicLevel > 0)
                        {
                            spriteBatch.DrawString(FontPack.DebugFont, "Music: On", new Vector2(850, 380), Color.White);
                        }
                        else
                        {
                            spriteBatch.DrawString(FontPack.DebugFont, "Music: Off", new Vector2(850, 380), Color.White);
                        }

                        if (parent.SoundEngin.EffectLevel > 0)
                        {
                            spriteBatch.DrawString(FontPack.DebugFont, "Sound Effects: On", new Vector2(850, 410), Color.White);
                        }
                        else
                        {
                            spriteBatch.DrawString(FontPack.DebugFont, "Sound Effects: Off", new Vector2(850, 410), Color.White);
                        }


                        if (parent.RumbleLevel > 0.0f)
                        {
                            spriteBatch.DrawString(FontPack.DebugFont, "Force Feedback: On" , new Vector2(850, 440), Color.White);
                        }
                        else
                        {
                            spriteBatch.DrawString(FontPack.DebugFont, "Force Feedback: Off", new Vector2(850, 440), Color.White);
                        }

                        if (parent.AutoRun ==true)
                        {
                            spriteBatch.DrawString(FontPack.DebugFont, "Auto Run: On", new Vector2(850, 470), Color.White);
                        }
                        else
                        {
                            spriteBatch.DrawString(FontPack.DebugFont, "Auto Run: Off", new Vector2(850, 470), Color.White);
                        }
                        spriteBatch.DrawString(FontPack.DebugFont, "Credits: " , new Vector2(850, 530), Color.White);
                    }
                    else
                    {
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Options", new Vector2(502, 402), Color.Black);
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Options", new Vector2(500, 400), Color.Orange);
                    }

                    if (CurrentSelection == 3)
                    {
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Exit", new Vector2(610, 500), Color.White);

                        // The exit text depends on trial mode and on whether a gamer is signed in
                        // on PlayerOne's slot; the signed-in trial case greets them by gamertag.
                        if (Guide.IsTrialMode == false)
                        {
                            spriteBatch.DrawString(FontPack.DebugFont, "Exit To Dashboard", new Vector2(850, 340), Color.White);
                            spriteBatch.DrawString(FontPack.DebugFont, "For help and information", new Vector2(850, 370), Color.White);
                            spriteBatch.DrawString(FontPack.DebugFont, "check out www.gamestudio.example", new Vector2(850, 400), Color.White);
                        }
                        else if (Gamer.SignedInGamers[parent.PlayerOne] != null)
                        {
                            spriteBatch.DrawString(FontPack.DebugFont, "Thank you " + Gamer.SignedInGamers[parent.PlayerOne].Gamertag, new Vector2(850, 240), Color.White);
                            spriteBatch.DrawString(FontPack.DebugFont, "for downloading ", new Vector2(850, 270), Color.White);
                            spriteBatch.DrawString(FontPack.DebugFont, "and trying this game. ", new Vector2(850, 300), Color.White);
                            spriteBatch.DrawString(FontPack.DebugFont, "We hope that you enjoyed ", new Vector2(850, 340), Color.White);
                            spriteBatch.DrawString(FontPack.DebugFont, "playing!", new Vector2(850, 360), Color.White);
                        }
                        else
                        {
                            spriteBatch.DrawString(FontPack.DebugFont, "Thank you for downloading ", new Vector2(850, 240), Color.White);
                            spriteBatch.DrawString(FontPack.DebugFont, "and trying this game. ", new Vector2(850, 270), Color.White);
                            spriteBatch.DrawString(FontPack.DebugFont, "We hope that you enjoyed ", new Vector2(850, 300), Color.White);
                            spriteBatch.DrawString(FontPack.DebugFont, "playing!", new Vector2(850, 330), Color.White);

                        }
                    }
                    else
                    {
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Exit", new Vector2(502, 502), Color.Black);
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Exit", new Vector2(500, 500), Color.Orange);
                }
            }

        }

        /// <summary>
        /// Opens one sprite batch with the scaling matrix for the whole menu frame and ends it
        /// after the selected screen. Every helper except DrawMainMenu draws through
        /// parent.spriteBatch, so its output lands in this batch only when that is the batch passed
        /// in here.
        /// </summary>
        public void Draw(ref SpriteBatch spriteBatch, ref Matrix scalingmatrix, ref FontClass FontPack)
        {
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None, scalingmatrix);




            // The buy screen replaces the backdrop and every other screen, matching the modal
            // check in Update.
            if (BuyReq)
            {
                DrawBuyReq();
            }
            else
            {
                // The backdrop is drawn first so each screen paints over it.
                spriteBatch.Draw(MenuBackDrop, Vector2.Zero, Color.White);

                if (MenuLevel == -1)
                {
                    DrawStartToPlay();
                }
                else if (MenuLevel == 0)
                {
                    DrawMainMenu(ref spriteBatch, ref FontPack);
                }
                else if (MenuLevel == 1)
                {
                    // On this title the black copy is at (450, 100) and the white one at (452,
                    // 102), so the shadow falls up and to the left.
                    spriteBatch.DrawString(FontPack.DebugFontLarge, "Game Options", new Vector2(450, 100), Color.Black);
                    spriteBatch.DrawString(FontPack.DebugFontLarge, "Game Options", new Vector2(452, 102), Color.White);

                    // The options list has five rows, with the marker at y 195 to 595; row 4
                    // (Back) sits at y 600.
                    spriteBatch.Draw(SelectionArrow, new Vector2(480, 195 + CurrentSelection * 100), Color.White);

                    if (CurrentSelection == 0)
                    {
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Game Manual", new Vector2(545, 200), Color.White);
                    }
                    else
                    {
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Game Manual ", new Vector2(502, 202), Color.Black);
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Game Manual ", new Vector2(500, 200), Color.Orange);
                    }
                    if (CurrentSelection == 1)
                    {
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Audio", new Vector2(590, 300), Color.White);
                    }
                    else
                    {
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Audio", new Vector2(502, 302), Color.Black);
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Audio", new Vector2(500, 300), Color.Orange);
                    }
                    if (CurrentSelection == 2)
                    {
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Credits", new Vector2(590, 400), Color.White);
                    }
                    else
                    {
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Credits", new Vector2(502, 402), Color.Black);
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Credits", new Vector2(500, 400), Color.Orange);
                    }
                    if (CurrentSelection == 3)
                    {
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Controls", new Vector2(565, 500), Color.White);
                    }
                    else
                    {
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Controls", new Vector2(502, 502), Color.Black);
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Controls", new Vector2(500, 500), Color.Orange);
                    }
                    if (CurrentSelection == 4)
                    {
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Back", new Vector2(600, 600), Color.White);
                    }
                    else
                    {
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Back", new Vector2(502, 602), Color.Black);
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Back", new Vector2(500, 600), Color.Orange);
                    }
                }
                else if (MenuLevel == 2)
                {
                    DrawAudio();
                }
                else if (MenuLevel == 3)
                {
                    DrawHelp();
                }
                else if (MenuLevel == 4)
                {
                    DrawCredits();
                }
                else if (MenuLevel == 5)
                {
                    // The main menu's art and left block are drawn first as the backdrop for the
                    // two-player overlay.
                    DrawMainMenu(ref spriteBatch, ref FontPack);
                    DrawTwoPlayerMenu();
                }
                else if (MenuLevel == 6)
                {
                    DrawControles();
                }
            }

            spriteBatch.End();
        }


        /// <summary>
        /// Static credits screen: title art, one panel covering x 70-1210 and y 190-690, then two
        /// text columns at x 100 and x 800 with 50 px line spacing.
        /// </summary>
        public void DrawCredits()
        {
            parent.spriteBatch.Draw(arobotsconundrum, new Vector2(0, 0), Color.White);



            parent.spriteBatch.Draw(TextBack, new Rectangle(70, 190, 1140, 500), Color.White);

            parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Designer: Alex Carver", new Vector2(100, 200), Color.White);
            parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Programmer: Alex Carver", new Vector2(100, 250), Color.White);

            parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Art", new Vector2(100, 350), Color.White);
            parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Alex Carver", new Vector2(100, 400), Color.White);

            parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Level Design", new Vector2(100, 500), Color.White);
            parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Alex Carver", new Vector2(100, 550), Color.White);
            parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "http://www.gamestudio.example", new Vector2(100, 630), Color.White);




            parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Audio", new Vector2(800, 200), Color.White);
            parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Kevin MacLeod", new Vector2(800, 250), Color.White);
            parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "http://incompetech.com", new Vector2(800, 300), Color.White);


            parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Testers", new Vector2(800, 400), Color.White);
            parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Jordan Reed", new Vector2(800, 450), Color.White);
            parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Casey M Moore", new Vector2(800, 500), Color.White);
            parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "PixelFox", new Vector2(800, 550), Color.White);
            parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Robin Hale", new Vector2(800, 600), Color.White);

        }

        /// <summary>
        /// Start screen: the parent's press-start image plus the A button, pulsing with zoom.
        /// </summary>
        public void DrawStartToPlay()
        {
            parent.spriteBatch.Draw(parent.PressAToStart, new Vector2(0, 0), Color.White);
            // The scale is zoom + 0.2, about 1.0 to 1.4. The top-left moves back by 23 * scale on
            // each axis while the size grows by texture size times scale; at zoom 1.0 the scale is
            // 1.2 and the top-left is (587, 322) after truncation.
            parent.spriteBatch.Draw(buttonA, new Rectangle((int)(615 - (23 * (zoom + 0.2f))), (int)(350 - (23 * (zoom + 0.2f))) , (int)(buttonA.Width * (zoom + 0.2f)), (int)(buttonA.Height * (zoom + 0.2f))), Color.White);
        }

        /// <summary>
        /// Audio screen: row 0 Music and row 1 Sound Effects, each followed by one bar per volume
        /// step, and row 2 Back. Bars start at x 695 and step 10 px, so level 10 draws bars from x
        /// 695 to x 785.
        /// </summary>
        public void DrawAudio()
        {
            parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Audio Options", new Vector2(450, 100), Color.Black);
            parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Audio Options", new Vector2(452, 102), Color.White);
            parent.spriteBatch.Draw(SelectionArrow, new Vector2(480, 195 + CurrentSelection * 100), Color.White);




            if (CurrentSelection == 0)
            {
                parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Music", new Vector2(500, 200), Color.White);
            }
            else
            {
                parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Music", new Vector2(500, 200), Color.Orange);
            }

            for (int i = 0; i < parent.SoundEngin.MusicLevel; i++)
            {
                parent.spriteBatch.Draw(bartexture, new Vector2(695 + i * 10, 195), Color.White);
            }

            for (int i = 0; i < parent.SoundEngin.EffectLevel; i++)
            {
                parent.spriteBatch.Draw(bartexture, new Vector2(695 + i * 10, 295), Color.White);
            }

            if (CurrentSelection == 1)
            {
                parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Sound Effects", new Vector2(500, 300), Color.White);
            }
            else
            {
                parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Sound Effects", new Vector2(500, 300), Color.Orange);
            }

            if (CurrentSelection == 2)
            {
                parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Back", new Vector2(600, 400), Color.White);
            }
            else
            {
                parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Back", new Vector2(500, 400), Color.Orange);
            }
        }

        /// <summary>
        /// Audio input, read from the parent's states. Up comes from Update's shared test; this
        /// method only moves down, capped at row 2, and adjusts the two levels, each kept between 0
        /// and 10.
        /// </summary>
        public void UpdateAudio()
        {
            // Holding Y, the left shoulder and Back, with Y newly pressed, toggles the parent's
            // unlimitedenergy flag and plays CoolSound.
            if (parent.pad1.Buttons.Y == ButtonState.Pressed && parent.pad1.Buttons.LeftShoulder == ButtonState.Pressed && parent.pad1.Buttons.Back == ButtonState.Pressed && parent.lastpad1.Buttons.Y == ButtonState.Released)
            {
                parent.unlimitedenergy = !parent.unlimitedenergy;
                parent.CoolSound.Play();
            }




            // Down uses the same release-edge keyboard test and the same trailing D-pad grouping
            // as the shared Up test in Update.
            if ((parent.kb.IsKeyUp(Keys.Down) == true && parent.lastkb.IsKeyDown(Keys.Down) == true || parent.pad1.ThumbSticks.Left.Y <= -0.8f && parent.lastpad1.ThumbSticks.Left.Y > -0.8f || parent.pad1.DPad.Down == ButtonState.Pressed) && parent.lastpad1.DPad.Down == ButtonState.Released)
            {
                if (CurrentSelection < 2)
                {
                    CurrentSelection++;


                    if (parent.SoundEngin.EffectLevel > 0)
                    {
                        parent.SoundEngin.MenuClickSound.Play((float)parent.SoundEngin.EffectLevel/10f);
                    }
                }

            }

            if (CurrentSelection == 0)
            {
                // Here each input has its own edge test: the keyboard on key-down, the stick when
                // it crosses strictly past -0.8, and the D-pad on its press frame.
                if (parent.kb.IsKeyDown(Keys.Left) == true && parent.lastkb.IsKeyUp(Keys.Left) == true || parent.pad1.ThumbSticks.Left.X < -0.8 && parent.lastpad1.ThumbSticks.Left.X >= -0.8 || parent.pad1.DPad.Left == ButtonState.Pressed && parent.lastpad1.DPad.Left == ButtonState.Released)
                {
                    if (parent.SoundEngin.MusicLevel > 0)
                    {
                        parent.SoundEngin.MusicLevel--;
                        // Music clicks skip the EffectLevel > 0 check and play at EffectLevel /
                        // 10, which is volume 0 while effects are at 0.
                        parent.SoundEngin.MenuClickSound.Play((float)parent.SoundEngin.EffectLevel/10f);
                    }
                }


                if (parent.kb.IsKeyDown(Keys.Right) == true && parent.lastkb.IsKeyUp(Keys.Right) == true || parent.pad1.ThumbSticks.Left.X > 0.8 && parent.lastpad1.ThumbSticks.Left.X <= 0.8f || parent.pad1.DPad.Right == ButtonState.Pressed && parent.lastpad1.DPad.Right == ButtonState.Released)
                {
                    if (parent.SoundEngin.MusicLevel < 10)
                    {
                        parent.SoundEngin.MusicLevel++;
                        parent.SoundEngin.MenuClickSound.Play((float)parent.SoundEngin.EffectLevel/10f);
                    }
                }
            }

            if (CurrentSelection == 1)
            {
                if (parent.kb.IsKeyDown(Keys.Left) == true && parent.lastkb.IsKeyUp(Keys.Left) == true || parent.pad1.ThumbSticks.Left.X < -0.8 && parent.lastpad1.ThumbSticks.Left.X >= -0.8 || parent.pad1.DPad.Left == ButtonState.Pressed && parent.lastpad1.DPad.Left == ButtonState.Released)
                {
                    if (parent.SoundEngin.EffectLevel > 0)
                    {
                        parent.SoundEngin.EffectLevel--;
                        // The click uses the level after the change, so lowering from 5 plays at
                        // 0.4 and raising from 5 plays at 0.6.
                        parent.SoundEngin.MenuClickSound.Play((float)parent.SoundEngin.EffectLevel/10f);
                    }
                }


                if (parent.kb.IsKeyDown(Keys.Right) == true && parent.lastkb.IsKeyUp(Keys.Right) == true || parent.pad1.ThumbSticks.Left.X > 0.8 && parent.lastpad1.ThumbSticks.Left.X <= 0.8 || parent.pad1.DPad.Right == ButtonState.Pressed && parent.lastpad1.DPad.Right == ButtonState.Released)
                {
                    if (parent.SoundEngin.EffectLevel < 10)
                    {
                        parent.SoundEngin.EffectLevel++;
                        parent.SoundEngin.MenuClickSound.Play((float)parent.SoundEngin.EffectLevel/10f);
                    }
                }
            }
        }

        public void DrawHelp()
        {
            // Help is one image drawn at (0, howtoplayoffset), so scrolling moves the whole image.
            parent.spriteBatch.Draw(parent.HelpTexture, new Vector2(0, howtoplayoffset), Color.White);
  

        }

        public void UpdateHelp(ref GameTime gameTime)
        {
            // Enter or A leaves help for the options list on row 0 and copies the parent's current
            // states into its last-frame states.
            if (parent.kb.IsKeyDown(Keys.Enter) == true && parent.lastkb.IsKeyUp(Keys.Enter) == true || parent.pad1.Buttons.A == ButtonState.Pressed && parent.lastpad1.Buttons.A == ButtonState.Released)
            {
                MenuLevel = 1;
                CurrentSelection = 0;

                parent.lastpad1 = parent.pad1;
                parent.lastkb = parent.kb;
            }

            // Keys and either stick (past 0.1) scroll 5 px per call while held, down to -2000. The
            // last-frame D-pad test covers every input, so the D-pad scrolls one step per press,
            // and holding it also pauses key and stick scrolling.
            if ((parent.kb.IsKeyDown(Keys.Down) == true || parent.pad1.ThumbSticks.Left.Y < -0.1f || parent.pad1.ThumbSticks.Right.Y < -0.1f || parent.pad1.DPad.Down == ButtonState.Pressed || parent.pad1.DPad.Down == ButtonState.Pressed) && parent.lastpad1.DPad.Down == ButtonState.Released)
            {
                if (howtoplayoffset > -2000)
                {
                    howtoplayoffset -= 5;
                }
            }

            if ((parent.kb.IsKeyDown(Keys.Up) == true || parent.pad1.ThumbSticks.Left.Y > 0.1f || parent.pad1.ThumbSticks.Right.Y > 0.1f || parent.pad1.DPad.Up == ButtonState.Pressed || parent.pad1.DPad.Up == ButtonState.Pressed) && parent.lastpad1.DPad.Up == ButtonState.Released)
            {
                // Upward scrolling stops at 70, so the image can sit up to 70 px lower than its
                // origin, giving 2070 px of travel in total.
                if (howtoplayoffset < 70)
                {
                    howtoplayoffset += 5;
                }
            }

        }

      
        /// <summary>
        /// Gives player one to the first pad, in index order from One to Four, that has A down. If
        /// that pad was player two, the slots are swapped so both players never share one pad.
        /// </summary>
        public void GetPlayerOne()
        {
            // If no pad has A down, PlayerOne and PlayerTwo are left as they were.
            for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; i++)
            {
                GamePadState state = GamePad.GetState(i);

                if (state.Buttons.A == ButtonState.Pressed)
                {
                    if (i == parent.PlayerTwo)
                    {
                        parent.PlayerTwo = parent.PlayerOne;
                    }
                    
                    parent.PlayerOne = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Gives player two to the first pad with Start down that is not player one's pad. The same
        /// One-to-Four range applies.
        /// </summary>
        public void GetPlayerTwo()
        {
            // If no pad holds Start, or only player one's pad does, PlayerTwo is left as it was.
            for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; i++)
            {
                GamePadState state = GamePad.GetState(i);

                if (state.Buttons.Start == ButtonState.Pressed)
                {
                    if (i != parent.PlayerOne)
                    {
                        parent.PlayerTwo = i;
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// Two-player overlay. The level-editor menu image and a text panel share one 880x520
        /// rectangle, followed by four rows: game mode, box interaction, player interaction and
        /// Play Level. The highlighted row gets a 600x50 marker bar at y 195, 345, 395 or 495 and
        /// white text shifted right; the others are drawn at x 300.
        /// </summary>
        public void DrawTwoPlayerMenu()
        {
            parent.spriteBatch.Draw(parent.LevelEditorMenu, new Rectangle(200, 100, 880, 520), Color.White);

            parent.spriteBatch.Draw(TextBack, new Rectangle(200, 100, 880, 520), Color.White);

            parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Game Options", new Vector2(302, 152), Color.Black);
            parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Game Options", new Vector2(300, 150), Color.White);

            if (CurrentSelection == 0)
            {
                parent.spriteBatch.Draw(SelectionArrow, new Rectangle(280, 195, 600, 50), Color.White);
                if (parent.CoOpMode == true)
                {
                    parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Game Mode: Co-op", new Vector2(450, 200), Color.White);
                }
                else
                {
                    parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Game Mode: Vs", new Vector2(470, 200), Color.White);
                }
            }
            else
            {
                if (parent.CoOpMode == true)
                {
                    parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Game Mode: Co-op", new Vector2(300, 200), Color.Orange);
                }
                else
                {
                    parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Game Mode: Vs", new Vector2(300, 200), Color.Orange);
                }
            }

            // The description at the top right follows CoOpMode.
            if (parent.CoOpMode == true)
            {
                parent.spriteBatch.DrawString(parent.FontPack.DebugFont, "Combine your efforts to get the most", new Vector2(652, 152), Color.Black);
                parent.spriteBatch.DrawString(parent.FontPack.DebugFont, "Credits.", new Vector2(652, 172), Color.Black);
                parent.spriteBatch.DrawString(parent.FontPack.DebugFont, "Combine your efforts to get the most", new Vector2(650, 150), Color.White);
                parent.spriteBatch.DrawString(parent.FontPack.DebugFont, "Credits.", new Vector2(650, 170), Color.White);
            }
            else
            {
                parent.spriteBatch.DrawString(parent.FontPack.DebugFont, "Go head to head to get to the end first", new Vector2(652, 152), Color.Black);
                parent.spriteBatch.DrawString(parent.FontPack.DebugFont, "or sabotage your opponent.", new Vector2(652, 172), Color.Black);
                parent.spriteBatch.DrawString(parent.FontPack.DebugFont, "Go head to head to get to the end first", new Vector2(650, 150), Color.White);
                parent.spriteBatch.DrawString(parent.FontPack.DebugFont, "or sabotage your opponent.", new Vector2(650, 170), Color.White);
            }

            // In co-op the two interaction rows are drawn grey, because UpdateTwoPlayerMenu skips
            // them in that mode.
            Color col;

            col = Color.Orange;

            if (parent.CoOpMode == true)
            {
                col = Color.Gray;
            }

            if (CurrentSelection == 1)
            {
                parent.spriteBatch.Draw(SelectionArrow, new Rectangle(280, 345, 600, 50), Color.White);
                if (parent.CanInteractWithEggs == true)
                {
                    parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Can Move Other Players box: On", new Vector2(330, 350), Color.White);
                }
                else
                {
                    parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Can Move Other Players box: Off", new Vector2(330, 350), Color.White);
                }
            }
            else
            {
                if (parent.CanInteractWithEggs == true)
                {
                    parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Can Move Other Players box: On", new Vector2(300, 350), col);
                }
                else
                {
                    parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Can Move Other Players box: Off", new Vector2(300, 350), col);
                }
            }

            if (CurrentSelection == 2)
            {
                parent.spriteBatch.Draw(SelectionArrow, new Rectangle(280, 395, 600, 50), Color.White);
                if (parent.CanInteractWithPlayer == true)
                {
                    parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Can Interact With Other Player: On", new Vector2(320, 400), Color.White);
                }
                else
                {
                    parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Can Interact With Other Player: Off", new Vector2(320, 400), Color.White);
                }
            }
            else
            {
                if (parent.CanInteractWithPlayer == true)
                {
                    parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Can Interact With Other Player: On", new Vector2(300, 400), col);
                }
                else
                {
                    parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Can Interact With Other Player: Off", new Vector2(300, 400), col);
                }
            }


            if (CurrentSelection == 3)
            {
                parent.spriteBatch.Draw(SelectionArrow, new Rectangle(280, 495, 600, 50), Color.White);

                parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Play Level", new Vector2(500, 500), Color.White);
            }
            else
            {
                parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Play Level", new Vector2(300, 500), Color.Orange);
            }
        }

        /// <summary>
        /// Two-player overlay input, read from the parent's states. B returns to the main menu. A
        /// toggles the mode or one of the interaction flags, or on row 3 starts the level.
        /// </summary>
        public void UpdateTwoPlayerMenu(ref GameTime gameTime)
        {
            // Returns to the main menu with the level row highlighted; only parent.lastpad1 is
            // refreshed here.
            if (parent.pad1.Buttons.B == ButtonState.Pressed && parent.lastpad1.Buttons.B == ButtonState.Released || parent.kb.IsKeyDown(Keys.Back) == true)
            {
                CurrentSelection = 0;
                MenuLevel = 0;

                parent.lastpad1 = parent.pad1;
            }

            if (parent.kb.IsKeyDown(Keys.Enter) == true && parent.lastkb.IsKeyUp(Keys.Enter) == true || parent.pad1.Buttons.A == ButtonState.Pressed && parent.lastpad1.Buttons.A == ButtonState.Released)
            {
                if (CurrentSelection == 0)
                {
                    parent.CoOpMode = !parent.CoOpMode;
                }

                if (CurrentSelection == 1)
                {
                    parent.CanInteractWithEggs = !parent.CanInteractWithEggs;
                }

                if (CurrentSelection == 2)
                {
                    parent.CanInteractWithPlayer = !parent.CanInteractWithPlayer;
                }

                if (CurrentSelection == 3)
                {
                    // Co-op uses the single-player unlock rule and level files, so player one's
                    // best-score total also gates co-op levels.
                    if (parent.CoOpMode == true)
                    {
                        int CreditsPerLevel = 3000;

                        if (CurrentLevelSelected + 1 > 10)
                        {
                            CreditsPerLevel = 4000;
                        }

                        if (CurrentLevelSelected + 1 > 20)
                        {
                            CreditsPerLevel = 4500;
                        }

                        if (CurrentLevelSelected + 1 > 25)
                        {
                            CreditsPerLevel = 5000;
                        }


                        // If the level is locked, nothing loads and control drops to the reset
                        // after this branch.
                        if (CurrentLevelSelected * CreditsPerLevel <= totalpoints)
                        {
                            parent.SavingSystem.Load(@"Content\levels\test" + CurrentLevelSelected.ToString() + ".xml", ref parent.GameGloable, ref parent.LevelTiles, ref parent.LevelGameObjects, ref parent.NumberOfObjects, ref parent.player1startloc, false, parent.StorageDevices.MainDevice, parent.TileIcons, parent.Content, ref parent.EndLoc, ref parent.WaterTurrets, ref parent.NumberOfTurrets, ref parent.player2startloc, parent);

                            if (parent.player1startloc.Y > 0)
                            {
                                parent.player1hasstartloc = true;
                            }

                            if (parent.player2startloc.Y > 0)
                            {
                                parent.player2hasstartloc = true;
                            }

                            if (parent.player1startloc != Vector2.Zero)
                            {
                                parent.player1hasstartloc = true;
                            }

                            if (parent.EndLoc > 0)
                            {
                                parent.HasEndLoc = true;
                            }
                            parent.CopyLevelEditorToLevel(ref gameTime);
                        }

                     }
                     else
                     {
                         // Versus accepts any level in the full game but only index 0 in trial
                         // mode. The index is capped at 14, and the file loaded is numbered
                         // NumberOfLevels past it, so index 3 loads test(3 + NumberOfLevels).xml.
                         if (Guide.IsTrialMode == false || CurrentLevelSelected < 1)
                         {
                             if (CurrentLevelSelected > 14)
                             {
                                 CurrentLevelSelected = 14;
                             }
                             parent.SavingSystem.Load(@"Content\levels\test" + (CurrentLevelSelected + Game1.NumberOfLevels).ToString() + ".xml", ref parent.GameGloable, ref parent.LevelTiles, ref parent.LevelGameObjects, ref parent.NumberOfObjects, ref parent.player1startloc, false, parent.StorageDevices.MainDevice, parent.TileIcons, parent.Content, ref parent.EndLoc, ref parent.WaterTurrets, ref parent.NumberOfTurrets, ref parent.player2startloc, parent);
                             
                             if (parent.player1startloc.Y > 0)
                             {
                                 parent.player1hasstartloc = true;
                             }
 
                             if (parent.player2startloc.Y > 0)
                             {
                                 parent.player2hasstartloc = true;
                             }
 
                             if (parent.player1startloc != Vector2.Zero)
                             {
                                 parent.player1hasstartloc = true;
                             }
 
                             if (parent.EndLoc > 0)
                             {
                                 parent.HasEndLoc = true;
                             }
                            parent.CopyLevelEditorToLevel(ref gameTime);
                        }
                        else
                        {
                            // A trial versus choice past index 0 returns to the main menu's level
                            // row without loading.
                            MenuLevel = 0;
                            CurrentSelection = 0;
                        }
                    }

                    // Whichever branch ran, confirming Play Level ends with the main menu on its
                    // level row, including after a successful load.
                    MenuLevel = 0;
                    CurrentSelection = 0;
                }
            }

            // Down steps with no upper check here; the clamp at the end keeps the row at 3 or
            // less. The keyboard fires when Down goes down, unlike the release-based tests in
            // Update.
            if ((parent.kb.IsKeyDown(Keys.Down) == true && parent.lastkb.IsKeyUp(Keys.Down) == true || parent.pad1.ThumbSticks.Left.Y <= -0.8f && parent.lastpad1.ThumbSticks.Left.Y > -0.8f || parent.pad1.DPad.Down == ButtonState.Pressed) && parent.lastpad1.DPad.Down == ButtonState.Released)
            {
                CurrentSelection++;
            }

            // In co-op, rows 1 and 2 are skipped. Down from row 0 gives 1, which jumps to 3. Up
            // from row 3, applied by Update before this method runs, gives 2, which jumps to 0, so
            // only rows 0 and 3 are reachable.
            if (parent.CoOpMode == true)
            {
                if (CurrentSelection == 1)
                {
                    CurrentSelection = 3;
                }

                if (CurrentSelection == 2)
                {
                    CurrentSelection = 0;
                }
            }

            if (CurrentSelection > 3)
            {
                CurrentSelection = 3;
            }
        }


        /// <summary>
        /// Buy screen: the highlighted option is white and scaled by zoom so it pulses, and the
        /// other is black at normal size. The right option reads as an exit when ExitReq is set and
        /// as a return to the menu otherwise.
        /// </summary>
        public void DrawBuyReq()
        {
            parent.spriteBatch.Draw(splashscreen, new Vector2(0,0), Color.White);

            if (Buy == true)
            {
                parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Buy Game: " + 200 + " Points", new Vector2(300, 400), Color.White,0f,Vector2.Zero,zoom, SpriteEffects.None,0); 
        
            }
            else
            {
                parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Buy Game: " + 200 + " Points", new Vector2(300, 400), Color.Black);

            }

            if (ExitReq == true)
            {
                if (Buy == false)
                {
                    parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Exit To Dashbord", new Vector2(700, 400), Color.White,0f,Vector2.Zero,zoom,SpriteEffects.None,0);
            
                }
                else
                {
                    parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Exit To Dashbord", new Vector2(700, 400), Color.Black);
               
                }
            }
            else
            {
                if (Buy == false)
                {
                    parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Return To Main Menu", new Vector2(700, 400), Color.White,0f,Vector2.Zero,zoom,SpriteEffects.None,0 );
            
                }
                else
                {
                    parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Return To Main Menu", new Vector2(700, 400), Color.Black);
               
                }

            }
        }

        public void UpdateBuyReq()
        {
            // Left or Right picks an option. The keys and the stick (past 0.5) are level tests,
            // but the trailing last-frame D-pad test covers all of them.
            if ((parent.kb.IsKeyDown(Keys.Left) == true || parent.pad1.ThumbSticks.Left.X < -0.5f || parent.pad1.DPad.Left == ButtonState.Pressed) && parent.lastpad1.DPad.Left == ButtonState.Released)
            {
                Buy = true;
            }

            if ((parent.kb.IsKeyDown(Keys.Right) == true || parent.pad1.ThumbSticks.Left.X > 0.5f || parent.pad1.DPad.Right == ButtonState.Pressed) && parent.lastpad1.DPad.Right == ButtonState.Released)
            {
                Buy = false;
            }

            if (parent.kb.IsKeyDown(Keys.Enter) == true && parent.lastkb.IsKeyUp(Keys.Enter) == true || parent.pad1.Buttons.A == ButtonState.Pressed && parent.lastpad1.Buttons.A == ButtonState.Released)
            {
                // Confirming Buy passes PlayerOne by ref to HandleBuyGame and leaves BuyReq set.
                // The other option clears BuyReq, after which Update either completes a pending
                // exit or resumes the menu on the same screen.
                if (Buy == true)
                {
                    parent.HandleBuyGame(ref parent.PlayerOne);
                }
                else
                {
                    BuyReq = false;
                }
            }

        }

        /// <summary>
        /// Controls screen rows: 0 auto run, 1 rumble, 2 Back. The rumble label compares exact
        /// floats: 1.0 is High, 0.8 Medium, 0.5 Low, and any other value Off.
        /// </summary>
        public void DrawControles()
        {
            parent.spriteBatch.Draw(SelectionArrow, new Vector2(480, 195 + CurrentSelection * 100), Color.White);

            if (CurrentSelection == 0)
            {
                if (parent.AutoRun == true)
                {
                    parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Auto Run: On", new Vector2(540, 200), Color.White);
                }
                else
                {
                    parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Auto Run: Off", new Vector2(540, 200), Color.White);
                }
            }
            else
            {
                if (parent.AutoRun == true)
                {
                    parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Auto Run: On", new Vector2(500, 200), Color.Orange);
                }
                else
                {
                    parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Auto Run: Off", new Vector2(500, 200), Color.Orange);
                }
            }


 
            if (CurrentSelection == 1)
            {
                if (parent.RumbleLevel == 1.0f)
                {
                    parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Rumble: High", new Vector2(500, 300), Color.White);
                }
                else
                {
                    if (parent.RumbleLevel == 0.8f)
                    {
                        parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Rumble: Medium", new Vector2(500, 300), Color.White);
                    }
                    else
                    {
                        if (parent.RumbleLevel == 0.5f)
                        {
                            parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Rumble: Low", new Vector2(500, 300), Color.White);

                        }
                        else
                        {
                            parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Rumble: Off", new Vector2(500, 300), Color.White);
                        }
                    }
                }
            }
            else
            {
                if (parent.RumbleLevel == 1f)
                {
                    parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Rumble: High", new Vector2(500, 300), Color.Orange);
                }
                else
                {
                    if (parent.RumbleLevel == 0.8f)
                    {
                        parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Rumble: Medium", new Vector2(500, 300), Color.Orange);
                    }
                    else
                    {
                        if (parent.RumbleLevel == 0.5f)
                        {
                            parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Rumble: Low", new Vector2(500, 300), Color.Orange);

                        }
                        else
                        {
                            parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Rumble: Off", new Vector2(500, 300), Color.Orange);
                        }
                    }
                }
            }

            if (CurrentSelection == 2)
            {
                parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Back", new Vector2(600, 400), Color.White);
            }
            else
            {
                parent.spriteBatch.DrawString(parent.FontPack.DebugFontLarge, "Back", new Vector2(500, 400), Color.Orange);
            }




        }

        public void UpdateControles()
        {
            if ((parent.kb.IsKeyUp(Keys.Down) == true && parent.lastkb.IsKeyDown(Keys.Down) == true || parent.pad1.ThumbSticks.Left.Y <= -0.8f && parent.lastpad1.ThumbSticks.Left.Y > -0.8f || parent.pad1.DPad.Down == ButtonState.Pressed) && parent.lastpad1.DPad.Down == ButtonState.Released)
            {
                if (CurrentSelection < 2)
                {
                    CurrentSelection++;

                    if (parent.SoundEngin.EffectLevel > 0)
                    {
                        parent.SoundEngin.MenuClickSound.Play((float)parent.SoundEngin.EffectLevel / 10f);
                    }
                }
            }

            // Vibration on player one's pad is set to zero on every call while this screen is
            // open.
            GamePad.SetVibration(parent.PlayerOne, 0.0f, 0.0f);

            // Confirm acts on the row: row 0 toggles auto run, row 1 steps rumble, and row 2
            // returns to the options list on its Controls row (3). Row 3 matches no later test, so
            // one press does only one thing.
            if (parent.pad1.Buttons.A == ButtonState.Pressed && parent.lastpad1.Buttons.A == ButtonState.Released || parent.kb.IsKeyDown(Keys.Enter) == true && parent.lastkb.IsKeyUp(Keys.Enter) == true)
            {
               

                if (CurrentSelection == 0)
                {
                    parent.AutoRun = !parent.AutoRun;
                }

                if (CurrentSelection == 2)
                {
                    MenuLevel = 1;
                    CurrentSelection = 3;
                }

                if (CurrentSelection == 1)
                {
                    // Rumble cycles Off 0.0, Low 0.5, Medium 0.8, High 1.0, then back to Off. A
                    // RumbleLevel outside these four values is left unchanged by this press.
                    if (parent.RumbleLevel == 1.0f)
                    {
                        parent.RumbleLevel = 0.0f;
                    }
                    else if (parent.RumbleLevel == 0.0f)
                    {
                        parent.RumbleLevel = 0.5f;
                    }
                    else if (parent.RumbleLevel == 0.5f)
                    {
                        parent.RumbleLevel = 0.8f;
                    }
                    else if (parent.RumbleLevel == 0.8f)
                    {
                        parent.RumbleLevel = 1.0f;
                    }
                }

                // Copying the current states into the parent's last-frame states makes this press
                // look already held to any later edge test that reads them.
                parent.lastpad1 = parent.pad1;
                parent.lastkb = parent.kb;
            }
        }

    }
}
