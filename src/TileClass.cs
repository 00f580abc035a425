/*
 * Holds one map tile: whether it exists, a type code, a grid rectangle and an animated sprite. One
 * constructor only wraps a texture; the other places the tile at column i, row c. GetRect hands
 * back the rectangle, resizing it first when the type is 7.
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
    public class TileClass
    {
        public AnimatedTexture2D sprite;
        public bool Exist;
        public int Type;
        public double timer;
        public int frame;
        public Rectangle rect;
        public Boolean start = false;

        public TileClass(Texture2D insprite)
        {
            Exist = false;
            Type = 0;
            sprite = new AnimatedTexture2D(insprite, 1, 800f);

        }

        public Rectangle GetRect()
        {
            if (Type == 7)
            {
                // Height follows the sprite's current frame, so the box grows and shrinks with the
                // animation; frames 9 to 11 and above 15 keep whatever height was set last.
                if (sprite.curframe < 4)
                    rect.Height = 6;
                else if (sprite.curframe == 4)
                    rect.Height = 9;
                else if (sprite.curframe == 5)
                    rect.Height = 12;
                else if (sprite.curframe == 6)
                    rect.Height = 23;
                else if (sprite.curframe == 7)
                    rect.Height = 35;
                else if (sprite.curframe == 8)
                    rect.Height = 45;
                else if (sprite.curframe == 12)
                    rect.Height = 43;
                else if (sprite.curframe == 13)
                    rect.Height = 38;
                else if (sprite.curframe == 14)
                    rect.Height = 26;
                else if (sprite.curframe == 15)
                    rect.Height = 14;
                // The new height stays in the field, so later calls start from it.
                return rect;
            }
            else
                return rect;
        }
        public TileClass(bool InputExist, int InputType, int i, int c)
        {
            sprite = new AnimatedTexture2D();
            Exist = InputExist;
            Type = InputType;

            // Grid indices become pixels, e.g. i = 3 gives X = 3 * Game1.TileSize.
            rect.X = i * Game1.TileSize;
            rect.Y = c * Game1.TileSize;
            rect.Width = Game1.TileSize;
            rect.Height = Game1.TileSize;
        }
    }
}
