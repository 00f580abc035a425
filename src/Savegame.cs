/*
 * Persists two records as XML through XmlSerializer: per-level best scores with names in one
 * shared container, and a player's personal bests plus option settings in a container named after
 * that player. Each record's constructor snapshots fields from the Game1 instance; SaveGame writes
 * that snapshot, and LoadGame reads the file back and copies its fields onto Game1. When the file
 * does not exist, LoadGame writes a fresh one from current state instead. XboxMouse turns either
 * the PC mouse or a gamepad into a cursor position and button states.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.GamerServices;

namespace Robot
{
    /// <summary>
    /// XmlSerializer ignores this attribute and writes public fields by name, so renaming a field
    /// changes its XML element and files written before the rename no longer fill it.
    /// </summary>
    [Serializable]
    public struct maingamesave
    {
        public float Version;
        //Start Menu Options
        public int[] BestScores;
        public string[] BestNames;

        /// <summary>
        /// Fills new arrays element by element, so later changes to LevelScores or LevelScoresName
        /// in Game1 do not alter this snapshot.
        /// </summary>
        public maingamesave(Game1 Parent)
        {
            Version = Parent.GameGloable.Version;
            //Start Menu Options
            BestScores = new int[Game1.NumberOfLevels];
            BestNames = new string[Game1.NumberOfLevels];
            for (int i = 0; i < Game1.NumberOfLevels; i++)
            {
                BestScores[i] = Parent.LevelScores[i];
                BestNames[i] = Parent.LevelScoresName[i];
            }
        }

        /// <summary>
        /// Saves the game to disk
        /// </summary>
        public void SaveGame(Game1 Parent)
        {
            // The receiver's own fields are ignored; a fresh snapshot of Parent is always written,
            // so this can be called on a default instance.
            maingamesave SaveData = new maingamesave(Parent);

            //Make an arbitrarty location
            StorageContainer container =
                Parent.StorageDevices.MainDevice.OpenContainer("Robot");

            //Path to file
            string filename = Path.Combine(container.Path, "savegame.sav");
            // FileMode.Create replaces any earlier save file of this name.
            FileStream stream = File.Open(filename, FileMode.Create);
            try
            {
                //Searilize to XML
                XmlSerializer serializer = new XmlSerializer(typeof(maingamesave));
                serializer.Serialize(stream, SaveData);
            }
            finally
            {
                // The stream is closed before the container is disposed, so the file is complete
                // when the container is released.
                stream.Close();

                // The container is disposed as soon as writing ends, or fails.
                container.Dispose();
            }
        }
        public void LoadGame(Game1 Parent)//Loads the game
        {
            // A default value has null arrays; it is replaced only when Deserialize succeeds.
            maingamesave LoadData = new maingamesave();

            StorageContainer container = Parent.StorageDevices.MainDevice.OpenContainer("Robot");

            //Path to file
            string filename = Path.Combine(container.Path, "savegame.sav");
            // A missing file is treated as a first run: the else branch writes the current scores
            // as the new save.
            if (File.Exists(filename))
            {
                FileStream stream = File.Open(filename, FileMode.Open);
                try
                {
                    //Deserialize
                    XmlSerializer serializer = new XmlSerializer(typeof(maingamesave));
                    // With XmlResolver set to null the reader does not fetch external DTDs or
                    // entities referenced by the file.
                    LoadData = (maingamesave)serializer.Deserialize(XmlReader.Create(stream, new XmlReaderSettings { XmlResolver = null }));

                    // The loaded version overwrites GameGloable.Version directly; it is not
                    // compared with the running version.
                    Parent.GameGloable.Version = LoadData.Version;

                    //Start Menu Options
                    for (int i = 0; i < Game1.NumberOfLevels; i++)
                    {
                        // A file whose arrays hold fewer than 30 entries throws here; the stream
                        // and container are still closed below.
                        Parent.LevelScores[i] = LoadData.BestScores[i];
                        Parent.LevelScoresName[i] = LoadData.BestNames[i];
                    }
                }
                finally
                {
                    stream.Close();
                    container.Dispose();
                }
            }
            else
            {
                // This handle is released before SaveGame, which opens the same container again by
                // itself.
                container.Dispose();
                SaveGame(Parent);
            }
        }

    }
    [Serializable]
    public struct SaveGameData
    {
        public float version;
        public int[] pbscores;
        //Options
        public int musiclevel;
        public int soundeffectslevel;
        public float rumbleon;
        public bool tutorialmode;
        public bool autorun;
        public bool HaveCompleated;

        public SaveGameData(Game1 Parent)
        {
            version = Parent.GameGloable.Version;
            pbscores = new int[Game1.NumberOfLevels];
            for (int i = 0; i < Game1.NumberOfLevels; i++) pbscores[i] = Parent.Player1.Pbestscore[i];

            musiclevel = Parent.SoundEngin.MusicLevel;
            soundeffectslevel = Parent.SoundEngin.EffectLevel;
            rumbleon = Parent.RumbleLevel;

            tutorialmode = Parent.tutorialmode;
            autorun = Parent.AutoRun;
            HaveCompleated = Parent.HasShowenEndGame;
        }

        /// <summary>
        /// Saves the game to disk
        /// </summary>
        public void SaveGame(Game1 Parent)
        {
            // The container is named after Player1.name, so each player keeps separate option and
            // best-score files, unlike the single shared container used by maingamesave.
            SaveGameData SaveData = new SaveGameData(Parent);

            //Make an arbitrarty location
            StorageContainer container =
                Parent.StorageDevices.MainDevice.OpenContainer(Parent.Player1.name);

            //Path to file
            string filename = Path.Combine(container.Path, "v1savegame.sav");
            FileStream stream = File.Open(filename, FileMode.Create);
            try
            {
                //Searilize to XML
                XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
                serializer.Serialize(stream, SaveData);
            }
            finally
            {
                stream.Close();

                container.Dispose();
            }
        }
        public void LoadGame(Game1 Parent)//Loads the game
        {
            SaveGameData LoadData = new SaveGameData();

            StorageContainer container = Parent.StorageDevices.MainDevice.OpenContainer(Parent.Player1.name);

            string filename = Path.Combine(container.Path, "v1savegame.sav");
            if (File.Exists(filename))
            {
                //Path to file
                FileStream stream = File.Open(filename, FileMode.Open);
                try
                {
                    //Deserialize
                    XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
                    LoadData = (SaveGameData)serializer.Deserialize(XmlReader.Create(stream, new XmlReaderSettings { XmlResolver = null }));

                    Parent.GameGloable.Version = LoadData.version;

                    // pbscores in the file must hold at least NumberOfLevels entries or this
                    // indexing throws; the finally block still releases the stream and container.
                    for (int i = 0; i < Game1.NumberOfLevels; i++) Parent.Player1.Pbestscore[i] = LoadData.pbscores[i];

                    // Sound levels, rumble and flags are assigned straight from the file without
                    // range checks.
                    Parent.SoundEngin.MusicLevel = LoadData.musiclevel;
                    Parent.SoundEngin.EffectLevel = LoadData.soundeffectslevel;
                    Parent.RumbleLevel = LoadData.rumbleon;

                    Parent.tutorialmode = LoadData.tutorialmode;
                    Parent.AutoRun = LoadData.autorun;
                    Parent.HasShowenEndGame = LoadData.HaveCompleated;
                }
                finally
                {
                    stream.Close();
                    container.Dispose();
                }
            }
            else
            {
                container.Dispose();
                SaveGame(Parent);
            }
        }
    }

    /// <summary>
    /// Xbox Mouse pull all input data on xbox mouse
    /// </summary>
    public class XboxMouse
    {
        public ButtonState lb, rb; //Mouse button states
        public ButtonState laslb, lasrb; //Mouse Laste frame button states

        /// <summary>
        /// Both wheel values change only on the PC path; while a pad is connected they keep their
        /// last values.
        /// </summary>
        public int lastwheelstate, wheelstate;

        public Vector2 pos; //Mouse cord
        public Texture2D Cursor;

        MouseState Pcmouse; //Mouse State on PC


        //setups to mouse input comfortable for all systems
        public XboxMouse(ContentManager Content)
        {
            Cursor = Content.Load<Texture2D>("imgs\\GUI\\Cursor");
            // Starting point for the pad path, which moves the cursor from here by stick input.
            pos = new Vector2(400, 300);
        }

        /// <summary>
        /// Updates Mouse data
        /// </summary>
        public void Update(ref GamePadState pad, ref Vector2 cam)
        {
            // Last frame's buttons are saved first, so a press shows up as lb Pressed while laslb
            // is still Released.
            laslb = lb;
            lasrb = rb;
            if (pad.IsConnected == false)
            {
                Pcmouse = Mouse.GetState();
                // Adding the camera offset turns window coordinates into world coordinates: mouse
                // (100, 50) with cam (400, 0) gives pos (500, 50).
                pos = new Vector2(Pcmouse.X, Pcmouse.Y) + cam;
                lb = Pcmouse.LeftButton;
                rb = Pcmouse.RightButton;
                lastwheelstate = wheelstate;
                wheelstate = Pcmouse.ScrollWheelValue;
            }
            else
            {
                lb = pad.Buttons.X;
                rb = pad.Buttons.B;
                // Stick Y is negated because stick up is positive while screen Y grows downward;
                // full tilt moves 10 units per Update, with no clamping and no camera offset.
                pos += new Vector2(pad.ThumbSticks.Left.X * 10, pad.ThumbSticks.Left.Y * -10);
            }
        }
    }
}
