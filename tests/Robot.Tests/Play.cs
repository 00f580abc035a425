using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Robot.Tests
{
    /// <summary>Made input, fed to the game's own update methods as Game1.Update would.</summary>
    static class Play
    {
        public static readonly GamePadState Idle = Pad(0);

        /// <summary>A connected pad: left stick X and buttons held.</summary>
        public static GamePadState Pad(float leftX, params Buttons[] buttons)
        {
            return new GamePadState(new Vector2(leftX, 0), Vector2.Zero, 0, 0, buttons);
        }

        /// <summary>
        /// Holds keys on the keyboard that Game1.Update reads itself, as MonoGame's window events
        /// would.
        /// </summary>
        public static void Keyboard(params Keys[] keys)
        {
            typeof(Microsoft.Xna.Framework.Input.Keyboard).GetMethod("SetKeys", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new List<Keys>(keys) });
        }

        /// <summary>One menu frame with the keys down now and up the frame before.</summary>
        public static void Menu(GameFixture fixture, params Keys[] keys)
        {
            Game1 game = fixture.Game;
            GameTime time = fixture.Tick();
            game.kb = new KeyboardState(keys);
            game.lastkb = new KeyboardState();
            game.pad1 = Idle;
            game.lastpad1 = Idle;
            game.Menus.Update(ref game.kb, ref game.lastkb, ref game.pad1, ref game.lastpad1, ref game.Gamemode, ref game.Leveleditormode, ref time);
        }

        /// <summary>Frames of play with the keys held and player two's pad as given.</summary>
        public static void Hold(GameFixture fixture, int frames, GamePadState pad2, params Keys[] keys)
        {
            Game1 game = fixture.Game;
            for (int i = 0; i < frames; i++)
            {
                GameTime time = fixture.Tick();
                game.kb = new KeyboardState(keys);
                game.pad1 = Idle;
                game.pad2 = pad2;
                game.GameUpdate(ref time);
                game.lastkb = game.kb;
                game.lastpad1 = game.pad1;
                game.lastpad2 = game.pad2;
            }
        }

        public static void Hold(GameFixture fixture, int frames, params Keys[] keys)
        {
            Hold(fixture, frames, Idle, keys);
        }

        /// <summary>One level editor frame, the cursor driven by pad one as XboxMouse reads it.</summary>
        public static void Editor(GameFixture fixture, GamePadState pad, params Keys[] keys)
        {
            Game1 game = fixture.Game;
            GameTime time = fixture.Tick();
            game.kb = new KeyboardState(keys);
            game.pad1 = pad;
            game.LevelEditorUpdate(ref time);
            game.lastkb = game.kb;
            game.lastpad1 = game.pad1;
        }

        public static void Editor(GameFixture fixture, params Keys[] keys)
        {
            Editor(fixture, Idle, keys);
        }

        /// <summary>Enter on the main menu's level row.</summary>
        public static void ChooseLevel(GameFixture fixture, int level, int players = 1)
        {
            Game1 game = fixture.Game;
            game.Gamemode = false;
            game.Leveleditormode = false;
            game.LevelCompleate = false;
            game.InGameMenu = false;
            game.NumberOfPlayers = players;
            game.Menus.MenuLevel = 0;
            game.Menus.CurrentSelection = 0;
            game.Menus.CurrentLevelSelected = level;
            Menu(fixture, Keys.Enter);
        }
    }
}
