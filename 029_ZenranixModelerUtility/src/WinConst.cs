/*
 * Win32 values for mouse-move and mouse-activate messages, and the replies to mouse-activate that
 * activate the window or activate it and discard the click.
 */
namespace Zenranix.Modeler.Utility
{
    internal static class WinConst
    {
        //WIN API constants
        public const uint WM_MOUSEMOVE = 0x0200;
        public const uint WM_MOUSEACTIVATE = 0x21;
        public const uint MA_ACTIVATE = 1;
        public const uint MA_ACTIVATEANDEAT = 2;
    }
}
