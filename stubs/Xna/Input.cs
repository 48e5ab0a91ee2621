// Stand-in for XNA Framework 3.1: input. Four connected pads whose buttons come from StandIn presses
// (standard input lines or tests); no key of the keyboard is ever down.
using System;

namespace Microsoft.Xna.Framework.Input
{
    [Flags]
    public enum Buttons
    {
        DPadUp = 1, DPadDown = 2, DPadLeft = 4, DPadRight = 8, Start = 16, Back = 32, LeftStick = 64, RightStick = 128,
        LeftShoulder = 256, RightShoulder = 512, BigButton = 2048, A = 4096, B = 8192, X = 16384, Y = 32768,
        LeftThumbstickLeft = 2097152, RightTrigger = 4194304, LeftTrigger = 8388608,
        RightThumbstickUp = 16777216, RightThumbstickDown = 33554432, RightThumbstickRight = 67108864, RightThumbstickLeft = 134217728,
        LeftThumbstickUp = 268435456, LeftThumbstickDown = 536870912, LeftThumbstickRight = 1073741824
    }

    public struct GamePadState
    {
        Buttons buttons;
        bool connected;
        /// <summary>A trigger pulled past half counts as its button being down.</summary>
        public GamePadState(Vector2 leftThumbStick, Vector2 rightThumbStick, float leftTrigger, float rightTrigger, params Buttons[] buttons)
        {
            this.buttons = 0;
            foreach (Buttons b in buttons) this.buttons |= b;
            if (leftTrigger > 0.5f) this.buttons |= Buttons.LeftTrigger;
            if (rightTrigger > 0.5f) this.buttons |= Buttons.RightTrigger;
            connected = true;
        }
        public bool IsConnected { get { return connected; } }
        public bool IsButtonDown(Buttons button) { return (buttons & button) == button; }
        public bool IsButtonUp(Buttons button) { return (buttons & button) != button; }
    }

    public static class GamePad
    {
        /// <summary>Connected; holds the button of the press StandIn applies to this pad in the current frame.</summary>
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            return new GamePadState(Vector2.Zero, Vector2.Zero, 0f, 0f, StandIn.HeldButton(playerIndex));
        }
    }

    public struct KeyboardState
    {
    }

    public static class Keyboard
    {
        public static KeyboardState GetState(PlayerIndex playerIndex) { return new KeyboardState(); }
    }
}
