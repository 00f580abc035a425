/*
 * Keeps fixed game-wide limits with a version number, and loads the game's two sprite fonts
 * together so callers can pass one object around.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Input;

namespace Robot
{
    /// <summary>
    /// Class for storing global Variable for the game
    /// </summary>
    public class GloableClass
    {
        public int MaxHor;
        public int MaxVer;
        public int MaxObjects;
        public float Version;

        public GloableClass()
        {
            MaxHor = 23;
            MaxVer = 100;
            Version = 1.0f;
            MaxObjects = 100;
                             
        }
    }
    /// <summary>
    /// Class to pack fonts for easy loading
    /// </summary>
    public class FontClass
    {
        public SpriteFont DebugFont;
        public SpriteFont DebugFontLarge;
        public FontClass(ContentManager Content)
        {
            // Asset paths are relative to the ContentManager root; Load throws if an asset is
            // missing, so the constructor fails instead of leaving a null font.
            DebugFont = Content.Load<SpriteFont>("fonts\\kootenay");
            DebugFontLarge = Content.Load<SpriteFont>("fonts\\kootenaylarge");
        }
    }
}
