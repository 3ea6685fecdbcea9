// Stand-in for the console controller: these machines have no gamepad. A connected controller's
// state is handed on from MonoGame; where none is connected, player one's pad reads as connected
// with what a test has set pressed (nothing otherwise), and the keyboard does the playing.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace CardArcade6
{
    static class GamePad
    {
        static Vector2 leftStick, rightStick;
        static Buttons[] pressed = new Buttons[0];

        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            GamePadState state = Microsoft.Xna.Framework.Input.GamePad.GetState(playerIndex);
            if (state.IsConnected || playerIndex != PlayerIndex.One)
                return state;
            return new GamePadState(leftStick, rightStick, 0f, 0f, pressed);
        }

        /// <summary>For tests: what the stand-in pad reports from now on.</summary>
        internal static void Set(Vector2 left, Vector2 right, params Buttons[] buttons)
        {
            leftStick = left;
            rightStick = right;
            pressed = buttons;
        }
    }
}
