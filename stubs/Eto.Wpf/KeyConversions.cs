// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): WPF key events as Eto key events.
using System.Windows.Input;

namespace Eto.Wpf
{
    public static class KeyConversions
    {
        /// <summary>
        /// The Eto key event for a WPF key event: the key (by its name, where Eto has one of that name)
        /// together with the keyboard modifiers held.
        /// </summary>
        public static Eto.Forms.KeyEventArgs ToEto(this KeyEventArgs e, Eto.Forms.KeyEventType keyType)
        {
            var key = e.Key == Key.System ? e.SystemKey : e.Key;
            Eto.Forms.Keys etoKey;
            if (key == Key.Back) etoKey = Eto.Forms.Keys.Backspace;
            else if (key == Key.Return) etoKey = Eto.Forms.Keys.Enter;
            else if (key == Key.PageUp) etoKey = Eto.Forms.Keys.PageUp;
            else if (key == Key.PageDown) etoKey = Eto.Forms.Keys.PageDown;
            else if (!System.Enum.TryParse(key.ToString(), out etoKey)) etoKey = Eto.Forms.Keys.None;
            return new Eto.Forms.KeyEventArgs(etoKey | MouseConversions.HeldModifiers(), keyType);
        }
    }
}
