/*
 * Queues on-screen text messages and shows them one at a time, each for about four seconds of game
 * time. WriteMsg only enqueues, while Draw, called every frame, decides when to move to the next
 * message and draws the current one over a black shadow offset by two pixels.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Robot
{
    public class msgboxclass
    {
        Queue<msgstru> msg;
        msgstru CurMsg;
        /// <summary>
        /// TotalGameTime in milliseconds at which CurMsg started showing.
        /// </summary>
        double timer;
        bool stopblank = true;
        public struct msgstru
        {
            public string msg;
            public Vector2 pos;
            public msgstru(ref string inmsg, ref Vector2 inpos)
            {
                msg = inmsg;
                pos = inpos;
            }
        }
        public msgboxclass()
        {
            msg = new Queue<msgstru>();
        }
        public void WriteMsg(string inmsg, Vector2 inpos, GameTime time)
        {
            msg.Enqueue(new msgstru(ref inmsg, ref inpos));
        }
        /// <summary>
        /// With overide set, pending and current messages are dropped and the new one is shown on
        /// the next Draw, for the full time.
        /// </summary>
        public void WriteMsg(string inmsg, Vector2 inpos, GameTime time, bool overide)
        {
            if (overide)
            {
                msg.Clear();
                msg.Enqueue(new msgstru(ref inmsg, ref inpos));
                CurMsg.msg = null;
            }
            else msg.Enqueue(new msgstru(ref inmsg, ref inpos));
        }
        public void Draw(ref SpriteBatch spriteBatch, ref GameTime time, ref FontClass fontpack)
        {
            // The next message is taken once 4000 ms have passed or nothing is showing: with timer
            // 10000 the switch happens when total time passes 14000. While the queue is empty,
            // timer is reset every frame, so a newly queued message appears on the next Draw.
            if (timer + 4000.0f < time.TotalGameTime.TotalMilliseconds || CurMsg.msg==null)
            {
                timer = time.TotalGameTime.TotalMilliseconds;
                if (msg.Count > 0) CurMsg = msg.Dequeue();
                else CurMsg.msg = null;
                stopblank = false;
            }
            if (CurMsg.msg!=null) {
                 spriteBatch.DrawString(fontpack.DebugFontLarge, CurMsg.msg, CurMsg.pos + new Vector2(2,2), Color.Black);
                 spriteBatch.DrawString(fontpack.DebugFontLarge, CurMsg.msg, CurMsg.pos, Color.White);
            }
        }
    }
}
