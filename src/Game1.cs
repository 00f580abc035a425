/*
 * Runs the whole game: one or two players guide their Egg objects down a tile level to an exit
 * row, alongside a level editor, menus, a scripted intro and an end-game screen. Update and Draw
 * choose the active screen from the same flags, in this order: IsShowingEndGame, ShowIntro,
 * DeviceOveride, CanNotBuyOveride, then Gamemode and Leveleditormode. This pairs each mode's
 * update method with its draw method. Levels are loaded or edited in LevelTiles and
 * LevelGameObjects, and CopyLevelEditorToLevel copies them into Tiles and GameObjects for every
 * play or restart. Input is read once per frame, and the last* copies kept at the end drive press
 * detection. Saves and loads are queued through the saving and loading flags.
 */
using System;
using System.Linq;
using System.Timers;
using System.Media;
using Microsoft.Xna.Framework.GamerServices;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Robot.Particles;

namespace Robot
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        public GraphicsDeviceManager graphics;
        public SpriteBatch spriteBatch;
        /// <summary>
        /// Capacity of WaterTurrets. LoadContent fills every slot with an object. The editor
        /// refuses a new turret once NumberOfTurrets has reached this value and no earlier slot has
        /// been freed.
        /// </summary>
        public const int MaxWaterTurrets = 30;
        /// <summary>
        /// Sizes the per-level score arrays and the personal-best loops. It is also the file-number
        /// offset for two-player versus levels, so versus level index 0 loads test30.xml and index
        /// 14 loads test44.xml.
        /// </summary>
        public const int NumberOfLevels = 30;
        /// <summary>
        /// Side of one tile in world pixels. Tile (i, j) starts at x = i*50 and y = j*50. Positions
        /// snap to the grid by integer division, so a cursor at 237 snaps to 4*50 = 200.
        /// </summary>
        public const int TileSize = 50;
        /// <summary>
        /// Number of tile types, 0 to 7. TileIcons has one entry per type, and the editor's
        /// CurrentTile wraps around inside this range.
        /// </summary>
        public const int NumberOfTileIcons = 8;
        public Texture2D locarrow;
        public Boolean unlimitedenergy =false;
        public Texture2D EndGameTexture;
        /// <summary>
        /// Set once the end-game screen has been triggered by every level having a personal best,
        /// so that screen is not shown again. HandleSignOut and the K key clear it.
        /// </summary>
        public Boolean HasShowenEndGame = false;
        /// <summary>
        /// While true, Update runs only UpdateEndGame, and Draw lays the end-game picture over
        /// everything else it drew that frame.
        /// </summary>
        public Boolean IsShowingEndGame=false;
        public Texture2D tutorialgui;
        public AnimatedTexture2D EndTexture;
        public Texture2D thumbstick;
        public Texture2D GetDeviceTexture;
        public Texture2D cannotbuygame;
        public Texture2D PressAToStart;
        /// <summary>
        /// Pending-save flag. 0 means a save is queued: Update writes both save files and sets it
        /// back to 1, and Draw shows the saving picture while it stays 0. Any other value means
        /// idle.
        /// </summary>
        Int32 saving=1;
        /// <summary>
        /// Pending-load flag, using the same 0-means-queued rule. Update sets it to 0 when a device
        /// is ready, a player name is known and nothing has been loaded yet. It performs the load
        /// on the following Update, so the loading picture is drawn in between.
        /// </summary>
        Int32 loading = 1;
        public float RumbleLevel = 1f;
        /// <summary>
        /// Scales the 1280 by 720 layout used by the draw code to the back buffer. With the 1280 by
        /// 800 buffer set in the constructor, the X scale is 1 and the Y scale is 800/720, about
        /// 1.11.
        /// </summary>
        public Matrix ScalingMatrix;
        public Boolean ShowIntro = true;
        public bool tutorialmode = true;
        /// <summary>
        /// Index of the tip shown in tutorial mode. It selects a column of Tutorials and advances
        /// while a finished tip fades out.
        /// </summary>
        public byte tutorial = 0;
        public string[,] Tutorials = new string[5, 11];
        private Texture2D PerBarOutlign;
        private Texture2D PerBar;
        /// <summary>
        /// Drives the tutorial panels. Counting down from 0 to -80 slides a panel in from the top.
        /// At -81 it jumps to 255 and holds there, fully shown, until Y is pressed. It then counts
        /// down again, fading the panel, and when it passes 50 the next tip is selected.
        /// </summary>
        private Int32 tutorialfadeout = 0;
        public Boolean hasloaded = false;
        /// <summary>
        /// Chooses how the left trigger changes thumbstick speed. When true the trigger divides the
        /// speed; when false it multiplies it (worked numbers in GameUpdate). HandleSignOut turns
        /// it back on.
        /// </summary>
        public Boolean AutoRun = true;
        /// <summary>
        /// While true, Update and Draw show only the storage-device prompt, until A or B is pressed
        /// on pad one.
        /// </summary>
        public Boolean DeviceOveride = false;
        /// <summary>
        /// While true, Update and Draw show only the cannot-buy picture, until a fresh A or Enter.
        /// HandleBuyGame sets it.
        /// </summary>
        public Boolean CanNotBuyOveride = false;
        /// <summary>
        /// Versus options toggled in the editor menu. They decide whether GameUpdate runs
        /// collisions between a player and the other player's Egg, and between the two players.
        /// </summary>
        public Boolean CanInteractWithEggs=false;
        public Boolean CanInteractWithPlayer = false;
        public Boolean Player1Won;
        public Boolean Player2Won;
        /// <summary>
        /// Manual camera shift, changed 4 pixels per frame with the right stick or D-pad. It is
        /// subtracted from the camera Y, so raising it scrolls the view up. CopyLevelEditorToLevel
        /// resets it to 0.
        /// </summary>
        private Int32 viewoffset = 0;
        public Int32 CurrentTile = 0;
        public maingamesave MainSaveData = new maingamesave();
        public SaveGameData ProfileSaveData = new SaveGameData();
        /// <summary>
        /// Best score per level and the name that set it. DrawLevelCompleate raises them when a
        /// solo or co-op run beats the stored value.
        /// </summary>
        public int[] LevelScores= new int[NumberOfLevels];
        public string[] LevelScoresName = new string[NumberOfLevels];
        /// <summary>
        /// Difficulty, 0 to 3. SetScore maps it to the starting score, and each turret receives it
        /// in its Update.
        /// </summary>
        public Byte Diff = 1;
        public bool LevelCompleate = false;
        public int NumberOfPlayers = 1;
        public TurretClass[] WaterTurrets = new TurretClass[MaxWaterTurrets];
        /// <summary>
        /// High-water mark of used WaterTurrets slots. Removing a turret in the editor only nulls
        /// its slot, so every loop over the first NumberOfTurrets entries checks for null.
        /// </summary>
        public int NumberOfTurrets=0;
        /// <summary>
        /// Particle systems created in the constructor and registered as components, so the
        /// framework updates and draws them. Suffixes 1 and 2 belong to player one and player two.
        /// </summary>
        public ExplosionParticleSystem BoxParticalsExplosion;
        public ExplosionSmokeParticleSystem BoxParticalsSmoke;
        public ExplosionParticleSystem ThrustParticles1;
        public ExplosionParticleSystem ThrustParticles2;
        public ExplosionSmokeParticleSystem SmokeParticles1;
        public ExplosionSmokeParticleSystem SmokeParticles2;
        public LazerParticleSystem LazerParticles1;
        public LazerParticleSystem LazerParticles2;
        public SideThrustParticleSystem SideThrusters1;
        public SideThrustParticleSystem SideThrusters2;
        public BreakTilePsrticalEffect TileParticals1;
        public BreakTilePsrticalEffect TileParticals2;
        public bangsystem SmallSmokeParticles;
        public FrictionParticleSystem FrictionParticals;
        /// <summary>
        /// Vertical offset of the scrolling backdrop. DrawGame recomputes it from the players'
        /// heights every frame.
        /// </summary>
        public int scroingbackdroploc = 0;
        public bool CoOpMode = false;
        private Texture2D DpadIcons;
        public Texture2D HelpTexture;
        public audioengin SoundEngin;
        /// <summary>
        /// Versus tallies shown on the level-complete screen. Nothing in this class resets them, so
        /// they carry over across levels and restarts.
        /// </summary>
        public int p2wins = 0;
        public int p1wins = 0;
        public int p1dies = 0;
        public int p2dies = 0;
        /// <summary>
        /// Editor save slot. The editor menu keeps it between 0 and 156, and it forms the file name
        /// test&lt;number&gt;.xml.
        /// </summary>
        public int SaveNumber = 0;
        public Datuma Data = new Datuma();
        public LevelData SavingSystem;
        /// <summary>
        /// Game time of the last score tick. SetScore restarts it and updatescore moves it forward.
        /// </summary>
        public TimeSpan intevel;
        /// <summary>
        /// Cursor of whichever menu is open. The in-game and level-complete menus use 0 to 3; the
        /// editor menu uses -5 to 3.
        /// </summary>
        public int optselected = 0;
        public PlayerIndex PlayerOne = PlayerIndex.One;
        public PlayerIndex PlayerTwo = PlayerIndex.Two;
        public Texture2D scrolingbackdrop;
        public FontClass FontPack;
        public MenuClass Menus;
        public GetDeviceClass StorageDevices;
        /// <summary>
        /// World-to-screen offset subtracted from every world position in DrawGame, for both
        /// players. X stays at -66, which shifts the level 66 pixels right. GameUpdate sets Y each
        /// frame.
        /// </summary>
        public Vector2 player1camera = new Vector2(-66, 0);
        /// <summary>
        /// Start positions in world pixels, snapped to tiles by the editor. The has-flags record
        /// whether each marker is set. A zero start counts as unset after loads.
        /// </summary>
        public Vector2 player1startloc;
        public Vector2 player2startloc;
        public bool player1hasstartloc = false;
        public bool player2hasstartloc = false;
        /// <summary>
        /// Y of the exit row in world pixels; the editor sets it to a multiple of TileSize. An Egg
        /// resting at or below it completes the level, and HasEndLoc is cleared whenever it is 0 or
        /// less.
        /// </summary>
        public Int32 EndLoc = 0;
        public bool HasEndLoc = false;
        /// <summary>
        /// Drops by one each editor frame and is reset to 512 when the tile choice changes.
        /// DrawLevelEdotorGui clamps it to 255 for alpha, so the tile panel stays opaque for about
        /// 257 frames and then fades out.
        /// </summary>
        private Int32 leveleditorfade = 512;
        public Texture2D LevelEditorMenu;
        public Texture2D TileSafeArea;
        /// <summary>
        /// Editor camera offset, subtracted from world positions when drawing the editor. Only its
        /// Y changes, when the cursor nears the top or bottom edge.
        /// </summary>
        public Vector2 leveleditorcamera = new Vector2(-66, 0);
        public Random RandomNumber = new Random();
        /// <summary>
        /// High-water mark shared by LevelGameObjects and GameObjects. Entries below it may be
        /// null, so every loop checks.
        /// </summary>
        public Int32 NumberOfObjects = 0;
        /// <summary>
        /// LevelGameObjects holds the level as loaded or edited. GameObjects is the playable copy
        /// that CopyLevelEditorToLevel rebuilds from it, so play never changes the template.
        /// </summary>
        public ObjectClass[] LevelGameObjects = new ObjectClass[100];
        public ObjectClass[] GameObjects = new ObjectClass[100];
        public AnimatedTexture2D[] TileIcons = new AnimatedTexture2D[NumberOfTileIcons];
        public Rectangle viewport ;
        /// <summary>
        /// Cap on placed objects, equal to the length of both object arrays.
        /// </summary>
        public Int32 maxnumberobj = 100;
        /// <summary>
        /// Mode flags. Gamemode runs play. Leveleditormode with Gamemode false runs the editor.
        /// With both false, the main menus run. Testing from the editor keeps Leveleditormode set,
        /// so the editor returns when the test ends.
        /// </summary>
        public Boolean Gamemode = false;
        public Boolean Leveleditormode = false;
        public Boolean InGameMenu = false;
        /// <summary>
        /// Turns the in-game menu or the editor menu into a Proceed/Cancel dialog. It is used to
        /// forfeit a two-player restart and to clear the edited level.
        /// </summary>
        private Boolean ConfirmOveride = false;
        public Mobs Player1;
        public Mobs Player2;
        public Texture2D player1icon;
        public Texture2D player2icon;
        public Texture2D LevelEndIcon;
        /// <summary>
        /// Current and previous input states. A press counts as new when the current state is down
        /// and the last state is up; Update stores the last states after each frame.
        /// </summary>
        public KeyboardState kb;
        public KeyboardState lastkb;
        public GamePadState pad1;
        public GamePadState lastpad1;
        public GamePadState pad2;
        public GamePadState lastpad2;
        /// <summary>
        /// Pad that must answer the forfeit dialog, with its current and previous state for press
        /// detection.
        /// </summary>
        PlayerIndex forfitindex;
        GamePadState forfitpad ;
        GamePadState lastforfitpad;
        /// <summary>
        /// Tiles is the live grid changed during play; LevelTiles is the loaded or edited template.
        /// Initialize sizes both and LoadContent fills them with TileClass objects. The objects in
        /// Tiles are reused, not replaced, on every level copy.
        /// </summary>
        public TileClass[,] Tiles;
        public TileClass[,] LevelTiles;
        public Texture2D Grid;
        public XboxMouse mouse;
        public msgboxclass msg = new msgboxclass();
        int totalpoints = 0;
        public GloableClass GameGloable;
        Texture2D Zalnetologo;
        public SoundEffect CoolSound;
        /// <summary>
        /// One entry of the scripted intro: an action code, a start time and a length, both in
        /// milliseconds of total game time. The constructor also increments the counter passed by
        /// reference. Because the array index is evaluated before the constructor runs,
        /// array[counter] = new PlayerScript(..., ref counter) appends at the next free slot.
        /// </summary>
        struct PlayerScript
        {
            public Byte action;
            public double starttime;
            public float lenght;

            public PlayerScript(Byte ac, double start, float ms,ref int pointer){
                action = ac;
                starttime = start;
                lenght = ms;
                pointer++;
            }
        };
        /// <summary>
        /// Intro timelines filled by SetPlayerAnimateData. mpointer and tpointer count the used
        /// entries of Movements and thrusts.
        /// </summary>
        PlayerScript[] Movements = new PlayerScript[40];
        PlayerScript[] thrusts = new PlayerScript[40];
        int mpointer = 0;
        int tpointer = 0;
        /// <summary>
        /// Makes sure the intro sound plays only once.
        /// </summary>
        bool haveplayedcoolsound = false;

        /// <summary>
        /// Sets a 1280 by 800 back buffer and adds the gamer services component that the Gamer and
        /// Guide calls need. It then creates the particle systems and adds each one to Components.
        /// base.Update and base.Draw run those components, and Draw calls base.Draw last, so
        /// particles are drawn after this class's sprite batches.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 800;
            Components.Add(new GamerServicesComponent(this));
            // Full-screen rectangle used by Draw to stretch the device prompt and the cannot-buy
            // picture.
            viewport = new Rectangle(0, 0, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight);
            // Scales by the buffer size over 1280 by 720. With the buffer above, that is (1, 1.11,
            // 1).
            ScalingMatrix = Matrix.CreateScale(new Vector3((float)graphics.PreferredBackBufferWidth / 1280, (float)graphics.PreferredBackBufferHeight / 720, 1));
            BoxParticalsSmoke = new ExplosionSmokeParticleSystem(this, 1, "imgs\\particals\\smoke");
            BoxParticalsExplosion = new ExplosionParticleSystem(this, 1, "imgs\\particals\\explosion");
            SmokeParticles1 = new ExplosionSmokeParticleSystem(this, 1, "imgs\\particals\\smoke");
            SmokeParticles2 = new ExplosionSmokeParticleSystem(this, 1, "imgs\\particals\\smoke");
            TileParticals1 = new BreakTilePsrticalEffect(this, 1, "imgs\\particals\\smoke");
            TileParticals2 = new BreakTilePsrticalEffect(this, 1, "imgs\\particals\\smoke");
            ThrustParticles1 = new ExplosionParticleSystem(this, 2, "imgs\\particals\\explosion");
            ThrustParticles2 = new ExplosionParticleSystem(this, 2, "imgs\\particals\\explosion");
            LazerParticles1 = new LazerParticleSystem(this, 1, "imgs\\particals\\lazerpartical");
            LazerParticles2 = new LazerParticleSystem(this, 1, "imgs\\particals\\lazerpartical");
            SideThrusters1 = new SideThrustParticleSystem(this, 1, "imgs\\particals\\lazerpartical");
            SideThrusters2 = new SideThrustParticleSystem(this, 1, "imgs\\particals\\lazerpartical");
            SmallSmokeParticles = new bangsystem(this, 1, "imgs\\particals\\smoke");
            FrictionParticals = new FrictionParticleSystem(this,1,"imgs\\particals\\frictionparticals");
            Components.Add(FrictionParticals);
            Components.Add(BoxParticalsSmoke);
            Components.Add(BoxParticalsExplosion);
            Components.Add(SmokeParticles1);
            Components.Add(SmokeParticles2);
            Components.Add(ThrustParticles1);
            Components.Add(ThrustParticles2);
            Components.Add(LazerParticles1);
            Components.Add(LazerParticles2);
            Components.Add(SideThrusters1);
            Components.Add(SideThrusters2);
            Components.Add(TileParticals1);
            Components.Add(TileParticals2);
            Components.Add(SmallSmokeParticles);
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // GameGloable must exist before the grids are sized from its MaxHor and MaxVer. Both
            // grids must exist before base.Initialize, which calls LoadContent to fill them.
            SavingSystem = new LevelData(ref Data);
            GameGloable = new GloableClass();
            Tiles = new TileClass[GameGloable.MaxHor,GameGloable.MaxVer];
            LevelTiles = new TileClass[GameGloable.MaxHor, GameGloable.MaxVer];
            SetTutorials();

            

            // base.Initialize also initializes the particle components added in the constructor.
            base.Initialize();
        }
        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            locarrow = Content.Load<Texture2D>("imgs\\gui\\arrowup");
            EndGameTexture = Content.Load<Texture2D>("imgs\\gui\\endgame");
            thumbstick = Content.Load<Texture2D>("imgs\\buttons\\thumbstick");
            GetDeviceTexture = Content.Load<Texture2D>("imgs\\gui\\getdevice");
            StorageDevices = new GetDeviceClass(Content, "imgs\\gui\\nodevice",this);
            FontPack = new FontClass(Content);
            spriteBatch = new SpriteBatch(GraphicsDevice);
            HelpTexture = Content.Load<Texture2D>("imgs\\gui\\text1");
            scrolingbackdrop = Content.Load<Texture2D>("imgs\\gui\\backdrop");
            TileSafeArea = Content.Load<Texture2D>("imgs\\gui\\tilesafearea");
            Grid = Content.Load<Texture2D>("imgs\\tiles\\Grid");
            LevelEditorMenu = Content.Load<Texture2D>("imgs\\Gui\\LevelEditorMenu");
            DpadIcons = Content.Load<Texture2D>("imgs\\Buttons\\dpad");
            // Builds the editor template. Every cell starts empty with type -1, and the outer ring
            // becomes solid type 1. The editor never lets that border be erased.
            for (int i = 0; i < GameGloable.MaxHor; i++)
            {
                for (int j = 0; j < GameGloable.MaxVer; j++)
                {
                    LevelTiles[i, j] = new TileClass(false, -1,i,j);
                    if (i == 0 || i == GameGloable.MaxHor - 1 || j == 0 || j == GameGloable.MaxVer - 1)
                    {
                        LevelTiles[i, j].Type = 1;
                        LevelTiles[i, j].Exist = true;
                    }
                }
            }
            // The live grid starts fully empty. CopyLevelEditorToLevel gives it content when a
            // level starts.
            for (int i = 0; i < GameGloable.MaxHor; i++)
            {
                for (int j = 0; j < GameGloable.MaxVer; j++)
                {
                    Tiles[i, j] = new TileClass(false, -1,i,j);
                }
            }
            // Loads one icon per tile type from tile0 to tile7. Types 0, 3, 4, 6 and 7 are then
            // re-created with other frame counts and timings, and type 0 starts with animation
            // off.
            for (int i = 0; i < NumberOfTileIcons; i++)
            {
                TileIcons[i] = new AnimatedTexture2D(Content.Load<Texture2D>("imgs\\tiles\\tile" + i.ToString()), 1, 1000);
            }
            TileIcons[0] = new AnimatedTexture2D(Content.Load<Texture2D>("imgs\\tiles\\tile0"), 8, 140);
            TileIcons[0].animate = false;
            TileIcons[3] = new AnimatedTexture2D(Content.Load<Texture2D>("imgs\\tiles\\tile3"), 8, 100);
            TileIcons[4] = new AnimatedTexture2D(Content.Load<Texture2D>("imgs\\tiles\\tile4"), 4, 1000);
            TileIcons[6] = new AnimatedTexture2D(Content.Load<Texture2D>("imgs\\tiles\\tile6"), 4, 100);
            TileIcons[7] = new AnimatedTexture2D(Content.Load<Texture2D>("imgs\\tiles\\tile7"), 16, 200);
            // Both players are built from the same textures and assets. Only the final name
            // argument tells them apart.
            Player1 = new Mobs(Content.Load<Texture2D>("imgs\\mobs\\playermob"), Content.Load<Texture2D>("imgs\\objects\\obj1"), Content.Load<Texture2D>("imgs\\GUI\\DropMesure"), Content.Load<Texture2D>("imgs\\mobs\\lazer"),Content,this,"player1");
            Player2 = new Mobs(Content.Load<Texture2D>("imgs\\mobs\\playermob"), Content.Load<Texture2D>("imgs\\objects\\obj1"), Content.Load<Texture2D>("imgs\\GUI\\DropMesure"), Content.Load<Texture2D>("imgs\\mobs\\lazer"), Content, this, "player2");
            player1icon = Content.Load<Texture2D>("imgs\\gui\\player1start");
            player2icon = Content.Load<Texture2D>("imgs\\gui\\player2start");
            LevelEndIcon = Content.Load<Texture2D>("imgs\\gui\\levelend");
            mouse = new XboxMouse(Content);
            Menus = new MenuClass(Content,this);
            
            // Every turret slot gets an object up front. NumberOfTurrets is still 0, so none is
            // updated or drawn until a level load sets it.
            for (int i = 0; i < MaxWaterTurrets; i++)
            {
                WaterTurrets[i] = new TurretClass(Content, Vector2.Zero ,this);
            }
            SoundEngin = new audioengin(Content, this);
            PerBar = Content.Load<Texture2D>("imgs\\gui\\perbar");
            PerBarOutlign = Content.Load<Texture2D>("imgs\\gui\\perbaroutline");
            // Must run after Player1 exists, because it places Player1 off screen for the intro
            // and fills the intro timeline.
            SetPlayerAnimateData();
            PressAToStart = Content.Load<Texture2D>("imgs\\gui\\pressatostart");
            cannotbuygame = Content.Load<Texture2D>("imgs\\gui\\cannotbuygame");
            EndTexture = new AnimatedTexture2D(Content.Load<Texture2D>("imgs\\tiles\\endloc"), 10, 100);
            tutorialgui = Content.Load<Texture2D>("imgs\\gui\\tutorial");
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
            // Writes both save files on shutdown only when StorageDevices reports state 2. This is
            // the same device check Update makes before queuing loads and saves.
            if (StorageDevices.GotDevice == 2)
            {
                ProfileSaveData.SaveGame(this);
                MainSaveData.SaveGame(this);
            }
        }
        /// <summary>
        /// Draws the device prompt at the origin into a sprite batch the caller has already begun.
        /// </summary>
        public void DrawGetDevice()
        {
            spriteBatch.Draw(GetDeviceTexture, Vector2.Zero, Color.White);
        }
        /// <summary>
        /// Handles the storage-device prompt on pad one. A asks StorageDevices for a device and B
        /// declines; either closes the prompt. Both checks read the held button, not a new press.
        /// </summary>
        public void UpdateGetDevice(ref GameTime time)
        {
            pad1 = GamePad.GetState(PlayerOne);
            if (pad1.Buttons.A == ButtonState.Pressed)
            {
                StorageDevices.getdevice(time, PlayerOne);
                DeviceOveride = false;
            }
            if (pad1.Buttons.B == ButtonState.Pressed)
            {
                DeviceOveride = false;
            }
             lastpad1 = pad1;
        }
        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // At this point kb still holds the keyboard state read in the previous frame, because
            // fresh input is read further down. K forces the end-game screen.
            if (kb.IsKeyDown(Keys.K))
            {
                HasShowenEndGame = false;
                IsShowingEndGame = true;
            }
            // The end-game screen takes over the frame. Storage, save, menu and music handling
            // below are all skipped until UpdateEndGame clears the flag.
            if (IsShowingEndGame)
            {
                UpdateEndGame();
            }
            else
            {
                if (InGameMenu || LevelCompleate)
                {
                    // Stops rumble on both pads while the in-game menu or the level-complete
                    // screen is up.
                    GamePad.SetVibration(PlayerOne, 0, 0);
                    GamePad.SetVibration(PlayerTwo, 0, 0);
                }
                StorageDevices.Update(PlayerOne,gameTime);
                // Runs a load queued on an earlier frame, profile data first and then main data.
                // It sets hasloaded so the load is not queued again.
                if (loading == 0)
                {
                    loading = 1;
                    hasloaded = true;
                    ProfileSaveData.LoadGame(this);
                    MainSaveData.LoadGame(this);
                 }
                // A load is queued only when the device is ready, nothing has been loaded yet and
                // Player1 has a name. Losing the device clears hasloaded, so a device chosen later
                // triggers a fresh load.
                if (StorageDevices.GotDevice == 2)
                {
                    if (!(hasloaded || Player1.name == null))
                    {
                        loading = 0;
                    }
                }

                else hasloaded = false;
                // Runs a save queued by the level-complete screen, then clears the flag so each
                // request writes once.
                if (saving == 0)
                {
                    ProfileSaveData.SaveGame(this);
                    MainSaveData.SaveGame(this);
                    saving = 1;
                }
                // Screens are exclusive and checked in priority order: intro, device prompt,
                // cannot-buy notice, then normal play, editor or menus.
                if (ShowIntro)
                {
                    AnimatePlayerIntro(ref gameTime);
                }
                else if (DeviceOveride)
                {
                    UpdateGetDevice(ref gameTime);
                }
                else if (CanNotBuyOveride)
                {
                    // Input is not refreshed while the system guide is open. The stale states then
                    // equal the last ones, so no new press is detected.
                    if (!Guide.IsVisible)
                    {
                        kb = Keyboard.GetState();
                        pad1 = GamePad.GetState(PlayerOne);
                        pad2 = GamePad.GetState(PlayerTwo);
                    }
                    // A fresh A on pad one or Enter dismisses the notice and returns to the top
                    // menu level. It also clears the pending exit and buy requests.
                    if (pad1.Buttons.A == ButtonState.Pressed && lastpad1.Buttons.A == ButtonState.Released || kb.IsKeyDown(Keys.Enter) && lastkb.IsKeyUp(Keys.Enter))
                    {
                        CanNotBuyOveride = false;
                        Menus.MenuLevel = 0;
                        Menus.ExitReq = false;
                        Menus.BuyReq = false;
                        Menus.ExitGame = false;
                    }
                    lastkb = kb;
                    lastpad1 = pad1;
                    lastpad2 = pad2;

                }
                else
                {
                    // Checks for a signed-out profile start only after the first second of game
                    // time.
                    if (gameTime.TotalGameTime.TotalMilliseconds > 1000) CheckPlayerProfile();
                    if (!Guide.IsVisible)
                    {
                        kb = Keyboard.GetState();
                        pad1 = GamePad.GetState(PlayerOne);
                        pad2 = GamePad.GetState(PlayerTwo);
                    }

                    // Q quits immediately from any screen in this branch.
                    if (kb.IsKeyDown(Keys.Q)) Exit();
                    // Only one of the three updates runs per frame. Menus.Update receives the mode
                    // flags by reference and can switch into play or the editor itself.
                    if (Gamemode) GameUpdate(ref gameTime);
                    if (Leveleditormode && !Gamemode) LevelEditorUpdate(ref gameTime);
                    if (!Leveleditormode && !Gamemode) Menus.Update(ref kb, ref lastkb, ref pad1, ref lastpad1, ref Gamemode, ref Leveleditormode, ref gameTime);
                    if (Menus.ExitGame) Exit();
                    // Storing the states after all updates lets every method compare this frame
                    // with the last one to detect presses.
                    lastkb = kb;
                    lastpad1 = pad1;
                    lastpad2 = pad2;
                    if (!Guide.IsVisible)
                    {
                        // If player one is no longer signed in, everything drops to menu level -1
                        // and both play and the editor stop.
                        if (Gamer.SignedInGamers[PlayerOne] == null && Menus.MenuLevel!=-1)
                        {
                            Menus.MenuLevel = -1;
                            Gamemode = false;
                            Leveleditormode = false;
                            LevelCompleate = false;
                        }
                    }
                }
                
                // Music keeps running under every screen except the end-game screen.
                SoundEngin.Run(ref gameTime);
            }
            base.Update(gameTime);

        }
        /// <summary>
        /// Starts or restarts the current level from the template. It resets both players and their
        /// Eggs to their start locations with full health and energy, copies every tile into the
        /// live grid, rebuilds the objects and restarts the score. Used for first runs, restarts,
        /// forfeits and level changes.
        /// </summary>
        public void CopyLevelEditorToLevel(ref GameTime gameTime){
            SoundEngin.SkipTrack();
            SoundEngin.restorvolume(ref gameTime);
            // Clears any manual view shift so the camera starts on the player.
            viewoffset = 0;
            // Eggs restart on frame 0 with animation off. GameUpdate treats an animating Egg as
            // not yet at rest when checking for a finish.
            Player1.Egg.sprite.SetFrame(0);
            Player1.Egg.sprite.ChangeDelay(100);
            Player1.Egg.sprite.animate = false;
            Player2.Egg.sprite.SetFrame(0);
            Player2.Egg.sprite.ChangeDelay(100);
            Player2.Egg.sprite.animate = false;
            Player1.isdrilling = false;
            Player2.isdrilling = false;
            Player1.Hp = Player1.MaxHp;
            Player1.Energy = Player1.MaxEnergy;
            Player2.Hp = Player2.MaxHp;
            Player2.Energy = Player2.MaxEnergy;
            Player1Won=false;
            Player2Won=false;
            Player1.pos = player1startloc;
            Player1.Egg.pos = player1startloc;
            Player2.pos = player2startloc;
            Player2.Egg.pos = player2startloc;
            Gamemode = true;
            Player1.Egg.alive = true;
            Player1.GameOver=false;
            Player2.Egg.alive = true;
            Player2.GameOver=false;
            LevelCompleate = false;
            Player1.Egg.vel = Vector2.Zero;
            Player1.vel = Vector2.Zero;
            Player2.vel =Vector2.Zero;
            Player2.Egg.vel = Vector2.Zero;
            // Copies fields into the existing Tiles objects rather than replacing them. Animation
            // is switched on only for types 4, 6 and 7. Every sprite restarts at frame 0, so tiles
            // that DrawGame removes on their last frame start intact.
            for (int i = 0; i < GameGloable.MaxHor; i++)
            {
                for (int j = 0; j < GameGloable.MaxVer; j++)
                {
                    Tiles[i, j].Type = LevelTiles[i, j].Type;
                    Tiles[i, j].timer = LevelTiles[i, j].timer;
                    Tiles[i, j].start = LevelTiles[i, j].start;
                    Tiles[i, j].sprite.makecopy(LevelTiles[i, j].sprite);
                    Tiles[i, j].rect = LevelTiles[i, j].rect;
                    Tiles[i, j].Exist = LevelTiles[i, j].Exist;
                    Tiles[i, j].sprite.animate = false;
                    if (LevelTiles[i, j].Type == 4) Tiles[i, j].sprite.animate = true;
                    if (LevelTiles[i, j].Type == 6) Tiles[i, j].sprite.animate = true;
                    if (LevelTiles[i, j].Type == 7) Tiles[i, j].sprite.animate = true;
                    Tiles[i, j].sprite.curframe = 0;
                }
            }
            // Builds new ObjectClass instances from each template slot's texture, position, id and
            // velocity. A slot stays null wherever the template slot is null. Objects moved or
            // removed in an earlier run therefore come back as placed.
            for (int i = 0; i < NumberOfObjects; i++)
            {
                GameObjects[i] = null;
                if (LevelGameObjects[i] != null)
                {
                    GameObjects[i] = new ObjectClass(LevelGameObjects[i].sprite.sprite,this);
                    GameObjects[i].pos = LevelGameObjects[i].pos;
                    GameObjects[i].id = LevelGameObjects[i].id;
                    GameObjects[i].vel = LevelGameObjects[i].vel;
                }
            }
            // Resets the score for the difficulty and restarts the tick timer, so the countdown
            // begins now.
            SetScore(ref gameTime);
            InGameMenu = false;
        }
        /// <summary>
        /// One frame of play. It reads controls, pauses on a disconnect or Start, moves the camera,
        /// adds gravity, applies player contact, and updates objects, turrets and players. It then
        /// ticks the score and checks for a finish. While the in-game menu or level-complete screen
        /// is open, only that screen updates.
        /// </summary>
        public void GameUpdate(ref GameTime gameTime)
        {
            if (!InGameMenu && !LevelCompleate)
            {
                // P completes the level at once.
                if (kb.IsKeyDown(Keys.P)) LevelCompleate = true;
                if (tutorialmode)
                {
                    // In tutorial mode, a fresh Y press nudges the counter off 255 so the shown
                    // tip starts fading.
                    if (pad1.Buttons.Y == ButtonState.Pressed && lastpad1.Buttons.Y == ButtonState.Released || kb.IsKeyDown(Keys.Y) && lastkb.IsKeyUp(Keys.Y)) tutorialfadeout--;
                }
                // Worked cycle: from 0 the counter drops by one per frame to -81, wraps to 255 and
                // waits there. After Y it drops again, and at 50 the next tip is chosen.
                if (tutorialfadeout < 255) tutorialfadeout--;
                if (tutorialfadeout < -80)tutorialfadeout = 255;
                if (tutorialfadeout == 50) tutorial++;
                // Losing pad two in a two-player game, or pad one at any time, pauses into the
                // in-game menu and silences both players.
                if (NumberOfPlayers == 2 && pad2.IsConnected == false)
                {
                    InGameMenu = true;
                    optselected = 0;
                    Player1.StopSound();
                    Player2.StopSound();
                }
                if (pad1.IsConnected == false)
                {
                    InGameMenu = true;
                    optselected = 0;
                    Player1.StopSound();
                    Player2.StopSound();
                }
                // Escape or Start on either pad opens the in-game menu. These checks read held
                // state, which is enough because play stops updating once the menu is open.
                if (kb.IsKeyDown(Keys.Escape) || pad1.Buttons.Start == ButtonState.Pressed || pad2.Buttons.Start == ButtonState.Pressed)
                {
                    InGameMenu = true;
                    optselected = 0;
                    Player1.StopSound();
                    Player2.StopSound();
                }
                // In solo or co-op, game over opens the in-game menu, where Resume is greyed out
                // and skipped.
                if (NumberOfPlayers == 1 || CoOpMode)
                {
                    if (Player1.GameOver)
                    {
                        InGameMenu = true;
                        optselected = 0;
                    }
                }
                // Movement flags are cleared every frame and set again by whichever move calls run
                // below.
                Player1.ismoveingleft = false;
                Player1.ismoveingright = false;
                if (kb.IsKeyDown(Keys.Right)) Player1.MoveRight(ref Tiles);
                if (kb.IsKeyDown(Keys.Left)) Player1.MoveLeft(ref Tiles);
                // The left trigger changes stick speed. With AutoRun, stick times 5.2 is divided
                // by trigger+1, so full stick with a full trigger gives 5.2/2 = 2.6. Without
                // AutoRun it is 2.6 times trigger+1, so the same input gives 5.2.
                if (AutoRun) { if (pad1.IsConnected)Player1.Move(ref Tiles, pad1.ThumbSticks.Left.X * 5.2f / (pad1.Triggers.Left + 1)); }
                else { if (pad1.IsConnected)Player1.Move(ref Tiles, pad1.ThumbSticks.Left.X * 2.6f * (pad1.Triggers.Left + 1)); }
                // Drilling repeats every frame while X or D is held. Jumping needs a fresh A
                // press, and the right trigger gives analogue thrust scaled by how far it is
                // pulled.
                if (kb.IsKeyDown(Keys.D) || pad1.Buttons.X == ButtonState.Pressed) Player1.Drill(Tiles, gameTime, ref SoundEngin.DrillSound, true, GameObjects, NumberOfObjects);
                  if (kb.IsKeyDown(Keys.Space)) Player1.Thrust(ref Tiles);
                if (kb.IsKeyDown(Keys.J) || pad1.Buttons.A == ButtonState.Pressed && lastpad1.Buttons.A == ButtonState.Released) Player1.Jump();
                if (pad1.Triggers.Right != 0) Player1.Thrust(ref Tiles, pad1.Triggers.Right);
                // Player two's controls come only from pad two.
                if (NumberOfPlayers == 2)
                {
                    if (!CoOpMode)
                    {
                        // In versus, a player's game over counts as a death for them and a win for
                        // the other player, and ends the level.
                        if (Player1.GameOver)
                        {
                            p2wins++;
                            p1dies++;
                            LevelCompleate = true;
                            optselected = 0;
                            Player2Won = true;
                        }
                        if (Player2.GameOver)
                        {

                            p2dies++;
                            p1wins++;
                            LevelCompleate = true;
                            optselected = 0;
                            Player1Won = true;
                        }
                    }
                    else
                    {
                        // In co-op, a game over for player two ends the game for both through
                        // player one's flag.
                        if (Player2.GameOver) Player1.GameOver = true;
                    }
                    Player2.ismoveingleft = false;
                    Player2.ismoveingright = false;
                    if (AutoRun) { if (pad2.IsConnected)Player2.Move(ref Tiles, pad2.ThumbSticks.Left.X * 5.2f / (pad2.Triggers.Left + 1)); }
                    else { if (pad2.IsConnected)Player2.Move(ref Tiles, pad2.ThumbSticks.Left.X * 2.6f * (pad2.Triggers.Left + 1)); }
                    if (pad2.Buttons.X == ButtonState.Pressed) Player2.Drill(Tiles, gameTime, ref SoundEngin.DrillSound, true, GameObjects, NumberOfObjects);
                    if (pad2.Buttons.A == ButtonState.Pressed && lastpad2.Buttons.A == ButtonState.Released) Player2.Jump();
                    if (pad2.Triggers.Right != 0) Player2.Thrust(ref Tiles, pad2.Triggers.Right);

                }



                // Camera Y in solo follows player one, 350 pixels down the screen. In co-op it
                // follows player one's Egg. In versus it centres on the midpoint of both Eggs:
                // Eggs at 1000 and 1400 with no offset give 1200 - 300 = 900.
                if (NumberOfPlayers == 1) player1camera.Y = Player1.pos.Y - 350 - viewoffset;
                else
                {
                    if (CoOpMode) player1camera.Y = Player1.Egg.pos.Y - 300 - viewoffset;
                    else player1camera.Y = (Player1.Egg.pos.Y + Player2.Egg.pos.Y) / 2 - 300 - viewoffset;
                }
                // Versus lead win: an Egg that is on the ground, alive and not animating, and more
                // than 450 pixels below the other Egg, wins the level.
                if (!CoOpMode)
                {
                    if (NumberOfPlayers == 2)
                    {
                        if (Player1.Egg.ground[1] && Player1.Egg.alive && !Player1.Egg.sprite.animate)
                        {
                            if (Player1.Egg.pos.Y > Player2.Egg.pos.Y + 450)
                            {
                                Player1Won = true;
                                LevelCompleate = true;
                                p1wins++;
                            }
                        }
                        if (Player2.Egg.ground[1] && Player2.Egg.alive && !Player2.Egg.sprite.animate)
                        {
                            if (Player2.Egg.pos.Y > Player1.Egg.pos.Y + 450)
                            {
                                Player2Won = true;
                                LevelCompleate = true;
                                p2wins++;
                            }
                        }
                    }
                }
                // The right stick or D-pad shifts the view 4 pixels per frame. Solo uses pad one;
                // co-op lets either pad do it; versus does not change the offset here.
                if (NumberOfPlayers == 1)
                {
                    if (kb.IsKeyDown(Keys.Down) || pad1.ThumbSticks.Right.Y < -0.5 || pad1.DPad.Down == ButtonState.Pressed) viewoffset -= 4;
                    if (kb.IsKeyDown(Keys.Up) || pad1.ThumbSticks.Right.Y > 0.5 || pad1.DPad.Up == ButtonState.Pressed) viewoffset += 4;

                }
                else
                {
                    if (CoOpMode)
                    {
                        if (kb.IsKeyDown(Keys.Down) || pad1.ThumbSticks.Right.Y < -0.5 || pad1.DPad.Down == ButtonState.Pressed) viewoffset -= 4;
                        if (kb.IsKeyDown(Keys.Up) || pad1.ThumbSticks.Right.Y > 0.5 || pad1.DPad.Up == ButtonState.Pressed) viewoffset += 4;
                        if (pad2.ThumbSticks.Right.Y < -0.5 || pad2.DPad.Down == ButtonState.Pressed) viewoffset -= 4;
                        if (pad2.ThumbSticks.Right.Y > 0.5 || pad2.DPad.Up == ButtonState.Pressed) viewoffset += 4;
                    }
                }
                // Gravity adds 0.2 to vertical speed each frame. Player two's Egg falls only in
                // versus, and player two only when there are two players.
                for (int i = 0; i < NumberOfObjects; i++)
                {
                    if (GameObjects[i] != null)
                    {
                            GameObjects[i].vel.Y += 0.2f;
                    }
                }
                Player1.Egg.vel.Y += 0.2f;
                if (NumberOfPlayers == 2)
                    if (!CoOpMode)
                        Player2.Egg.vel.Y += 0.2f;
                Player1.vel.Y += 0.2f;
                if (NumberOfPlayers == 2) Player2.vel.Y += 0.2f;
                // Versus contact follows the editor options. unusedframe only fills a by-reference
                // parameter and is not read afterwards. For the player-against-Egg checks, the
                // other player's Egg is passed in its place.
                if (!CoOpMode)
                {
                    if (NumberOfPlayers == 2)
                    {
                        Int32 unusedframe = 0;
                        if (CanInteractWithPlayer)
                        {
                            Player1.getcol(new Rectangle((Int32)Player2.pos.X, (Int32)Player2.pos.Y, 40, 40), -1, ref unusedframe);
                            Player2.getcol(new Rectangle((Int32)Player1.pos.X, (Int32)Player1.pos.Y, 40, 40), -1, ref unusedframe);
                        }
                        if (CanInteractWithEggs)
                        {
                            Player1.getcol(new Rectangle((Int32)Player2.Egg.pos.X, (Int32)Player2.Egg.pos.Y, 35, 40), -1, ref Player2.Egg);
                            Player2.getcol(new Rectangle((Int32)Player1.Egg.pos.X, (Int32)Player1.Egg.pos.Y, 35, 40), -1, ref Player1.Egg);
                            Player1.Egg.getcol(new Rectangle((Int32)Player2.pos.X, (Int32)Player2.pos.Y, 40, 40), -1, 0);
                            Player2.Egg.getcol(new Rectangle((Int32)Player1.pos.X, (Int32)Player1.pos.Y, 40, 40), -1, 0);
                            Player2.Egg.getcol(new Rectangle((Int32)Player1.Egg.pos.X, (Int32)Player1.Egg.pos.Y, 35, 35), -1, 0);
                            Player1.Egg.getcol(new Rectangle((Int32)Player2.Egg.pos.X, (Int32)Player2.Egg.pos.Y, 35, 35), -1, 0);
                            // A player whose feet are at or above the top of the other player's
                            // Egg, and whose box extended 2 pixels down overlaps it, pushes that
                            // Egg sideways. The push is one fifth of the player's attempted
                            // movement, in the opposite direction.
                            if (Player1.pos.Y + Player1.spriterect.Height <= Player2.Egg.pos.Y)
                            {
                                if (new Rectangle((Int32)Player1.pos.X, (Int32)Player1.pos.Y, Player1.spriterect.Width, Player1.spriterect.Height + 2).Intersects(new Rectangle((Int32)Player2.Egg.pos.X, (Int32)Player2.Egg.pos.Y, Player2.Egg.spriterect.Width, Player2.Egg.spriterect.Height)))
                                {
                                    Player2.Egg.vel.X -= Player1.AttempMoveAmount / 5;
                                }
                            }
                            if (Player2.pos.Y + Player2.spriterect.Height <= Player1.Egg.pos.Y)
                            {
                                if (new Rectangle((Int32)Player2.pos.X, (Int32)Player2.pos.Y, Player2.spriterect.Width, Player2.spriterect.Height + 2).Intersects(new Rectangle((Int32)Player1.Egg.pos.X, (Int32)Player1.Egg.pos.Y, Player1.Egg.spriterect.Width, Player1.Egg.spriterect.Height)))
                                {
                                    Player1.Egg.vel.X -= Player2.AttempMoveAmount / 5;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // In co-op, player two standing on player one's Egg moves it by one fifth of
                    // player two's horizontal speed, in the opposite direction.
                    if (Player2.pos.Y + Player2.spriterect.Height <= Player1.Egg.pos.Y)
                    {
                        if (new Rectangle((Int32)Player2.pos.X, (Int32)Player2.pos.Y, Player2.spriterect.Width, Player2.spriterect.Height + 2).Intersects(new Rectangle((Int32)Player1.Egg.pos.X, (Int32)Player1.Egg.pos.Y, Player1.Egg.spriterect.Width, Player1.Egg.spriterect.Height)))
                        {
                            Player1.Egg.vel.X -= Player2.vel.X / 5;
                        }
                    }
                }
                // Objects, turrets and players update after gravity has been added, so this
                // frame's motion includes it.
                for (int i = 0; i < NumberOfObjects; i++)
                {
                    if (GameObjects[i] != null)
                    {
                        GameObjects[i].Update(ref Tiles,ref GameObjects,ref NumberOfObjects,ref Player1,ref Player2, NumberOfPlayers);
                    }
                }
                for (int i = 0; i < NumberOfTurrets; i++)
                {
                    if(WaterTurrets[i]!=null)
                        WaterTurrets[i].Update(ref gameTime,ref GameGloable, ref Tiles, ref GameObjects, ref NumberOfObjects, ref Player1, ref Player2, NumberOfPlayers,Diff);
                }
                Player1.Update(ref Tiles, ref GameObjects, ref NumberOfObjects, ref gameTime,ref PlayerOne);
                if (NumberOfPlayers == 2) Player2.Update(ref Tiles, ref GameObjects, ref NumberOfObjects, ref gameTime, ref PlayerTwo);
                updatescore(ref gameTime);
                // Player one's Egg completes the level once it rests at or below the exit row, is
                // alive and has stopped animating. In versus this also counts a win.
                if((int)Player1.Egg.pos.Y >= EndLoc && Player1.Egg.ground[1] && !Player1.Egg.sprite.animate && Player1.Egg.alive)
                {
                    LevelCompleate = true;
                    Player1Won = true;
                    optselected = 0;
                    if (NumberOfPlayers == 2 && !CoOpMode) p1wins++;
                }
                // Player two's Egg can reach the exit only in versus.
                if (!CoOpMode)
                {
                    if (NumberOfPlayers == 2)
                    {
                        if ((int)Player2.Egg.pos.Y >= EndLoc && Player2.Egg.ground[1] && !Player2.Egg.sprite.animate && Player2.Egg.alive)
                        {
                            LevelCompleate = true;
                            optselected = 0;
                            p2wins++;
                            Player2Won = true;
                        }
                    }
                }
            }
            else
            {
                // Paused states: the menu or the level-complete screen takes input instead of
                // play.
                if (InGameMenu)
                    UpdateGameMenu(ref gameTime);
                if (LevelCompleate)
                    UpdateLevelCompleate(ref gameTime);
            }
        }
        /// <summary>
        /// Score countdown for solo and co-op. Once more than 100 ms have passed since the last
        /// tick, the score drops by 1 and the tick restarts. With updates every 16.7 ms this waits
        /// for the seventh frame, about 117 ms, so the score falls about 8 or 9 points a second.
        /// </summary>
        public void updatescore(ref GameTime gametime)
        {
            if (intevel.TotalMilliseconds + 100 < gametime.TotalGameTime.TotalMilliseconds)
            {
                if (NumberOfPlayers == 1||CoOpMode)
                Player1.score--;
                // The tick time also advances in versus, where the score is not changed.
                intevel = gametime.TotalGameTime;
            }
        }
        /// <summary>
        /// Sets the starting score for solo and co-op from the difficulty: 0 gives 5000, 1 gives
        /// 5500, 2 gives 6000 and 3 gives 7000. Any other value keeps the previous score, and
        /// versus leaves it alone.
        /// </summary>
        public void SetScore(ref GameTime gameTime)
        {
            if (NumberOfPlayers == 1 || CoOpMode)
            {
                if (Diff == 0) Player1.score = 5000;
                else if (Diff == 1) Player1.score = 5500;
                else if (Diff == 2) Player1.score = 6000;
                else if (Diff == 3) Player1.score = 7000;
            }
            intevel = gameTime.TotalGameTime;
        }
        /// <summary>
        /// One editor frame. It moves the cursor and camera, handles the save and load shortcuts,
        /// and places markers, turrets, objects and tiles into the template. It starts a test run
        /// once the level is complete enough. With the menu open, only the menu updates. Player
        /// sounds are stopped every frame in both cases.
        /// </summary>
        public void LevelEditorUpdate(ref GameTime gameTime)
        {
            Int32 solidtiles;
            Vector2 pos;
            bool found;
            if (!InGameMenu)
            {
                if (leveleditorfade > 0) leveleditorfade--;
                // The cursor moves from pad one and is tracked in world coordinates relative to
                // the editor camera.
                mouse.Update(ref pad1, ref leveleditorcamera);
                if (kb.IsKeyDown(Keys.Escape) && lastkb.IsKeyUp(Keys.Escape) || pad1.Buttons.Start == ButtonState.Pressed && lastpad1.Buttons.Start == ButtonState.Released)
                {
                    InGameMenu = true;
                    optselected = 0;
                }
                // Ctrl+S, Ctrl+L and Ctrl+N act on a fresh S, L or N press. They save or load
                // test<SaveNumber>.xml on the chosen storage device, or reload the blank level
                // from content.
                if (kb.IsKeyDown(Keys.LeftControl) && kb.IsKeyDown(Keys.S) && !lastkb.IsKeyDown(Keys.S))
                    SavingSystem.Save("test" + SaveNumber.ToString() + ".xml", ref GameGloable, ref LevelTiles, ref LevelGameObjects, ref NumberOfObjects, ref player1startloc, true, StorageDevices.MainDevice, ref EndLoc, WaterTurrets, NumberOfTurrets, player2startloc);
                if (kb.IsKeyDown(Keys.LeftControl) && kb.IsKeyDown(Keys.L) && !lastkb.IsKeyDown(Keys.L))
                {
                    SavingSystem.Load("test" + SaveNumber.ToString() + ".xml", ref GameGloable, ref LevelTiles, ref LevelGameObjects, ref NumberOfObjects, ref player1startloc, true, StorageDevices.MainDevice, TileIcons, Content, ref EndLoc,ref WaterTurrets,ref NumberOfTurrets,ref player2startloc,this);
                    // After a load, a marker counts as set when its value is non-zero. Flags
                    // already set stay set here.
                    if (player1startloc != Vector2.Zero) player1hasstartloc = true;
                    if (EndLoc > 0) HasEndLoc = true;
                    if (player2startloc != Vector2.Zero) player2hasstartloc = true;
                }
                if (kb.IsKeyDown(Keys.LeftControl) && kb.IsKeyDown(Keys.N) && !lastkb.IsKeyDown(Keys.N))
                {
                    SavingSystem.Load("Content\\levels\\blanklevel", ref GameGloable, ref LevelTiles, ref LevelGameObjects, ref NumberOfObjects, ref player1startloc, false, StorageDevices.MainDevice, TileIcons, Content, ref EndLoc, ref WaterTurrets, ref NumberOfTurrets, ref player2startloc, this);
                    player1hasstartloc = false;
                    player2hasstartloc = false;
                    HasEndLoc = false;
                }
                // E or the right shoulder, while held, sets the exit row to the cursor's tile row.
                // A cursor at Y 237 gives 50 * 4 = 200.
                if (kb.IsKeyDown(Keys.E) || pad1.Buttons.RightShoulder == ButtonState.Pressed)
                {
                    EndLoc = TileSize * (int)(mouse.pos.Y / TileSize);
                    HasEndLoc = true;
                }
                // Start markers can only go inside the solid border ring; the lower bounds are
                // one TileSize in.
                if (kb.IsKeyDown(Keys.S) && lastkb.IsKeyUp(Keys.S) && kb.IsKeyUp(Keys.LeftControl) || pad1.Buttons.RightStick == ButtonState.Pressed && lastpad1.Buttons.RightStick == ButtonState.Released)
                    if (mouse.pos.X > TileSize && mouse.pos.X < (GameGloable.MaxHor - 1) * TileSize && mouse.pos.Y > TileSize && mouse.pos.Y < (GameGloable.MaxVer - 1) * TileSize)
                    {
                        player1hasstartloc = true;
                        player1startloc = new Vector2(TileSize * (int)(mouse.pos.X / TileSize), TileSize * (int)(mouse.pos.Y / TileSize));
                    }
                    else msg.WriteMsg("Error! You Can Not Add The Start Location There", new Vector2(300, 200),gameTime,true);
                if (kb.IsKeyDown(Keys.D2) && lastkb.IsKeyUp(Keys.D2) && kb.IsKeyUp(Keys.LeftControl) || pad1.Buttons.LeftStick == ButtonState.Pressed && lastpad1.Buttons.LeftStick == ButtonState.Released)
                    if (mouse.pos.X > TileSize && mouse.pos.X < (GameGloable.MaxHor - 1) * TileSize && mouse.pos.Y > TileSize && mouse.pos.Y < (GameGloable.MaxVer - 1) * TileSize)
                    {
                        player2hasstartloc = true;
                        player2startloc = new Vector2(TileSize * (int)(mouse.pos.X / TileSize), TileSize * (int)(mouse.pos.Y / TileSize));
                    }
                    else msg.WriteMsg("Error! You Can Not Add The Start Location There", new Vector2(300, 200),gameTime,true);
                // The tile choice steps up when Up is released, on a fresh D-pad Up, when the
                // right stick drops back below 0.8, or on a wheel step up. Stepping down works the
                // same way. Any change shows the tile panel again.
                if (kb.IsKeyUp(Keys.Up) && lastkb.IsKeyDown(Keys.Up) || pad1.DPad.Up == ButtonState.Pressed && lastpad1.DPad.Up == ButtonState.Released || pad1.ThumbSticks.Right.Y <= 0.8f && lastpad1.ThumbSticks.Right.Y > 0.8f || mouse.lastwheelstate < mouse.wheelstate)
                {
                    CurrentTile++;
                    leveleditorfade = 512;
                }
                if ((kb.IsKeyUp(Keys.Down) && lastkb.IsKeyDown(Keys.Down) || pad1.DPad.Down == ButtonState.Pressed && lastpad1.DPad.Down == ButtonState.Released || pad1.ThumbSticks.Right.Y <= -0.8f && lastpad1.ThumbSticks.Right.Y > -0.8f) || mouse.lastwheelstate > mouse.wheelstate)
                {
                    CurrentTile--;
                    leveleditorfade = 512;
                }
                // Wraps the choice: below 0 goes to type 7, and 8 goes back to 0.
                if (CurrentTile < 0) CurrentTile = NumberOfTileIcons - 1;
                if (CurrentTile >= NumberOfTileIcons) CurrentTile = 0;
                // Counts solid template tiles, border included, for the test-run check below.
                solidtiles = 0;
                for (int i = 0; i < GameGloable.MaxHor; i++)
                {
                    for (int j = 0; j < GameGloable.MaxVer; j++)
                    {
                        if (LevelTiles[i, j].Exist) solidtiles++;
                    }
                }
                // Clears marker flags whose exit row or player one start lies at 0 or above the
                // top.
                if (EndLoc <= 0) HasEndLoc = false;
                if (player1startloc.Y <= 0) player1hasstartloc = false;
                // W or a fresh left shoulder toggles a turret on the snapped cursor cell. The
                // cell's coordinates must be above 0, below 22 across and below 99 down.
                if (kb.IsKeyDown(Keys.W) && lastkb.IsKeyUp(Keys.W) || pad1.Buttons.LeftShoulder == ButtonState.Pressed && lastpad1.Buttons.LeftShoulder == ButtonState.Released)
                {
                    pos = new Vector2(TileSize * (int)(mouse.pos.X / TileSize), TileSize * (int)(mouse.pos.Y / TileSize));
                    Vector2 chkpos = pos / TileSize;
                    if (chkpos.X > 0 && chkpos.Y > 0 && chkpos.X < 22 && chkpos.Y < 99)
                    {
                        // A turret already on this cell is removed by nulling its slot. The count
                        // is not lowered.
                        found = false;
                        for (int i = 0; i < NumberOfTurrets; i++)
                        {
                            if (WaterTurrets[i] != null)
                            {
                                if (pos == WaterTurrets[i].pos)
                                {
                                    found =true;
                                    WaterTurrets[i] = null;
                                    break;
                                }
                            }
                        }
                        // Otherwise the first null slot is reused. Only when no slot is free is
                        // the count raised, up to MaxWaterTurrets.
                        if (!found)
                        {
                            Boolean replaced = false;
                            for (int i = 0; i < NumberOfTurrets; i++)
                            {
                                if (WaterTurrets[i] == null)
                                {
                                    replaced = true;
                                    WaterTurrets[i] = new TurretClass(Content, pos,this);
                                    break;
                                }
                            }
                            if (!replaced)
                            {
                                if (NumberOfTurrets < MaxWaterTurrets)
                                {
                                    WaterTurrets[NumberOfTurrets] = new TurretClass(Content, pos, this);
                                    NumberOfTurrets++;
                                }
                                else msg.WriteMsg("Error: You Can Not Add Any More Turrets", new Vector2(100, 100),gameTime,true);
                            }
                        }
                    }
                    else
                    {
                        msg.WriteMsg("Error: You Can Not Add A Turret In That Location", new Vector2(100, 100),gameTime,true);
                    }
                }


                // A fresh right click toggles an object on the snapped cell, within the same cell
                // bounds as turrets.
                if (mouse.rb == ButtonState.Pressed && mouse.lasrb == ButtonState.Released)
                {
                    pos = new Vector2(TileSize * (int)(mouse.pos.X / TileSize), TileSize * (int)(mouse.pos.Y / TileSize));
                    Vector2 chkpos = pos / TileSize;
                    if (chkpos.X > 0 && chkpos.Y > 0 && chkpos.X < 22 && chkpos.Y < 99)
                    {
                        found = false;
                        Int32 foundat = 0;
                        for (int i = 0; i < NumberOfObjects; i++)
                        {
                            if (LevelGameObjects[i] != null)
                                if (LevelGameObjects[i].pos == pos)
                                {
                                    found = true;
                                    foundat = i;
                                    break;
                                }
                        }
                        // Removing the object in the last slot lowers the count; any other removal
                        // just leaves a null slot.
                        if (found)
                        {
                            if (foundat != NumberOfObjects - 1)
                            {
                                LevelGameObjects[foundat] = null;
                            }
                            else
                            {
                                NumberOfObjects--;
                            }
                        }
                        if (!found)
                        {
                            // Placement reuses a null slot if there is one. The loop does not stop
                            // at the first, so the highest-index null slot is taken. The object's
                            // id is set to its slot index.
                            Boolean replaced = false;
                            Int32 where = 0;
                            for (int i = 0; i < NumberOfObjects; i++)
                            {
                                if (LevelGameObjects[i] == null)
                                {
                                    replaced = true;
                                    where = i;
                                }

                            }
                            if (!replaced)
                            {
                                if (NumberOfObjects < maxnumberobj)
                                {
                                    LevelGameObjects[NumberOfObjects] = new ObjectClass(Content.Load<Texture2D>("imgs\\objects\\obj0"),this);
                                    LevelGameObjects[NumberOfObjects].pos = pos;
                                    LevelGameObjects[NumberOfObjects].id = NumberOfObjects;
                                    NumberOfObjects++;
                                }
                                else msg.WriteMsg("Error: You Can Not Add A Any More Object", new Vector2(100, 100),gameTime,true);
                            }
                            else
                            {
                                LevelGameObjects[where] = new ObjectClass(Content.Load<Texture2D>("imgs\\objects\\obj0"),this);
                                LevelGameObjects[where].pos = pos;
                                LevelGameObjects[where].id = where;
                            }
                        }
                    }
                    else
                    {
                        msg.WriteMsg("Error: You Can Not Add A Object In That Location", new Vector2(100, 100),gameTime,true);
                    }
                }
                // Y or D, while held, erases the tile under the cursor to empty type -1, except on
                // the border ring.
                if (pad1.Buttons.Y == ButtonState.Pressed || kb.IsKeyDown(Keys.D))
                {
                    for (int i = 0; i < GameGloable.MaxHor; i++)
                    {
                        for (int j = 0; j < GameGloable.MaxVer; j++)
                        {
                            if (new Rectangle(i * TileSize, j * TileSize, TileSize, TileSize).Contains(new Point((int)mouse.pos.X, (int)mouse.pos.Y)))
                            {
                                if (i != 0 && i != GameGloable.MaxHor - 1 && j != 0 && j != GameGloable.MaxVer - 1)
                                {
                                    LevelTiles[i, j].Exist = false;
                                    LevelTiles[i, j].Type = -1;
                                }
                            }
                        }
                    }

                }
                // The left button, while held, paints the current type into the cell under the
                // cursor. The cell copies that type's icon with animation off at frame 0.
                if (mouse.lb == ButtonState.Pressed)
                {
                    for (int i = 0; i < GameGloable.MaxHor; i++)
                    {
                        for (int j = 0; j < GameGloable.MaxVer; j++)
                        {
                            if (new Rectangle(i * TileSize, j * TileSize, TileSize, TileSize).Contains(new Point((int)mouse.pos.X, (int)mouse.pos.Y)))
                            {
                                LevelTiles[i, j].Type = CurrentTile;
                                if (LevelTiles[i, j].Type > NumberOfTileIcons-1) LevelTiles[i, j].Type = -1;
                                if (LevelTiles[i, j].Type == -1)LevelTiles[i, j].Exist = false;
                                else
                                {
                                    LevelTiles[i, j].Exist = true;
                                    LevelTiles[i, j].sprite.makecopy(TileIcons[LevelTiles[i, j].Type]);
                                    LevelTiles[i, j].sprite.animate = false;
                                    LevelTiles[i, j].sprite.curframe = 0;
                                }
                            }
                            // The same pass re-asserts the border. Every edge cell is set back to
                            // solid type 1 with its icon on each painted frame.
                            if (i == 0 || i == GameGloable.MaxHor - 1 || j == 0 || j == GameGloable.MaxVer - 1)
                            {
                                LevelTiles[i, j].Type = 1;
                                LevelTiles[i, j].Exist = true;
                                LevelTiles[i, j].sprite.makecopy(TileIcons[LevelTiles[i, j].Type]);
                            }
                        }
                    }
                }

                // A two-player test needs both start markers, an exit row and more than 242 solid
                // tiles, border included. Holding T or Back starts it whenever these hold.
                // Otherwise a fresh press reports the first missing requirement.
                if (NumberOfPlayers == 2)
                {
                    if ((kb.IsKeyDown(Keys.T) || pad1.Buttons.Back == ButtonState.Pressed) && player1hasstartloc && player2hasstartloc && HasEndLoc && solidtiles > 242)
                    {

                        CopyLevelEditorToLevel(ref gameTime);

                    }
                    else if ((kb.IsKeyDown(Keys.T) && lastkb.IsKeyUp(Keys.T) || pad1.Buttons.Back == ButtonState.Pressed && lastpad1.Buttons.Back == ButtonState.Released))
                    {
                        if (!player1hasstartloc) msg.WriteMsg("You Can Not Test The Level Without A Start Location", new Vector2(300, 200), gameTime, true);
                        else if (!player2hasstartloc) msg.WriteMsg("You Can Not Test The Level Without Player 2 Start Location", new Vector2(300, 200), gameTime, true);
                        else if (!HasEndLoc) msg.WriteMsg("You Can Not Test The Level Without A End Location", new Vector2(300, 200), gameTime, true);
                        else if (solidtiles <= 242) msg.WriteMsg("You Can Not Test The Level Without Adding Some Tiles", new Vector2(300, 200), gameTime, true);
                    }
                }
                else
                {
                    // A one-player test needs only player one's start, an exit row and the same
                    // tile count.
                    if ((kb.IsKeyDown(Keys.T) && player1hasstartloc && HasEndLoc && solidtiles > 242 || pad1.Buttons.Back == ButtonState.Pressed && player1hasstartloc && HasEndLoc && solidtiles > 242))
                    {

                        CopyLevelEditorToLevel(ref gameTime);

                    }
                    else if ((kb.IsKeyDown(Keys.T) && lastkb.IsKeyUp(Keys.T) || pad1.Buttons.Back == ButtonState.Pressed && lastpad1.Buttons.Back == ButtonState.Released))
                    {
                        if (!player1hasstartloc) msg.WriteMsg("You Can Not Test The Level Without A Start Location", new Vector2(300, 200),gameTime,true);
                        else if (!HasEndLoc) msg.WriteMsg("You Can Not Test The Level Without A End Location", new Vector2(300, 200),gameTime,true);
                        else if (solidtiles <= 242) msg.WriteMsg("You Can Not Test The Level Without Adding Some Tiles", new Vector2(300, 200),gameTime,true);
                    }
                }

                // A cursor near the bottom or top edge scrolls the editor camera 5 pixels per
                // frame.
                if (mouse.pos.Y > 670 + leveleditorcamera.Y) leveleditorcamera.Y += 5;
                if (mouse.pos.Y < 50 + leveleditorcamera.Y) leveleditorcamera.Y -= 5;
                // cpos is the cursor's top-left corner on screen. The cursor is nudged back inside
                // Y 40 to 670 and reset horizontally when it leaves X 75 to 1180.
                Vector2 cpos = mouse.pos - new Vector2(mouse.Cursor.Width / 2, mouse.Cursor.Height / 2)-leveleditorcamera;
                if (cpos.Y > 670) mouse.pos.Y -= 5;
                if (cpos.Y < 40) mouse.pos.Y += 5;
                if (cpos.X > 1180) mouse.pos.X = 1130;
                if (cpos.X < 75) mouse.pos.X = 25;
            }
            else UpdateLevelEditorMenu(ref gameTime);
            // Player sounds are silenced every editor frame, including while the menu is open.
            Player1.StopSound();
            Player2.StopSound();
        }

        /// <summary>
        /// Draws the in-game menu into the running game batch, or the forfeit dialog while
        /// ConfirmOveride is set. The selected item is white and the others orange. Titles get a
        /// black copy 2 pixels down and right as a shadow.
        /// </summary>
        public void DrawGameMenu(ref GameTime gameTime)
        {
            if (ConfirmOveride)
            {
                spriteBatch.Draw(Menus.TextBack, new Rectangle(350, 200, 580, 200), Color.White);
                spriteBatch.DrawString(FontPack.DebugFont, "Warring! You will forfeit this game!", new Vector2(415, 220), Color.White);
                spriteBatch.DrawString(FontPack.DebugFont, "Proceed", new Vector2(415, 290), Color.White);
                spriteBatch.Draw(Menus.buttonA, new Vector2(540, 285), Color.White);
                spriteBatch.DrawString(FontPack.DebugFont, "Cancel", new Vector2(415, 340), Color.White);
                spriteBatch.Draw(Menus.buttonB, new Vector2(540, 335), Color.White);
            }
            else
            {
                spriteBatch.Draw(Menus.TextBack, new Rectangle(300, 200, 680, 320), Color.White);
                // Stops a dead Egg's animation while the menu is shown.
                if (Player1.Egg.alive == false) Player1.Egg.sprite.animate = false;
                if (Player2.Egg.alive == false) Player2.Egg.sprite.animate = false;
                // In solo and co-op the title reads Game Menu or Game Over. In versus it names the
                // winner if one is set, and no title is drawn otherwise.
                if (NumberOfPlayers == 1 || CoOpMode)
                {
                    if (!Player1.GameOver)
                    {
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Game Menu", new Vector2(542, 222), Color.Black);
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Game Menu", new Vector2(540, 220), Color.White);
                    }
                    else
                    {
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Game Over", new Vector2(542, 222), Color.Black);
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Game Over", new Vector2(540, 220), Color.White);
                    }
                }
                else
                {
                    if (Player1Won)
                    {
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Player 1 Wins", new Vector2(542, 222), Color.Black);
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Player 1 Wins", new Vector2(540, 220), Color.White);
                    }
                    else if (Player2Won)
                    {
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Player 2 Wins", new Vector2(542, 222), Color.Black);
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Player 2 Wins", new Vector2(540, 220), Color.White);
                    }
                }
                // After game over in solo or co-op, Resume is drawn grey and never highlighted.
                // This matches UpdateGameMenu moving the cursor off it.
                if (NumberOfPlayers == 1 || CoOpMode)
                {
                    if (!Player1.GameOver)
                    {
                        if (optselected == 0) spriteBatch.DrawString(FontPack.DebugFontLarge, "Resume", new Vector2(570, 300), Color.White);
                        else spriteBatch.DrawString(FontPack.DebugFontLarge, "Resume", new Vector2(570, 300), Color.Orange);
                    }
                    else
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Resume", new Vector2(570, 300), Color.Gray);
                }
                else
                {
                    if (optselected == 0) spriteBatch.DrawString(FontPack.DebugFontLarge, "Resume", new Vector2(570, 300), Color.White);
                    else spriteBatch.DrawString(FontPack.DebugFontLarge, "Resume", new Vector2(570, 300), Color.Orange);
                }
                if (optselected == 1) spriteBatch.DrawString(FontPack.DebugFontLarge, "Restart", new Vector2(575, 350), Color.White);
                else spriteBatch.DrawString(FontPack.DebugFontLarge, "Restart", new Vector2(575, 350), Color.Orange);
                
                // The tutorial item shows whether tutorial mode is on or off.
                if (optselected == 2)
                    if (tutorialmode)
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Tutorial Mode: On", new Vector2(500, 400), Color.White);
                    else
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Tutorial Mode: Off", new Vector2(495, 400), Color.White);
                else
                    if (tutorialmode)
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Tutorial Mode: On", new Vector2(500, 400), Color.Orange);
                    else
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Tutorial Mode: Off", new Vector2(495, 400), Color.Orange);

                if (optselected == 3) spriteBatch.DrawString(FontPack.DebugFontLarge, "Exit", new Vector2(590, 450), Color.White);
                else spriteBatch.DrawString(FontPack.DebugFontLarge, "Exit", new Vector2(590, 450), Color.Orange);
            }
        }

        /// <summary>
        /// Draws the level-complete panel during play. When the level was a test run from the
        /// editor, it draws nothing and clears Gamemode, which returns the next frame to the
        /// editor.
        /// </summary>
        public void DrawLevelCompleate(ref GameTime gameTime)
        {
            if (!Leveleditormode)
            {
                spriteBatch.Draw(Menus.TextBack, new Rectangle(300, 200, 680, 370), Color.White);
                if (NumberOfPlayers == 1 || CoOpMode)
                {
                    // The level number shown is the index plus one, so index 0 reads Level 1.
                    spriteBatch.DrawString(FontPack.DebugFontLarge, "Congratulations Level " + (Menus.CurrentLevelSelected + 1).ToString() + " Complete", new Vector2(402, 222), Color.Black);
                    spriteBatch.DrawString(FontPack.DebugFontLarge, "Congratulations Level " + (Menus.CurrentLevelSelected + 1).ToString() + " Complete", new Vector2(400, 220), Color.White);
                }
                else
                {
                    if (Player1Won)
                    {
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Congratulations Player 1 Is The Winner!", new Vector2(362, 222), Color.Orange);
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Congratulations Player 1 Is The Winner!", new Vector2(360, 220), Color.White);
                    }
                    else if (Player2Won)
                    {
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Congratulations Player 2 Is The Winner!", new Vector2(362, 222), Color.Orange);
                        spriteBatch.DrawString(FontPack.DebugFontLarge, "Congratulations Player 2 Is The Winner!", new Vector2(360, 220), Color.White);
                    }
                }
                if (NumberOfPlayers == 1 || CoOpMode)
                {
                    // Shows this run's credits, the total of all personal bests as summed in
                    // UpdateLevelCompleate, and the level's stored best score.
                    spriteBatch.DrawString(FontPack.DebugFontLarge, "Credits: " + Player1.score, new Vector2(400, 300), Color.Gray);
                    spriteBatch.DrawString(FontPack.DebugFontLarge, "Total Credits: " + totalpoints.ToString(), new Vector2(650, 300), Color.Red);
                    spriteBatch.DrawString(FontPack.DebugFontLarge, "Best Score: " + LevelScores[Menus.CurrentLevelSelected].ToString(), new Vector2(650, 350), Color.Red);
                    // Runs on every draw frame: the level's personal best, the high score and its
                    // name update when this run beats them.
                    if (Player1.score > Player1.Pbestscore[Menus.CurrentLevelSelected])
                        Player1.Pbestscore[Menus.CurrentLevelSelected] = Player1.score;
                    if (Player1.score > LevelScores[Menus.CurrentLevelSelected]) 
                    {
                        LevelScores[Menus.CurrentLevelSelected] = Player1.score;
                        LevelScoresName[Menus.CurrentLevelSelected] = Player1.name;
                    }
                }
                else
                {
                    // Versus shows each player's win and death tallies instead of scores.
                    spriteBatch.DrawString(FontPack.DebugFont, "Player One:", new Vector2(450, 260), Color.Blue);
                    spriteBatch.DrawString(FontPack.DebugFont, "Wins : " + p1wins.ToString(), new Vector2(450, 290), Color.Blue);
                    spriteBatch.DrawString(FontPack.DebugFont, "Deaths : " + p1dies.ToString(), new Vector2(450, 320), Color.Blue);
                    spriteBatch.DrawString(FontPack.DebugFont, "Player Two:", new Vector2(650, 260), Color.Blue);
                    spriteBatch.DrawString(FontPack.DebugFont, "Wins : " + p2wins.ToString(), new Vector2(650, 290), Color.Blue);
                    spriteBatch.DrawString(FontPack.DebugFont, "Deaths : " + p2dies.ToString(), new Vector2(650, 320), Color.Blue);
                }
                // Four choices that match the cursor range 0 to 3 in UpdateLevelCompleate.
                if (optselected == 0) spriteBatch.DrawString(FontPack.DebugFontLarge, "Next Level", new Vector2(400, 350), Color.White);
                else spriteBatch.DrawString(FontPack.DebugFontLarge, "Next Level", new Vector2(400, 350), Color.Orange);
                if (optselected == 1) spriteBatch.DrawString(FontPack.DebugFontLarge, "Previous Level", new Vector2(400, 400), Color.White);
                else spriteBatch.DrawString(FontPack.DebugFontLarge, "Previous Level", new Vector2(400, 400), Color.Orange);
                if (optselected == 2) spriteBatch.DrawString(FontPack.DebugFontLarge, "Restart Level", new Vector2(400, 450), Color.White);
                else spriteBatch.DrawString(FontPack.DebugFontLarge, "Restart Level", new Vector2(400, 450), Color.Orange);
                if (optselected == 3) spriteBatch.DrawString(FontPack.DebugFontLarge, "Return To Main Menu", new Vector2(400, 500), Color.White);
                else spriteBatch.DrawString(FontPack.DebugFontLarge, "Return To Main Menu", new Vector2(400, 500), Color.Orange);
            }
            else Gamemode=false;
        }

        /// <summary>
        /// Handles the level-complete menu. It recomputes totalpoints and moves the cursor with the
        /// keyboard or either pad. On a fresh Enter or A it moves to the next or previous level,
        /// restarts, or returns to the main menu. It also starts the end-game screen once every
        /// level has a personal best.
        /// </summary>
        public void UpdateLevelCompleate(ref GameTime gameTime)
        {
            // Music volume is lowered on every frame of this screen and restored after any choice.
            SoundEngin.dumpvolume();
            // totalpoints is the sum of the personal scores for all levels and gates how far the
            // player can advance.
            totalpoints = 0;
            for (int i = 0; i < NumberOfLevels; i++) totalpoints += Player1.Pbestscore[i];
            Player1.StopSound();
            Player2.StopSound();
            // Up or down steps the cursor on a fresh key, D-pad press, or left stick crossing 0.8
            // on either pad, clamped to 0 to 3.
            if (kb.IsKeyDown(Keys.Up) && lastkb.IsKeyUp(Keys.Up) || pad1.ThumbSticks.Left.Y >= 0.8f && lastpad1.ThumbSticks.Left.Y < 0.8f || pad2.ThumbSticks.Left.Y >= 0.8f && lastpad2.ThumbSticks.Left.Y < 0.8f || pad1.DPad.Up == ButtonState.Pressed && lastpad1.DPad.Up == ButtonState.Released || pad2.DPad.Up == ButtonState.Pressed && lastpad2.DPad.Up == ButtonState.Released)
            {
                if (optselected > 0) optselected--;
            }
            if (kb.IsKeyDown(Keys.Down) && lastkb.IsKeyUp(Keys.Down) || pad1.ThumbSticks.Left.Y <= -0.8f && lastpad1.ThumbSticks.Left.Y > -0.8f || pad2.ThumbSticks.Left.Y <= -0.8f && lastpad2.ThumbSticks.Left.Y > -0.8f || pad1.DPad.Down == ButtonState.Pressed && lastpad1.DPad.Down == ButtonState.Released || pad2.DPad.Down == ButtonState.Pressed && lastpad2.DPad.Down == ButtonState.Released)
            {
                if (optselected < 3) optselected++;
            }
            if (kb.IsKeyDown(Keys.Enter) && lastkb.IsKeyUp(Keys.Enter) || pad1.Buttons.A == ButtonState.Pressed && lastpad1.Buttons.A == ButtonState.Released || pad2.Buttons.A == ButtonState.Pressed && lastpad2.Buttons.A == ButtonState.Released)
            {
                // The next level unlocks when totalpoints reaches the current level number times a
                // rate: 3000 up to level 10, 4000 from 11, 4500 from 21 and 5000 from 26. Leaving
                // level 11 (index 10) needs 11 * 4000 = 44000; leaving level 5 needs 5 * 3000 =
                // 15000.
                if (optselected == 0)
                {
                    Int32 CreditsPerLevel = 3000;
                    if (Menus.CurrentLevelSelected+1 > 10) CreditsPerLevel = 4000;
                    if (Menus.CurrentLevelSelected + 1 > 20) CreditsPerLevel = 4500;
                    if (Menus.CurrentLevelSelected + 1 > 25) CreditsPerLevel = 5000;
                    if ((Menus.CurrentLevelSelected+1)*CreditsPerLevel<=totalpoints&&Menus.CurrentLevelSelected<29)
                    {
                        Menus.CurrentLevelSelected++;
                        if (NumberOfPlayers == 1 || CoOpMode)
                        {
                            // In trial mode, solo and co-op stop at index 3 and return to the main
                            // menu instead of loading index 4.
                            if (Guide.IsTrialMode && Menus.CurrentLevelSelected > 3)
                            {
                                Menus.CurrentLevelSelected = 3;
                                Gamemode = false;
                                Menus.MenuLevel = 0;
                                Menus.CurrentSelection = 0;
                            }
                            else
                            {
                                if (Menus.CurrentLevelSelected > 29)
                                {
                                    Menus.CurrentLevelSelected = 29;
                                    Gamemode = false;
                                    Menus.MenuLevel = 0;
                                    Menus.CurrentSelection = 0;
                                }
                                else
                                {
                                    // Solo and co-op levels are files test0 to test29; versus
                                    // levels follow them, offset by NumberOfLevels.
                                    SavingSystem.Load("Content\\levels\\test" + Menus.CurrentLevelSelected.ToString() + ".xml", ref GameGloable, ref LevelTiles, ref LevelGameObjects, ref NumberOfObjects, ref player1startloc, false, StorageDevices.MainDevice, TileIcons, Content, ref EndLoc, ref WaterTurrets, ref NumberOfTurrets, ref player2startloc, this);
                                    // Sets the marker flags from the loaded values before starting
                                    // the level.
                                    if (player1startloc.Y > 0) player1hasstartloc = true;
                                    if (player2startloc.Y > 0) player2hasstartloc = true;
                                    if (player1startloc != Vector2.Zero) player1hasstartloc = true;
                                    if (EndLoc > 0) HasEndLoc = true;
                                    CopyLevelEditorToLevel(ref gameTime);
                                }
                            }
                        }
                        else
                        {
                            // In trial mode, versus cannot go past the first level. Otherwise
                            // versus allows indexes up to 14, which are files test30 to test44.
                            if (Guide.IsTrialMode && Menus.CurrentLevelSelected > 0 && !CoOpMode)
                            {
                                Menus.CurrentLevelSelected = 0;
                                Gamemode = false;
                                Menus.MenuLevel = 0;
                                Menus.CurrentSelection = 0;
                            }
                            else
                            if (Guide.IsTrialMode && Menus.CurrentLevelSelected > 3 && CoOpMode)
                            {
                                Menus.CurrentLevelSelected = 0;
                                Gamemode = false;
                                Menus.MenuLevel = 0;
                                Menus.CurrentSelection = 0;
                            }
                            else
                            if (Menus.CurrentLevelSelected > 14)
                            {
                                Menus.CurrentLevelSelected = 14;
                                Gamemode = false;
                                Menus.MenuLevel = 0;
                                Menus.CurrentSelection = 0;
                            }
                            else
                            {
                                SavingSystem.Load("Content\\levels\\test" + (Menus.CurrentLevelSelected + NumberOfLevels).ToString() + ".xml", ref GameGloable, ref LevelTiles, ref LevelGameObjects, ref NumberOfObjects, ref player1startloc, false, StorageDevices.MainDevice, TileIcons, Content, ref EndLoc, ref WaterTurrets, ref NumberOfTurrets, ref player2startloc, this);
                                if (player1startloc.Y > 0) player1hasstartloc = true;
                                if (player2startloc.Y > 0) player2hasstartloc = true;
                                if (player1startloc != Vector2.Zero) player1hasstartloc = true;
                                player2hasstartloc = true;
                                if (EndLoc > 0) HasEndLoc = true;
                                CopyLevelEditorToLevel(ref gameTime);
                            }
                        }
                        if (player1startloc != Vector2.Zero) player1hasstartloc = true;
                        if (EndLoc > 0) HasEndLoc = true;
                        // Queues a progress save when a storage device is ready; Update writes it
                        // on the next frame.
                        if (StorageDevices.GotDevice == 2)
                        {
                            saving = 0;
                        }

                    }
                    else
                    {
                        // From the last level this choice leaves play. Otherwise the player is
                        // told the credits are too low.
                        if (Menus.CurrentLevelSelected == 29)
                        {
                            LevelCompleate = false;
                            Gamemode = false;
                        }
                        else
                            msg.WriteMsg("You Do Not Have Enough Points To Play That Level!",
                                new Vector2(250, 550), gameTime, true);

                    }

                }
                // Previous level clamps at index 0 and reloads it, from the versus file range when
                // two players compete.
                if (optselected == 1)
                {
                    Menus.CurrentLevelSelected--;
                    if (Menus.CurrentLevelSelected < 0) Menus.CurrentLevelSelected = 0;
                    if (NumberOfPlayers == 1 || CoOpMode)
                    {
                        if (Menus.CurrentLevelSelected > 29)
                        {
                            Menus.CurrentLevelSelected = 29;
                            Gamemode = false;
                            Menus.MenuLevel = 0;
                            Menus.CurrentSelection = 0;
                        }
                        else
                        {
                            SavingSystem.Load("Content\\levels\\test" + Menus.CurrentLevelSelected.ToString() + ".xml", ref GameGloable, ref LevelTiles, ref LevelGameObjects, ref NumberOfObjects, ref player1startloc, false, StorageDevices.MainDevice, TileIcons, Content, ref EndLoc, ref WaterTurrets, ref NumberOfTurrets, ref player2startloc, this);
                            if (player1startloc.Y > 0) player1hasstartloc = true;
                            if (player2startloc.Y > 0) player2hasstartloc = true;
                            if (player1startloc != Vector2.Zero) player1hasstartloc = true;
                            if (EndLoc > 0) HasEndLoc = true;
                            CopyLevelEditorToLevel(ref gameTime);
                        }
                    }
                    else
                    {
                        if (Menus.CurrentLevelSelected > 14)
                        {
                            Menus.CurrentLevelSelected = 14;
                            Gamemode = false;
                            Menus.MenuLevel = 0;
                            Menus.CurrentSelection = 0;
                        }
                        else
                        {
                            SavingSystem.Load("Content\\levels\\test" + (Menus.CurrentLevelSelected + NumberOfLevels).ToString() + ".xml", ref GameGloable, ref LevelTiles, ref LevelGameObjects, ref NumberOfObjects, ref player1startloc, false, StorageDevices.MainDevice, TileIcons, Content, ref EndLoc, ref WaterTurrets, ref NumberOfTurrets, ref player2startloc, this);
                            CopyLevelEditorToLevel(ref gameTime);
                        }
                    }
                }
                // Restart Level rebuilds the current level from the template already loaded.
                if (optselected == 2)
                {
                    CopyLevelEditorToLevel(ref gameTime);
                }
                // Return To Main Menu copies the current input into the last states so the menu
                // does not see the confirming press again, and queues a save.
                if (optselected == 3)
                {
                    Gamemode = false;
                    lastkb = kb;
                    lastpad1 = pad1;
                    lastpad2 = pad2;
                    Menus.CurrentSelection = 0;
                    Menus.MenuLevel = 0;
                    if (StorageDevices.GotDevice == 2)
                    {
                        saving = 0;
                    }
                }
                SoundEngin.restorvolume(ref gameTime);
            }
            // Once every level has a non-zero personal best, the end-game screen is shown one time
            // only. Play stops, both save files are written at once, and HasShowenEndGame prevents
            // a repeat.
            Boolean allscored = true;
            for (int i = 0; i < NumberOfLevels; i++)
            {
                if (Player1.Pbestscore[i] == 0)
                    allscored = false;
            }
            if (allscored)
            {
                if (!HasShowenEndGame)
                {
                    HasShowenEndGame = true;
                    Gamemode = false;
                    LevelCompleate = false;
                    Menus.MenuLevel = 0;
                    Menus.CurrentSelection = 0;
                    IsShowingEndGame = true;
                    MainSaveData.SaveGame(this);
                    ProfileSaveData.SaveGame(this);
                    SoundEngin.restorvolume(ref gameTime);
                }
            }
        }
        /// <summary>
        /// Updates the in-game menu, or the forfeit dialog while ConfirmOveride is set.
        /// </summary>
        public void UpdateGameMenu(ref GameTime gameTime)
        {
            if (ConfirmOveride)
            {
                // Only the pad that chose Restart can answer the dialog with A or B. lastforfitpad
                // was primed when the dialog opened, so the press that chose Restart does not also
                // confirm.
                forfitpad = GamePad.GetState(forfitindex);
                if (kb.IsKeyDown(Keys.A) || forfitpad.Buttons.A == ButtonState.Pressed && lastforfitpad.Buttons.A == ButtonState.Released)
                {
                    // Confirming restarts the level and shows it complete at once. If pad one is
                    // holding A, player two is given the win; otherwise player one is.
                    CopyLevelEditorToLevel(ref gameTime);
                    LevelCompleate = true;
                    if (pad1.Buttons.A == ButtonState.Pressed)
                    {
                        Player2Won = true;
                        p2wins++;
                    }
                    else
                    {
                        Player1Won = true;
                        p1wins++;
                    }
                    ConfirmOveride = false;
                    // All current and last pad states become the confirming pad's state, so the
                    // held A is not a new press for the level-complete menu. Its cursor starts on
                    // Restart Level.
                    pad1 = forfitpad;
                    lastpad1 = pad1;
                    lastpad2 = pad1;
                    pad2 = pad1;
                    optselected = 2;
                }
                if (kb.IsKeyDown(Keys.B) || forfitpad.Buttons.B == ButtonState.Pressed && lastforfitpad.Buttons.B == ButtonState.Released)
                {
                    ConfirmOveride = false;
                }
                lastforfitpad = forfitpad;
            }
            else
            {
                Player1.StopSound();
                Player2.StopSound();
                // B on either pad, while held, closes the menu.
                if (pad1.Buttons.B == ButtonState.Pressed || pad2.Buttons.B == ButtonState.Pressed)
                {
                    InGameMenu = false;
                }
                if (kb.IsKeyDown(Keys.Up) && lastkb.IsKeyUp(Keys.Up) || pad1.ThumbSticks.Left.Y >= 0.8f && lastpad1.ThumbSticks.Left.Y < 0.8f || pad2.ThumbSticks.Left.Y >= 0.8f && lastpad2.ThumbSticks.Left.Y < 0.8f || pad1.DPad.Up == ButtonState.Pressed && lastpad1.DPad.Up == ButtonState.Released || pad2.DPad.Up == ButtonState.Pressed && lastpad2.DPad.Up == ButtonState.Released)
                {
                    if (optselected > 0) optselected--;
                }
                // After game over the cursor cannot rest on Resume and moves to Restart.
                if (Player1.GameOver)
                {
                    if (optselected == 0) optselected = 1;
                }
                if (kb.IsKeyDown(Keys.Down) && lastkb.IsKeyUp(Keys.Down) || pad1.ThumbSticks.Left.Y <= -0.8f && lastpad1.ThumbSticks.Left.Y > -0.8f || pad2.ThumbSticks.Left.Y <= -0.8f && lastpad2.ThumbSticks.Left.Y > -0.8f || pad1.DPad.Down == ButtonState.Pressed && lastpad1.DPad.Down == ButtonState.Released || pad2.DPad.Down == ButtonState.Pressed && lastpad2.DPad.Down == ButtonState.Released)
                {
                    if (optselected < 3) optselected++;
                }
                if (kb.IsKeyDown(Keys.Enter) && lastkb.IsKeyUp(Keys.Enter) || pad1.Buttons.A == ButtonState.Pressed && lastpad1.Buttons.A == ButtonState.Released || pad2.Buttons.A == ButtonState.Pressed && lastpad2.Buttons.A == ButtonState.Released)
                {
                    if (optselected == 0)
                    {
                        InGameMenu = false;
                    }
                    // With one player, Restart restarts at once. With two players it opens the
                    // forfeit dialog for whichever pad is holding A now. If neither is, for
                    // example after Enter, forfitindex keeps its previous value, which is player
                    // one until it is first set.
                    if (optselected == 1)
                    {
                        if (NumberOfPlayers == 1)
                            CopyLevelEditorToLevel(ref gameTime);
                        else
                        {
                            ConfirmOveride = true;
                            if (GamePad.GetState(PlayerOne).Buttons.A == ButtonState.Pressed)
                            {
                                forfitindex = PlayerOne;
                                lastforfitpad = GamePad.GetState(PlayerOne);
                            }
                            else
                            {
                                if (GamePad.GetState(PlayerTwo).Buttons.A == ButtonState.Pressed)
                                {
                                    forfitindex = PlayerTwo;
                                    lastforfitpad = GamePad.GetState(PlayerTwo);
                                }
                            }
                        }

                    }
                    // Toggling the tutorial restarts it from the first tip with the counter at 0,
                    // which begins its slide-in.
                    if (optselected == 2)
                    {
                        tutorialmode =! tutorialmode;
                        tutorial = 0;
                        tutorialfadeout = 0;
                    }
                    // Exit leaves play for the main menu and stores the current input as last, so
                    // the press does not carry over.
                    if (optselected == 3)
                    {
                        InGameMenu = false;
                        Gamemode = false;
                        lastpad1 = pad1;
                        lastkb = kb;
                        Menus.MenuLevel = 0;
                        Menus.CurrentSelection = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Draws the running level in one scaled batch, in this order: backdrop, tiles and exit
        /// markers, objects, players and drilling effects, turrets, HUD, tutorial panels, any open
        /// menu, messages and off-screen arrows.
        /// </summary>
        public void DrawGame(ref GameTime gameTime)
        {
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.BackToFront, SaveStateMode.None, ScalingMatrix);
            // The backdrop moves at half the camera's pace. In solo it uses half of player one's
            // Y; otherwise a quarter of the two Eggs' summed Y, which is half their average. Five
            // stacked copies cover the level's depth.
            if (NumberOfPlayers == 1)
                scroingbackdroploc = (Int32)(-Player1.pos.Y / 2);
            else
                scroingbackdroploc = (Int32)(-((Player1.Egg.pos.Y + Player2.Egg.pos.Y) / 4));
            spriteBatch.Draw(scrolingbackdrop, new Vector2(0, scroingbackdroploc + 640), Color.White);
            spriteBatch.Draw(scrolingbackdrop, new Vector2(0, scroingbackdroploc + 1280), Color.White);
            spriteBatch.Draw(scrolingbackdrop, new Vector2(0, scroingbackdroploc + 1920), Color.White);
            spriteBatch.Draw(scrolingbackdrop, new Vector2(0, scroingbackdroploc + 2540), Color.White);
            spriteBatch.Draw(scrolingbackdrop, new Vector2(0, scroingbackdroploc), Color.White);
            for (int i = 0; i < GameGloable.MaxHor; i++)
            {
                for (int j = 0; j < GameGloable.MaxVer; j++)
                {

                    if (Tiles[i, j] != null)
                    {
                        // The exit marker draws on the EndLoc row only above a solid tile that is
                        // not type 6, so none draws on the bottom row, which has no row below.
                        if (j == EndLoc / TileSize && j + 1 < GameGloable.MaxVer)
                        {
                            if (Tiles[i, j + 1].Exist && Tiles[i, j + 1].Type != 6)
                                EndTexture.Draw(gameTime, spriteBatch, new Vector2(i * TileSize, j * TileSize) - player1camera, Color.White);
                        }
                    }
                    if (Tiles[i, j].Exist && Tiles[i, j].Type != -1)
                    {
                        // Border columns are drawn twice more outward, at 50 and 100 pixels, so
                        // the edge walls fill the sides of the screen.
                        if (i == 0)
                        {
                            Tiles[i, j].sprite.Draw(gameTime, spriteBatch, new Vector2(i * TileSize - TileSize, j * TileSize) - player1camera, Color.White);
                            Tiles[i, j].sprite.Draw(gameTime, spriteBatch, new Vector2(i * TileSize - 100, j * TileSize) - player1camera, Color.White);
                        }
                        if (i == GameGloable.MaxHor - 1)
                        {
                            Tiles[i, j].sprite.Draw(gameTime, spriteBatch, new Vector2((i * TileSize) + TileSize, j * TileSize) - player1camera, Color.White);
                            Tiles[i, j].sprite.Draw(gameTime, spriteBatch, new Vector2((i * TileSize) + 100, j * TileSize) - player1camera, Color.White);
                        }
                        Tiles[i, j].sprite.Draw(gameTime, spriteBatch, new Vector2(i * TileSize, j * TileSize) - player1camera, Color.White);
                        // Tile solidity changes here in Draw: types 3 and 4 stop being solid when
                        // their animation reaches its last frame.
                        if (Tiles[i, j].Type == 3)
                        {
                            if(Tiles[i, j].sprite.curframe == Tiles[i, j].sprite.numberofframes - 1)
                            Tiles[i, j].Exist = false; 
                        }
                        if (Tiles[i, j].Type == 4)
                        {
                            if (Tiles[i, j].sprite.curframe == Tiles[i, j].sprite.numberofframes - 1)
                                Tiles[i, j].Exist = false;
                        }
                    }
                    else
                    {
                        // A missing type 4 tile is still drawn and becomes solid again once its
                        // frame is no longer the last one, so it keeps appearing and vanishing.
                        if (Tiles[i, j].Type == 4)
                        {
                            Tiles[i, j].sprite.Draw(gameTime, spriteBatch, new Vector2(i * TileSize, j * TileSize) - player1camera, Color.White);
                            if(Tiles[i,j].sprite.curframe != Tiles[i,j].sprite.numberofframes - 1)Tiles[i, j].Exist = true;
                        }
                    }
                }
            }

            for (int i = 0; i < NumberOfObjects; i++)
            {
                if (GameObjects[i] != null)
                    GameObjects[i].sprite.Draw(gameTime, spriteBatch, GameObjects[i].pos - player1camera, Color.White);
            }
            Player1.Draw(ref spriteBatch, gameTime, player1camera);
            // While a player drills, particles are emitted only when play is not paused. The beam
            // is drawn 40 pixels toward the side the player faces, and flipped when dir is false.
            if (Player1.isdrilling)
            {
                if (Player1.dir)
                {
                    if (!InGameMenu && !LevelCompleate)
                    {
                        LazerParticles1.SetAngles(-1f - MathHelper.PiOver4, -1f + MathHelper.PiOver4);
                        LazerParticles1.AddParticles(Player1.pos + new Vector2(69 - 1, 116 - 30));
                        TileParticals1.AddParticles(Player1.pos + new Vector2(88, 116));
                    }
                    Player1.Lazer.Draw(gameTime, spriteBatch, Player1.pos + new Vector2(40, 0) - player1camera, Color.White);
                }
                else
                {
                    if (!InGameMenu && !LevelCompleate)
                    {
                        LazerParticles1.SetAngles(-1f - MathHelper.PiOver2, -1f);
                        LazerParticles1.AddParticles(Player1.pos + new Vector2(-24, 116 - 30));
                        TileParticals1.AddParticles(Player1.pos + new Vector2(-24, 116));
                    }
                    Player1.Lazer.Draw(gameTime, spriteBatch, Player1.pos - new Vector2(40, 0) - player1camera, Color.White, SpriteEffects.FlipHorizontally);
                }
            }
            if (NumberOfPlayers == 2)
            {

                // Player two is drawn with the same shared camera and the same drilling rules,
                // using the second set of particle systems.
                Player2.Draw(ref spriteBatch, gameTime, player1camera);
                if (Player2.isdrilling)
                {
                    if (Player2.dir)
                    {
                        if (!InGameMenu && !LevelCompleate)
                        {
                            LazerParticles2.SetAngles(-1f - MathHelper.PiOver4, -1f + MathHelper.PiOver4);
                            LazerParticles2.AddParticles(Player2.pos + new Vector2(69 - 1, 116 - 30));
                            TileParticals2.AddParticles(Player2.pos + new Vector2(88, 116));
                        }
                        Player2.Lazer.Draw(gameTime, spriteBatch, Player2.pos + new Vector2(40, 0) - player1camera, Color.White);
                    }
                    else
                    {
                        if (!InGameMenu && !LevelCompleate)
                        {
                            LazerParticles2.SetAngles(-1f - MathHelper.PiOver2, -1f);
                            LazerParticles2.AddParticles(Player2.pos + new Vector2(-24, 116 - 30));
                            TileParticals2.AddParticles(Player2.pos + new Vector2(-24, 116));
                        }
                        Player2.Lazer.Draw(gameTime, spriteBatch, Player2.pos - new Vector2(40, 0) - player1camera, Color.White, SpriteEffects.FlipHorizontally);
                    }
                }
            }
            for (int i = 0; i < NumberOfTurrets; i++)
            {
                if (WaterTurrets[i]!= null)
                    WaterTurrets[i].Draw(ref gameTime, ref spriteBatch, ref player1camera);
            }
            // Credits show at the right in solo and in the centre in co-op; versus shows none.
            if (NumberOfPlayers == 1)
            {
                spriteBatch.DrawString(FontPack.DebugFontLarge, "Credits: " + Player1.score.ToString(), new Vector2(002 + 1000, 002 + 100), Color.Black);
                spriteBatch.DrawString(FontPack.DebugFontLarge, "Credits: " + Player1.score.ToString(), new Vector2(000 + 1000, 000 + 100), Color.White);
            }
            else if (CoOpMode)
            {
                spriteBatch.DrawString(FontPack.DebugFontLarge, "Credits: " + Player1.score.ToString(), new Vector2(002 + 550, 002 + 100), Color.Black);
                spriteBatch.DrawString(FontPack.DebugFontLarge, "Credits: " + Player1.score.ToString(), new Vector2(000 + 550, 000 + 100), Color.White);
            }
            // Each player's energy bar sits above their health bar: player one's on the left,
            // player two's on the right.
            if (NumberOfPlayers == 2)
            {
                DrawPerBar(new Vector2(980, 100), Player2.Energy, Player2.MaxEnergy, new Color(255, 161, 0, 128));
                DrawPerBar(new Vector2(980, 150), Player2.Hp, Player2.MaxHp, new Color(0, 0, 128, 128));
            }
            DrawPerBar(new Vector2(100, 100), Player1.Energy, Player1.MaxEnergy, new Color(255, 161, 0, 128));
            DrawPerBar(new Vector2(100, 150), Player1.Hp, Player1.MaxHp, new Color(0, 0, 128, 128));
            // Tutorial drawing follows tutorialfadeout. Above 0, the top panel fades with alpha
            // equal to the counter, and its text shows while the counter is above 50. At 255 the
            // prompt picture appears. Tutorial mode ends when the tip index reaches 10 or the tip
            // has no first line.
            if (tutorialmode)
            {
                if (tutorialfadeout > 0)
                {
                    if (tutorial >= 10 || Tutorials[0, tutorial] == null)
                    {
                        tutorialmode = false;
                    }
                    else
                    {
                        spriteBatch.Draw(Menus.TextBack, new Rectangle(270, 80, 740, 150), new Color(255, 255, 255, tutorialfadeout));
                        if (tutorialfadeout >= 255) spriteBatch.Draw(tutorialgui, new Vector2(610, 180), Color.White);
                        if (tutorialfadeout > 50)
                        {
                            for (int i = 0; i < 3; i++)
                            {
                                if (Tutorials[i, tutorial] != null) spriteBatch.DrawString(FontPack.DebugFont, Tutorials[i, tutorial], new Vector2(330, 000 + 100 + 20 * i), new Color(255, 255, 255, tutorialfadeout));

                            }
                        }
                    }
                }
                // The second panel slides with the counter: Y = -160 - 3 * counter. At -80 it sits
                // at Y 80, exactly over the fading panel. At 0 or more it is above the screen.
                spriteBatch.Draw(Menus.TextBack, new Rectangle(270, -160 - tutorialfadeout * 3, 740, 150), Color.White);
                for (int i = 0; i < 3; i++)
                {
                    if (Tutorials[i, tutorial] != null) spriteBatch.DrawString(FontPack.DebugFont, Tutorials[i, tutorial], new Vector2(330, 00 - 140 - tutorialfadeout * 3 + 20 * i), Color.White);

                }
            }
            // Menus are drawn into the same batch, over the game.
            if (InGameMenu)
                DrawGameMenu(ref gameTime);
            if (LevelCompleate)
                DrawLevelCompleate(ref gameTime);
            msg.Draw(ref spriteBatch,ref gameTime,ref FontPack);
            // In solo and co-op, an arrow marks a player whose screen Y is above 20 or below 700.
            // It is drawn at Y 60, or flipped at Y 640, and player two's arrow is green.
            if (NumberOfPlayers == 1 || CoOpMode)
            {
                if (Player1.pos.Y - player1camera.Y < 20)
                    spriteBatch.Draw(locarrow, new Vector2(Player1.pos.X - player1camera.X, 60), Color.White);
                if (Player1.pos.Y - player1camera.Y > 700)
                    spriteBatch.Draw(locarrow, new Rectangle((int)(Player1.pos.X - player1camera.X),640,locarrow.Width,locarrow.Height),null, Color.White,0f,Vector2.Zero ,SpriteEffects.FlipVertically,0);
                if (NumberOfPlayers == 2)
                {
                    if (Player2.pos.Y - player1camera.Y < 20)
                        spriteBatch.Draw(locarrow, new Vector2(Player2.pos.X - player1camera.X, 60), Color.Green);
                    if (Player2.pos.Y - player1camera.Y > 700)
                        spriteBatch.Draw(locarrow, new Rectangle((int)(Player2.pos.X - player1camera.X), 640, locarrow.Width, locarrow.Height),null, Color.Green, 0f, Vector2.Zero, SpriteEffects.FlipVertically, 0);
                }
            }
            // Versus uses the thresholds -30 and 680, with viewoffset added back to the player's
            // screen Y.
            if (NumberOfPlayers == 2 && !CoOpMode)
            {
                if (Player1.pos.Y - player1camera.Y+viewoffset < -30)
                    spriteBatch.Draw(locarrow, new Vector2(Player1.pos.X - player1camera.X, 60), Color.White);
                if (Player1.pos.Y - player1camera.Y+viewoffset > 680)
                    spriteBatch.Draw(locarrow, new Rectangle((int)(Player1.pos.X - player1camera.X), 640, locarrow.Width, locarrow.Height), null, Color.White, 0f, Vector2.Zero, SpriteEffects.FlipVertically, 0);
                if (Player2.pos.Y - player1camera.Y+viewoffset < -30)
                    spriteBatch.Draw(locarrow, new Vector2(Player2.pos.X - player1camera.X, 60), Color.Green);
                if (Player2.pos.Y - player1camera.Y+viewoffset > 680)
                    spriteBatch.Draw(locarrow, new Rectangle((int)(Player2.pos.X - player1camera.X), 640, locarrow.Width, locarrow.Height),null, Color.Green, 0f, Vector2.Zero, SpriteEffects.FlipVertically, 0);
            }
            spriteBatch.End();
        }
        /// <summary>
        /// Draws the tile-choice panel into the editor batch. Alpha comes from leveleditorfade
        /// clamped to 255, so 512 gives 255 and 100 gives 100.
        /// </summary>
        public void DrawLevelEdotorGui(ref GameTime gameTime)
        {
            byte panelalpha;
            if (leveleditorfade > 255) panelalpha = 255;
            else panelalpha = (byte)leveleditorfade;
            spriteBatch.Draw(Menus.TextBack, new Rectangle(0, 0, 350, 105), new Color(255, 255, 255, (int)panelalpha));
            spriteBatch.Draw(thumbstick, new Rectangle(280, TileSize, TileSize, TileSize), new Color(255, 255, 255, (int)panelalpha));
            spriteBatch.DrawString(FontPack.DebugFontLarge, "Tile: ", new Vector2(002 + 120, 002 + 55), new Color(0, 0, 0, (int)panelalpha));
            spriteBatch.DrawString(FontPack.DebugFontLarge, "Tile: ", new Vector2(000 + 120, 000 + 55), new Color(255, 255, 255, (int)panelalpha));
            TileIcons[CurrentTile].Draw(gameTime, spriteBatch, new Vector2(200, 50), new Color(255, 255, 255, (int)panelalpha));

        }
        /// <summary>
        /// Draws the template in one scaled batch. Solid cells use their type's icon and empty
        /// cells the grid. Then come objects, turrets, markers, the cursor centred on its position,
        /// the tile panel, any credits left from a test run, messages and the editor menu.
        /// </summary>
        public void Drawleveleditor(ref GameTime gameTime)
        {
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.BackToFront, SaveStateMode.None, ScalingMatrix);
            for (int i = 0; i < GameGloable.MaxHor; i++)
            {
                for (int j = 0; j < GameGloable.MaxVer; j++)
                {
                    if (LevelTiles[i, j].Exist) TileIcons[LevelTiles[i, j].Type].Draw(gameTime, spriteBatch, new Vector2(i * TileSize, j * TileSize) - leveleditorcamera, Color.White);
                    else spriteBatch.Draw(Grid, new Vector2(i * TileSize, j * TileSize) - leveleditorcamera, Color.White);
                }
            }
            for (int i = 0; i < NumberOfObjects; i++)
            {
                if (LevelGameObjects[i] != null)
                    LevelGameObjects[i].sprite.Draw(gameTime, spriteBatch, LevelGameObjects[i].pos - leveleditorcamera, Color.White);
            }
            for (int i = 0; i < NumberOfTurrets; i++)
            {
                if (WaterTurrets[i] != null)
                    WaterTurrets[i].Draw(ref gameTime, ref spriteBatch, ref leveleditorcamera);
            }
            if (player1hasstartloc)spriteBatch.Draw(player1icon, player1startloc - leveleditorcamera, Color.White);
            if (player2hasstartloc) spriteBatch.Draw(player2icon, player2startloc - leveleditorcamera, Color.White);
            // The exit marker is drawn at the left edge of the exit row.
            if (HasEndLoc) spriteBatch.Draw(LevelEndIcon, new Vector2(0, EndLoc) - leveleditorcamera, Color.White);
            spriteBatch.Draw(mouse.Cursor, mouse.pos - new Vector2(mouse.Cursor.Width / 2, mouse.Cursor.Height / 2) - leveleditorcamera, Color.White);
            
            DrawLevelEdotorGui(ref gameTime);
            if (Player1.score > 0)
            {
                spriteBatch.DrawString(FontPack.DebugFontLarge, "Credits: " + Player1.score, new Vector2(002 + 1000, 002 + 100), Color.Black);
                spriteBatch.DrawString(FontPack.DebugFontLarge, "Credits: " + Player1.score, new Vector2(000 + 1000, 000 + 100), Color.White);
            }
            msg.Draw(ref spriteBatch, ref gameTime,ref FontPack);
            if (InGameMenu)
                DrawLevelEditorMenu(ref gameTime);
            spriteBatch.End();
        }

        /// <summary>
        /// Draws the editor menu, or the clear-level dialog while ConfirmOveride is set, with the
        /// selected row in white.
        /// </summary>
        public void DrawLevelEditorMenu(ref GameTime gameTime)
        {
            if (ConfirmOveride)
            {
                spriteBatch.Draw(Menus.TextBack, new Rectangle(350, 200, 580, 200), Color.White);
                spriteBatch.DrawString(FontPack.DebugFont, "Warring! Any unsaved changes will be lost!", new Vector2(415, 220), Color.White);
                spriteBatch.DrawString(FontPack.DebugFont, "Proceed", new Vector2(415, 290), Color.White);
                spriteBatch.Draw(Menus.buttonA, new Vector2(540, 285), Color.White);
                spriteBatch.DrawString(FontPack.DebugFont, "Cancel", new Vector2(415, 340), Color.White);
                spriteBatch.Draw(Menus.buttonB, new Vector2(540, 335), Color.White);

            }
            else
            {
                spriteBatch.Draw(Menus.TextBack, new Rectangle(300, 60, 680, 610), Color.White);
                spriteBatch.DrawString(FontPack.DebugFontLarge, "Level Editor Menu", new Vector2(502, 82), Color.Black);
                spriteBatch.DrawString(FontPack.DebugFontLarge, "Level Editor Menu", new Vector2(500, 80), Color.White);
                spriteBatch.DrawString(FontPack.DebugFontLarge, "Level Number: " + SaveNumber.ToString(), new Vector2(502, 142), Color.Black);
                spriteBatch.DrawString(FontPack.DebugFontLarge, "Level Number: " + SaveNumber.ToString(), new Vector2(500, 140), Color.White);
                spriteBatch.DrawString(FontPack.DebugFont, "Use The Left And Right Sholders To Change Level Number", new Vector2(332, 182), Color.Black);
                spriteBatch.DrawString(FontPack.DebugFont, "Use The Left And Right Sholders To Change Level Number", new Vector2(330, 180), Color.White);
                // Rows -5 to -1 hold the settings and Clear Level, above Resume at 0, which
                // matches the cursor range in UpdateLevelEditorMenu.
                if (optselected == -5)
                {
                    if (CoOpMode) spriteBatch.DrawString(FontPack.DebugFontLarge, "Game Mode: Co-op", new Vector2(530, 210), Color.White);
                    else spriteBatch.DrawString(FontPack.DebugFontLarge, "Game Mode: Vs", new Vector2(530, 210), Color.White);
                }
                else
                {
                    if (CoOpMode) spriteBatch.DrawString(FontPack.DebugFontLarge, "Game Mode: Co-op", new Vector2(530, 210), Color.Orange);
                    else spriteBatch.DrawString(FontPack.DebugFontLarge, "Game Mode: Vs", new Vector2(530, 210), Color.Orange);
                }
                if (optselected == -4)
                {
                    if (CanInteractWithEggs) spriteBatch.DrawString(FontPack.DebugFontLarge, "Can Move Other Players box: On", new Vector2(400, 260), Color.White);
                    else spriteBatch.DrawString(FontPack.DebugFontLarge, "Can Move Other Players box: Off", new Vector2(400, 260), Color.White);
                }
                else
                {
                    if (CanInteractWithEggs) spriteBatch.DrawString(FontPack.DebugFontLarge, "Can Move Other Players box: On", new Vector2(400, 260), Color.Orange);
                    else spriteBatch.DrawString(FontPack.DebugFontLarge, "Can Move Other Players box: Off", new Vector2(400, 260), Color.Orange);
                }
                if (optselected == -3)
                {
                    if (CanInteractWithPlayer) spriteBatch.DrawString(FontPack.DebugFontLarge, "Can Interact With Other Player: On", new Vector2(390, 310), Color.White);
                    else spriteBatch.DrawString(FontPack.DebugFontLarge, "Can Interact With Other Player: Off", new Vector2(390, 310), Color.White);
                }
                else
                {
                    if (CanInteractWithPlayer) spriteBatch.DrawString(FontPack.DebugFontLarge, "Can Interact With Other Player: On", new Vector2(390, 310), Color.Orange);
                    else spriteBatch.DrawString(FontPack.DebugFontLarge, "Can Interact With Other Player: Off", new Vector2(390, 310), Color.Orange);
                }
                if (optselected == -2)
                    spriteBatch.DrawString(FontPack.DebugFontLarge, "Number Of Players: " + NumberOfPlayers.ToString(), new Vector2(480, 360), Color.White);
                else
                    spriteBatch.DrawString(FontPack.DebugFontLarge, "Number Of Players: " + NumberOfPlayers.ToString(), new Vector2(480, 360), Color.Orange);
                if (optselected == -1) spriteBatch.DrawString(FontPack.DebugFontLarge, "Clear Level", new Vector2(545, 410), Color.White);
                else spriteBatch.DrawString(FontPack.DebugFontLarge, "Clear Level", new Vector2(545, 410), Color.Orange);
                if (optselected == 0) spriteBatch.DrawString(FontPack.DebugFontLarge, "Resume", new Vector2(570, 460), Color.White);
                else spriteBatch.DrawString(FontPack.DebugFontLarge, "Resume", new Vector2(570, 460), Color.Orange);
                if (optselected == 1) spriteBatch.DrawString(FontPack.DebugFontLarge, "Save", new Vector2(590, 510), Color.White);
                else spriteBatch.DrawString(FontPack.DebugFontLarge, "Save", new Vector2(590, 510), Color.Orange);
                if (optselected == 2) spriteBatch.DrawString(FontPack.DebugFontLarge, "Load", new Vector2(585, 560), Color.White);
                else spriteBatch.DrawString(FontPack.DebugFontLarge, "Load", new Vector2(585, 560), Color.Orange);
                if (optselected == 3) spriteBatch.DrawString(FontPack.DebugFontLarge, "Return To Main Menu", new Vector2(480, 610), Color.White);
                else spriteBatch.DrawString(FontPack.DebugFontLarge, "Return To Main Menu", new Vector2(480, 610), Color.Orange);
            }
        }

        /// <summary>
        /// Updates the editor menu, or the clear-level dialog while ConfirmOveride is set. Answers
        /// come from pad one or the A and B keys.
        /// </summary>
        public void UpdateLevelEditorMenu(ref GameTime gameTime)
        {
            if (ConfirmOveride)
            {
                // Confirming Clear Level reloads the blank level, drops all markers, closes the
                // menu and clears the test score.
                if (kb.IsKeyDown(Keys.A) || pad1.Buttons.A == ButtonState.Pressed && lastpad1.Buttons.A == ButtonState.Released)
                {
                    SavingSystem.Load("Content\\levels\\blanklevel", ref GameGloable, ref LevelTiles, ref LevelGameObjects, ref NumberOfObjects, ref player1startloc, false, StorageDevices.MainDevice, TileIcons, Content, ref EndLoc, ref WaterTurrets, ref NumberOfTurrets, ref player2startloc, this);
                    player1hasstartloc = false;
                    player2hasstartloc = false;
                    HasEndLoc = false;
                    ConfirmOveride = false;
                    InGameMenu = false;
                    Player1.score = 0;
                }
                if (kb.IsKeyDown(Keys.B) || pad1.Buttons.B == ButtonState.Pressed && lastpad1.Buttons.B == ButtonState.Released)
                {
                    ConfirmOveride = false;
                }
            }
            else
            {
                Player1.StopSound();
                Player2.StopSound();
                // B closes the menu. Both right-button states are set to Pressed, which the
                // editor's right-click test (pressed now, released before) does not count as a new
                // press.
                if (pad1.Buttons.B == ButtonState.Pressed || pad2.Buttons.B == ButtonState.Pressed)
                {
                    InGameMenu = false;
                    lastpad1 = pad1;
                    mouse.lasrb = ButtonState.Pressed;
                    mouse.rb = ButtonState.Pressed;
                }
                // The cursor moves between -5 and 3 with the arrow keys, the D-pad or the left
                // stick crossing 0.8 on pad one.
                if (kb.IsKeyDown(Keys.Up) && lastkb.IsKeyUp(Keys.Up) || pad1.ThumbSticks.Left.Y >= 0.8f && lastpad1.ThumbSticks.Left.Y < 0.8f || pad1.DPad.Up == ButtonState.Pressed && lastpad1.DPad.Up == ButtonState.Released)
                {
                    if (optselected > -5) optselected--;
                }
                if (kb.IsKeyDown(Keys.Down) && lastkb.IsKeyUp(Keys.Down) || pad1.ThumbSticks.Left.Y <= -0.8f && lastpad1.ThumbSticks.Left.Y > -0.8f || pad1.DPad.Down == ButtonState.Pressed && lastpad1.DPad.Down == ButtonState.Released)
                {
                    if (optselected < 3) optselected++;
                }
                // The shoulders or arrow keys step SaveNumber within 0 to 156 and clear the test
                // score. Both need the matching shoulder to have been up on the last frame.
                if (kb.IsKeyDown(Keys.Left) && lastkb.IsKeyUp(Keys.Left) || pad1.Buttons.LeftShoulder == ButtonState.Pressed)
                    if (lastpad1.Buttons.LeftShoulder == ButtonState.Released)
                    {
                        if (SaveNumber > 0)
                        {
                            SaveNumber--;
                            Player1.score = 0;
                        }
                    }
                if (kb.IsKeyDown(Keys.Right) && lastkb.IsKeyUp(Keys.Right) || pad1.Buttons.RightShoulder == ButtonState.Pressed)
                    if (lastpad1.Buttons.RightShoulder == ButtonState.Released)
                    {
                        if (SaveNumber < 156)
                        {
                            SaveNumber++;
                            Player1.score = 0;
                        }
                    }
                if (kb.IsKeyDown(Keys.Enter) && lastkb.IsKeyUp(Keys.Enter) || pad1.Buttons.A == ButtonState.Pressed && lastpad1.Buttons.A == ButtonState.Released)
                {
                    if (optselected == -5)
                    {
                        CoOpMode = !CoOpMode;
                    }
                    if (optselected == -4)
                    {
                        CanInteractWithEggs = !CanInteractWithEggs;
                    }
                    if (optselected == -3)
                    {
                        CanInteractWithPlayer = !CanInteractWithPlayer;
                    }
                    // Toggles between one and two players.
                    if (optselected == -2)
                    {
                        if (NumberOfPlayers == 1) NumberOfPlayers = 2;
                        else NumberOfPlayers = 1;
                    }
                    if (optselected == -1) ConfirmOveride = true;
                    if (optselected == 0) InGameMenu = false;
                    // Save writes test<SaveNumber>.xml to the chosen storage device and closes the
                    // menu.
                    if (optselected == 1)
                    {
                        SavingSystem.Save("test" + SaveNumber.ToString() + ".xml", ref GameGloable, ref LevelTiles, ref LevelGameObjects, ref NumberOfObjects, ref player1startloc, true, StorageDevices.MainDevice, ref EndLoc, WaterTurrets, NumberOfTurrets, player2startloc);
                        msg.WriteMsg("Save Successful",
                            new Vector2(520, 100), gameTime);
                        InGameMenu = false;
                    }
                    // Load sets each start flag from whether its position is non-zero. It sets the
                    // exit flag when EndLoc is positive and otherwise leaves it as it was. It also
                    // clears the test score.
                    if (optselected == 2)
                    {
                        SavingSystem.Load("test" + SaveNumber.ToString() + ".xml", ref GameGloable, ref LevelTiles, ref LevelGameObjects, ref NumberOfObjects, ref player1startloc, true, StorageDevices.MainDevice, TileIcons, Content, ref EndLoc, ref WaterTurrets, ref NumberOfTurrets, ref player2startloc, this);
                        if (player1startloc != Vector2.Zero)
                            player1hasstartloc = true;
                        else
                            player1hasstartloc = false;
                        if (player2startloc != Vector2.Zero)
                            player2hasstartloc = true;
                        else
                            player2hasstartloc = false;
                        if (EndLoc > 0) HasEndLoc = true;
                        msg.WriteMsg("Load Successful", new Vector2(520, 100), gameTime);
                        InGameMenu = false;
                        Player1.score = 0;
                    }
                    // Return To Main Menu leaves both editor and play and stores current input as
                    // last, so the press does not reach the menus.
                    if (optselected == 3)
                    {
                        InGameMenu = false;
                        Leveleditormode = false;
                        Gamemode = false;
                        optselected = 0;
                        lastkb = kb;
                        lastpad1 = pad1;
                    }
                }
            }
        }
        /// <summary>
        /// Draws the tile-safe-area guide in black at the origin into a batch that is already
        /// begun.
        /// </summary>
        public void DrawDebug()
        {
            spriteBatch.Draw(TileSafeArea, new Vector2(0, 0), Color.Black);
        }
        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Mirrors the screen choice in Update. The device prompt and cannot-buy picture use an
            // unscaled batch stretched to the viewport; other screens open their own scaled
            // batches. Afterwards the saving and loading pictures and the end-game screen are
            // drawn on top, and base.Draw draws the particle components.
            GraphicsDevice.Clear(Color.CornflowerBlue);
            if (DeviceOveride)
            {
                spriteBatch.Begin();
                spriteBatch.Draw(GetDeviceTexture,viewport,Color.White);
                spriteBatch.End();
            }
            else if (CanNotBuyOveride)
            {
                spriteBatch.Begin();
                spriteBatch.Draw(cannotbuygame, viewport, Color.White);
                spriteBatch.End();
            }
            else
            {
                if (ShowIntro)
                {
                    DrawPlayerIntro(ref gameTime);
                }
                else
                {
                    if (Gamemode)
                        DrawGame(ref gameTime);
                    if (Leveleditormode && !Gamemode)
                        Drawleveleditor(ref gameTime);
                    if (!Leveleditormode && !Gamemode)
                        Menus.Draw(ref spriteBatch, ref ScalingMatrix, ref FontPack);
                }
                
            }
            // The saving and loading pictures show while a request is queued, which lasts at least
            // until the next Update.
            if (saving == 0)
            {
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.BackToFront, SaveStateMode.None, ScalingMatrix);
                spriteBatch.Draw(Menus.savingtexture,new Vector2(500,300),Color.White);
                spriteBatch.End();
            }
            if (loading == 0)
            {
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.BackToFront, SaveStateMode.None, ScalingMatrix);
                spriteBatch.Draw(Menus.loadingtexture, new Vector2(500, 300), Color.White);
                spriteBatch.End();
            }
            if (IsShowingEndGame)
            {
                DrawEndGame();
            }
            base.Draw(gameTime);
        }
        /// <summary>
        /// Draws the outline, then the bar cropped, not stretched, to amount/maxamount times 200
        /// pixels. For example, 30 energy out of 120 gives a 50-pixel bar.
        /// </summary>
        public void DrawPerBar(Vector2 pos, float amount, float maxamount, Color col)
        {
            spriteBatch.Draw(PerBarOutlign, pos, Color.White);
            spriteBatch.Draw(PerBar, new Rectangle((int)pos.X, (int)pos.Y, (int)((amount / maxamount) * 200), PerBar.Height), new Rectangle(0, 0, (int)((amount / maxamount) * 200), PerBar.Height), col);
        }
        /// <summary>
        /// Resets profile state when player one signs out: menu level -1, personal bests cleared,
        /// music 7 and effects 10, tutorial on from the first tip, AutoRun on, full rumble and
        /// level 0. Clearing Player1.name stops Update from queuing a load until a new name is set.
        /// </summary>
        public void HandleSignOut()
        {
            Menus.MenuLevel = -1;
            for (int i = 0; i < NumberOfLevels; i++) Player1.Pbestscore[i] = 0;
            Gamemode = false;
            Leveleditormode = false;
            SoundEngin.MusicLevel = 7;
            SoundEngin.EffectLevel = 10;
            tutorialmode = true;
            HasShowenEndGame = false;
            AutoRun = true;
            RumbleLevel = 1;
            tutorial = 0;
            Menus.CurrentLevelSelected = 0;
            Player1.name = null;
        }
        /// <summary>
        /// Returns to menu level 0 and opens the sign-in guide if player one is not signed in and
        /// no guide is showing. It then asks for a storage device and takes the gamertag as
        /// Player1.name once signed in. That name, with a ready device, lets Update queue the
        /// profile load.
        /// </summary>
        public void HandleSingIn(ref GameTime gameTime)
        {
            Menus.MenuLevel = 0;
            if (!Guide.IsVisible)
            {
                if (Gamer.SignedInGamers[PlayerOne] == null)
                    Guide.ShowSignIn(1, false);
            }
            StorageDevices.getdevice(gameTime,PlayerOne);
            if (Gamer.SignedInGamers[PlayerOne] != null)
                Player1.name = Gamer.SignedInGamers[PlayerOne].Gamertag;
        }
        /// <summary>
        /// Opens the marketplace only for a gamer who is signed in to Live and allowed to purchase
        /// content. Otherwise the cannot-buy notice takes over the screen.
        /// </summary>
        public void HandleBuyGame(ref PlayerIndex curindex)
        {
            if (Gamer.SignedInGamers[curindex] != null && Gamer.SignedInGamers[curindex].IsSignedInToLive && Gamer.SignedInGamers[curindex].Privileges.AllowPurchaseContent)
            {
                Guide.ShowMarketplace(curindex);
                Menus.ExitReq = false;
                Menus.BuyReq = false;
            }
            else
                CanNotBuyOveride = true;
        }
        /// <summary>
        /// Runs the sign-out reset only when not already at menu level -1, so it happens once per
        /// sign-out.
        /// </summary>
        private void CheckPlayerProfile()
        {
            if (Menus.MenuLevel != -1)
            {
                if (Gamer.SignedInGamers[PlayerOne] == null)
                    HandleSignOut();
            }
        }
        /// <summary>
        /// Fills tips 0 to 9, one to three lines each. Column 10 stays empty.
        /// </summary>
        private void SetTutorials()
        {
            Tutorials[0, 0] = "You can move around by using the Left Thumbstick.";
            Tutorials[0, 1] = "Hold down the Left Trigger to slow your movement down.";
            Tutorials[1, 1] = "This will allow you to drop boxes into holes, otherwise";
            Tutorials[2, 1] = "you will push them past the hole!";
            Tutorials[0, 2] = "Move your view up and down using the Right Thumbstick.";
            Tutorials[0, 3] = "To jump press the A button.";
            Tutorials[0, 4] = "Hold down the Right Trigger to fly.";
            Tutorials[0, 5] = "You will see two bars in the top left corner. The top one is";
            Tutorials[1, 5] = "your Energy. You need Energy to fly. The bottom one is your";
            Tutorials[2, 5] = "Health. When this runs out it's game over.";
            Tutorials[0, 6] = "You can drill through dark blue tiles. Press X to drill.";
            Tutorials[0, 7] = "Under your box you will see a flashing white line.";
            Tutorials[1, 7] = "This is how far your box can drop without breaking.";
            Tutorials[0, 8] = "To complete the level you must get your box to an";
            Tutorials[1, 8] = "end location in the level, usually located at the bottom of";
            Tutorials[2, 8] = "the level.";
            Tutorials[0, 9] = "Now you know enough to work your way around the levels.";
            Tutorials[1, 9] = "Enjoy playing the game.";
        }
        /// <summary>
        /// Draws the menu backdrop and then the end-game picture in their own scaled batch, after
        /// anything else drawn this frame.
        /// </summary>
        private void DrawEndGame()
        {
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.BackToFront, SaveStateMode.None, ScalingMatrix);
            spriteBatch.Draw(Menus.MenuBackDrop, Vector2.Zero,Color.White);
            spriteBatch.Draw(EndGameTexture,Vector2.Zero, Color.White);
            spriteBatch.End();
        }
        /// <summary>
        /// Reads its own input because Update skips normal input while the end-game screen shows. A
        /// fresh Enter or A closes it.
        /// </summary>
        private void UpdateEndGame()
        {
            pad1 = GamePad.GetState(PlayerOne);
            kb = Keyboard.GetState();
            if (kb.IsKeyDown(Keys.Enter) && lastkb.IsKeyUp(Keys.Enter) || pad1.Buttons.A == ButtonState.Pressed && lastpad1.Buttons.A == ButtonState.Released)
                IsShowingEndGame = false;
            lastpad1 = pad1;
            lastkb = kb;
        }

        /// <summary>
        /// Loads the intro assets and builds the timeline. Thrusts run from 1400 to 4400, 4900 to
        /// 5400 and 5750 to 8750 ms. Moves run right from 1000 to 2000 and 6000 to 7550 ms, and
        /// left from 3800 to 4050 and 4400 to 4650 ms. Player one starts off screen at X -200.
        /// </summary>
        private void SetPlayerAnimateData()
        {
            Zalnetologo = Content.Load<Texture2D>("imgs\\gui\\zalneto");
            CoolSound = Content.Load<SoundEffect>("audio\\effects\\coolsound");
            Player1.pos = new Vector2(-200, 200);
            Player1.Egg.pos.X = -100;
            thrusts[tpointer] = new PlayerScript(0, 1400, 3000,ref tpointer);
            thrusts[tpointer] = new PlayerScript(0, 4900, 500,ref tpointer);
            thrusts[tpointer] = new PlayerScript(0, 5750, 3000,ref tpointer);
            Movements[mpointer] = new PlayerScript(2, 1000, 1000,ref mpointer);
            Movements[mpointer] = new PlayerScript(1, 3800, 250,ref mpointer);
            Movements[mpointer] = new PlayerScript(1, 4400, 250,ref mpointer);
            Movements[mpointer] = new PlayerScript(2, 6000, 1550,ref mpointer);
        }
        /// <summary>
        /// Plays the intro against total game time and ends it after 10 seconds or when skipped.
        /// Music is set to level 7 after the first 100 ms.
        /// </summary>
        private void AnimatePlayerIntro(ref GameTime gameTime)
        {
            if (gameTime.TotalGameTime.TotalMilliseconds > 100)
                SoundEngin.MusicLevel = 7;
            kb = Keyboard.GetState();
            // The loop checks pads one and two, since it stops before PlayerIndex.Three. Start on
            // either, or Enter, skips the intro.
            for (PlayerIndex i = PlayerIndex.One; i < PlayerIndex.Three; i++)
                if (GamePad.GetState(i).Buttons.Start == ButtonState.Pressed || kb.IsKeyDown(Keys.Enter))
                    ShowIntro = false;

            // From one second on, movement flags are cleared each frame and every timeline entry
            // is applied whose window contains the current time, strictly after its start and
            // before its end. Action 0 thrusts, 1 moves left and 2 moves right. The sound plays
            // once after 5.5 seconds.
            if (gameTime.TotalGameTime.TotalMilliseconds >= 1000)
            {
                Player1.ismoveingleft = false;
                Player1.ismoveingright = false;
                if (gameTime.TotalGameTime.TotalMilliseconds > 5500)
                {
                    if (!haveplayedcoolsound)
                    {
                        CoolSound.Play(SoundEngin.EffectLevel / 10f);
                        haveplayedcoolsound = true;
                    }
                }
                if (gameTime.TotalGameTime.TotalMilliseconds > 10000)
                {
                    ShowIntro = false;
                }
                for (int i = 0; i < tpointer; i++)
                {
                    if (thrusts[i].starttime < gameTime.TotalGameTime.TotalMilliseconds && thrusts[i].starttime + thrusts[i].lenght > gameTime.TotalGameTime.TotalMilliseconds)
                    {
                        if (thrusts[i].action == 0) Player1.AThrust();
                    }
                }

                for (int i = 0; i < mpointer; i++)
                {
                    if (Movements[i].starttime < gameTime.TotalGameTime.TotalMilliseconds && Movements[i].starttime + Movements[i].lenght > gameTime.TotalGameTime.TotalMilliseconds)
                    {
                        if (Movements[i].action == 1) Player1.AMoveLeft();
                        if (Movements[i].action == 2) Player1.AMoveRight();
                    }
                }
                // AUpdate advances player one for the intro on every frame after the first second.
                Player1.AUpdate(ref gameTime);
            }
        }
        /// <summary>
        /// Draws the logo and player one in one scaled batch, using the game camera.
        /// </summary>
        private void DrawPlayerIntro(ref GameTime gameTime)
        {
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.BackToFront, SaveStateMode.None, ScalingMatrix);
                spriteBatch.Draw(Zalnetologo, Vector2.Zero, Color.White);
                Player1.Draw(ref spriteBatch, gameTime, player1camera);
            spriteBatch.End();
        }
}
}
