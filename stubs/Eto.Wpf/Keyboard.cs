// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): a plain stand-in keyboard with no device
// behind it: no modifier key is held and no lock key is on.
namespace Eto.Wpf.Forms
{
    public class KeyboardHandler : Eto.Forms.Keyboard.IHandler
    {
        public global::System.Collections.Generic.IEnumerable<global::Eto.Forms.Keys> SupportedLockKeys => new global::Eto.Forms.Keys[0];

        public bool IsKeyLocked(global::Eto.Forms.Keys key) => false;

        public global::Eto.Forms.Keys Modifiers => global::Eto.Forms.Keys.None;

        public event global::System.EventHandler<global::System.EventArgs> ModifiersChanged { add { } remove { } }
    }
}
