/*
 * Saves and loads a level as XML. Datuma flattens the tile grid into parallel arrays and adds
 * object ids and positions, turret positions, two start locations, an end location and a version.
 * Save builds a Datuma from live game state and serializes it into the "Levels" storage container.
 * Load deserializes one and writes its values back through ref parameters, recreating objects and
 * turrets from content. Both sides walk the grid with i outer and y inner, so the flat indices
 * line up.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Robot
{
    /// <summary>
    /// The serialized snapshot of one level; each array is read back by index in the same order it
    /// was filled.
    /// </summary>
    [Serializable]
    public struct Datuma
    {
        public int[] TilesType;
        public bool[] TilesExist;
        public int[] ObjectId;
        public Vector2[] ObjectPos;
        public int NumberOfObjects;
        public Vector2[] TurretsPos;
        public int NumberOfTurrets;
        public Vector2 StartLocation;
        public Vector2 StartLocation2;
        public int EndLoc;
        public float FileVersion;

        public Datuma(ref TileClass[,] InTiles, GloableClass GameGloable, ref ObjectClass[] InObject, ref int numberofobjs, ref Vector2 startloc, ref int theendloc, int numberofturrets, ref TurretClass[] turrets, ref Vector2 p2startloc)
        {
            TilesType = new int[GameGloable.MaxHor * GameGloable.MaxVer];
            TilesExist = new bool[GameGloable.MaxHor * GameGloable.MaxVer];
            // Tiles are stored column by column, so tile (i, y) ends up at i * MaxVer + y; with
            // MaxVer 20, tile (2, 3) lands at index 43.
            int tileindex = 0;
            for (int i = 0; i < GameGloable.MaxHor; i++)
            {
                for (int y = 0; y < GameGloable.MaxVer; y++)
                {
                    TilesType[tileindex] = InTiles[i, y].Type;
                    TilesExist[tileindex] = InTiles[i, y].Exist;
                    tileindex++;
                }
            }

            EndLoc = theendloc;
            

            NumberOfObjects = numberofobjs;
            // Sized to MaxObjects whatever the count; a null slot keeps id 0 and position
            // Vector2.Zero, which Load reads as an empty slot.
            ObjectId = new int[GameGloable.MaxObjects];
            ObjectPos = new Vector2[GameGloable.MaxObjects];
            for (int i = 0; i < NumberOfObjects; i++)
            {
                if (InObject[i] != null)
                {
                    ObjectId[i] = InObject[i].id;
                    ObjectPos[i] = InObject[i].pos;
                }
            }

            FileVersion = GameGloable.Version;

            StartLocation = startloc;
            StartLocation2 = p2startloc;

            NumberOfTurrets = numberofturrets;
            // Sized to Game1.MaxWaterTurrets; only the first numberofturrets entries are filled.
            TurretsPos = new Vector2[Game1.MaxWaterTurrets];
            for (int i = 0; i < numberofturrets; i++)
            {
                if (turrets[i] != null)
                {
                    TurretsPos[i] = turrets[i].pos;
                }
            }
        }
    }
    [Serializable]
    public class LevelData
    {
        public Datuma Level;

        public LevelData(ref Datuma indata)
        {
            Level = indata;
        }

        /// <summary>
        /// Does nothing when file is null; otherwise it overwrites tiles, objects, turrets, start
        /// and end locations and the version in place.
        /// </summary>
        public void Load(String file, ref GloableClass GameGloable, ref TileClass[,] Tiles, ref ObjectClass[] InObject, ref int numberofobjs, ref Vector2 startloc, bool loadfromstoragedevice, StorageDevice device, AnimatedTexture2D[] tileicons, ContentManager Content, ref int theendloc, ref TurretClass[] turrets, ref int numberofturrets, ref Vector2 p2startloc, Game1 theparent)
        {
            if (file != null)
            {
                StorageContainer container = null;
                String path;
                // A storage container is opened only when a device is given and loading from it is
                // requested.
                if (device != null && loadfromstoragedevice)
                    container = device.OpenContainer("Levels");

                // With no device to open, the file is looked for in the title folder instead.
                if (container != null)
                {
                    path = Path.Combine(container.Path, file);
                }
                else
                    path = Path.Combine(StorageContainer.TitleLocation, file.Replace('\\', Path.DirectorySeparatorChar));
                // A missing file falls back to blanklevel.xml in the title's Content folder
                // instead of failing.
                if (!File.Exists(path))
                    path = Path.Combine(StorageContainer.TitleLocation, "Content", "levels", "blanklevel.xml");
                
                FileStream fs = File.Open(path, FileMode.Open, FileAccess.Read);
                try
                {
                    // deserialize the state from XML
                    XmlSerializer xs = new XmlSerializer(typeof(Datuma));
                    Level = new Datuma();
                    Level = (Datuma)xs.Deserialize(fs);
                    int tileindex = 0;
                    for (int i = 0; i < GameGloable.MaxHor; i++)
                    {
                        for (int y = 0; y < GameGloable.MaxVer; y++)
                        {
                            // A type of -1 skips copying a tile icon, but the -1 type and the
                            // exist flag are still stored on the tile. Any other value is used
                            // directly as an index into tileicons.
                            if (Level.TilesType[tileindex] != -1)
                                Tiles[i,y].sprite.makecopy(tileicons[Level.TilesType[tileindex]]);
                            Tiles[i, y].Type = Level.TilesType[tileindex];
                            Tiles[i,y].Exist = Level.TilesExist[tileindex];
                            tileindex++;
                        }
                    }
                    numberofobjs = Level.NumberOfObjects;
                    for (int i = 0; i < Level.NumberOfObjects; i++)
                    {
                        // A zero position marks an empty slot, so an object saved exactly at the
                        // origin is loaded back as null.
                        if (Level.ObjectPos[i] != Vector2.Zero)
                        {
                            // Every object is created with the obj0 texture; only its id and
                            // position come from the file.
                            InObject[i] = new ObjectClass(Content.Load<Texture2D>("imgs\\objects\\obj0"), theparent);
                            InObject[i].id = Level.ObjectId[i];
                            InObject[i].pos = Level.ObjectPos[i];
                        }
                        else InObject[i] = null;
                        
                    }
                    GameGloable.Version = Level.FileVersion;
                    startloc = Level.StartLocation;

                    // In co-op mode both players start at the first start location, and
                    // StartLocation2 is read only otherwise.
                    if (theparent.CoOpMode)
                        p2startloc = Level.StartLocation;
                    else
                        p2startloc = Level.StartLocation2;

                    theendloc = Level.EndLoc;

                    numberofturrets = Level.NumberOfTurrets;
                    for (int i = 0; i < Level.NumberOfTurrets; i++)
                    {
                        // Turrets follow the same rule as objects: a zero position becomes a null
                        // slot.
                        if (Level.TurretsPos[i] != Vector2.Zero)
                            turrets[i] = new TurretClass(Content, Level.TurretsPos[i], theparent);
                        else turrets[i] = null;
                    }
                    
                }
                finally
                {
                    // Closed in finally so a malformed file that makes Deserialize throw does not
                    // leave the file or the container open.
                    fs.Close();
                    if (container != null)
                        container.Dispose();
                }

            }
        }
        public void Save(String file, ref GloableClass world, ref TileClass[,] Tiles, ref ObjectClass[] InObject, ref int numberofobjs, ref Vector2 startloc, bool loadfromstoragedevice, StorageDevice device, ref int theendloc, TurretClass[] turrets, int numberofturrets, Vector2 p2startloc)
        {
            // Always writes to the "Levels" container on the given device.
            StorageContainer container = device.OpenContainer("Levels");
            String path = Path.Combine(container.Path, file);

            // FileMode.Create replaces any existing file with the same name.
            FileStream fs = File.Open(path, FileMode.Create);
            try
            {
                // Built inside try, so the file is still closed and the container still disposed
                // if building the snapshot throws.
                Level = new Datuma(ref Tiles, world, ref InObject, ref numberofobjs, ref startloc, ref theendloc, numberofturrets, ref turrets, ref p2startloc);
                // Serialize the state to XML
                XmlSerializer xs = new XmlSerializer(typeof(Datuma));
                xs.Serialize(fs, Level);
                
            }
            finally
            {
                fs.Close();
                // The stream is closed before the container is disposed.
                container.Dispose();
            }

        }
    }   
}
