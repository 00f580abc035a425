/*
 * Plays a horizontal sprite strip, where the texture holds equal-width frames side by side. Each
 * Draw call first advances the current frame if the delay in milliseconds has passed since the
 * last change, then draws that frame's column. The current frame, last change time, delay and
 * pause flag live in public fields, so makecopy can clone a running animation and other code can
 * read or set them directly.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Robot
{
    public class AnimatedTexture2D
    {
        /// <summary>
        /// Caps numberofframes in the constructor, but only after width has already been worked out
        /// from the requested count.
        /// </summary>
        private const int maxframes = 30;
        public Texture2D sprite;
        public int numberofframes = 0;
        public int width;
        public int curframe = 0;
        public double lasttime = 0;
        public float delay = 0;
        public bool animate = true;
        public double getlasttime
        {
            get{ return lasttime; }
        }
        public int getframe
        {
            get { return curframe; }
        }
        public float getdelay
        {
            get { return delay; }
        }

        public void makecopy(AnimatedTexture2D inan)
        {
            numberofframes = inan.numberofframes;
            sprite = inan.sprite;
            width = inan.width;
            curframe = inan.curframe;
            lasttime = inan.lasttime;
            delay = inan.delay;
            animate = inan.animate;
        }
        public AnimatedTexture2D()
        {

        }

        public AnimatedTexture2D(Texture2D loadtexture, int numofframes, float framedelay)
        {
            sprite = loadtexture;
            // Integer division, so any leftover pixels are ignored; a 256 px wide strip with 4
            // frames gives 64 px frames.
            width = loadtexture.Width / numofframes;
            numberofframes = numofframes;
            if (numberofframes > maxframes)
                numberofframes = maxframes;
            delay = framedelay;
        }
        public void setlasttime(double intime)
        {
            lasttime = intime;
        }
        public void Pause()
        {
            // Toggles rather than stops, so a second call resumes the animation from the same
            // frame.
            animate = !animate;
        }
        public void ChangeDelay(float newdelay)
        {
            delay = newdelay;
        }
        /// <summary>
        /// Clamps the value to 0 through numberofframes - 1; with zero frames the first check gives
        /// -1 and the second check turns it into 0.
        /// </summary>
        public void SetFrame(int theframenum)
        {
            curframe = theframenum;
            if (curframe >= numberofframes)
                curframe = numberofframes - 1;
            if (curframe < 0)
                curframe = 0;
        }
        public void Draw(GameTime time, SpriteBatch spritebatch, Vector2 pos)
        {
            Draw(time, spritebatch, pos, Color.White);
        }
        public void Draw(GameTime time, SpriteBatch spritebatch, Vector2 pos, Color col)
        {
            if (animate)
            {
                // Advances at most one frame per call and resets lasttime to the current time, so
                // late draws never catch up. With delay 100 and lasttime 1000, a draw at 1150
                // moves one frame and the next step comes at 1250.
                if (lasttime + delay <= time.TotalGameTime.TotalMilliseconds)
                {
                    lasttime = time.TotalGameTime.TotalMilliseconds;
                    curframe++;
                    if(curframe >= numberofframes)
                        curframe = 0;
                }
            }
            // The destination is the same size as one frame, so nothing is scaled, and the source
            // rectangle picks column curframe.
            if (sprite != null)
                spritebatch.Draw(sprite, new Rectangle((int)pos.X, (int)pos.Y, width, sprite.Height), new Rectangle(curframe * width, 0, width, sprite.Height), col);
        }
        /// <summary>
        /// Uses the same timing as the overload above, but passes SpriteEffects so the frame can be
        /// flipped.
        /// </summary>
        public void Draw(GameTime time, SpriteBatch spritebatch, Vector2 pos, Color col, SpriteEffects se)
        {
            if (animate)
            {
                if (lasttime + delay <= time.TotalGameTime.TotalMilliseconds)
                {
                    lasttime = time.TotalGameTime.TotalMilliseconds;
                    curframe++;
                    if (curframe >= numberofframes)
                        curframe = 0;
                }
            }
            spritebatch.Draw(sprite, new Rectangle((int)pos.X, (int)pos.Y, width, sprite.Height), new Rectangle(curframe * width, 0, width, sprite.Height), col,0f,Vector2.Zero,se, 0f);
        }
    }
}
