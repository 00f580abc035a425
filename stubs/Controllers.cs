// Stand-in for the game controllers (a device, not rebuilt). When no controller is connected at
// start, two SDL virtual game controllers are attached, which MonoGame reports as PlayerIndex
// One and Two. Pad one stays idle (player one plays from the keyboard); pad two is fed from keys
// the game itself never reads: F / H left stick, G = A, X = X, R = right trigger, C = Start.
using System;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        const string SdlLibrary = "libSDL2-2.0.so.0";
        const int ButtonA = 0, ButtonX = 2, ButtonStart = 6;
        const int AxisLeftX = 0, AxisRightTrigger = 5;

        [DllImport(SdlLibrary)]
        static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport(SdlLibrary)]
        static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(SdlLibrary)]
        static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport(SdlLibrary)]
        static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);

        IntPtr padTwo = IntPtr.Zero;

        public GamerServicesComponent(Game game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            if (!GamePad.GetState(PlayerIndex.One).IsConnected)
            {
                // 1 is SDL_JOYSTICK_TYPE_GAMECONTROLLER: 6 axes, 15 buttons, no hats.
                SDL_JoystickOpen(SDL_JoystickAttachVirtual(1, 6, 15, 0));
                padTwo = SDL_JoystickOpen(SDL_JoystickAttachVirtual(1, 6, 15, 0));
            }
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            if (padTwo != IntPtr.Zero)
            {
                KeyboardState kb = Keyboard.GetState();
                short x = 0;
                if (kb.IsKeyDown(Keys.F)) x = short.MinValue;
                if (kb.IsKeyDown(Keys.H)) x = short.MaxValue;
                SDL_JoystickSetVirtualAxis(padTwo, AxisLeftX, x);
                SDL_JoystickSetVirtualAxis(padTwo, AxisRightTrigger, kb.IsKeyDown(Keys.R) ? short.MaxValue : short.MinValue);
                SDL_JoystickSetVirtualButton(padTwo, ButtonA, (byte)(kb.IsKeyDown(Keys.G) ? 1 : 0));
                SDL_JoystickSetVirtualButton(padTwo, ButtonX, (byte)(kb.IsKeyDown(Keys.X) ? 1 : 0));
                SDL_JoystickSetVirtualButton(padTwo, ButtonStart, (byte)(kb.IsKeyDown(Keys.C) ? 1 : 0));
            }
            base.Update(gameTime);
        }
    }
}
