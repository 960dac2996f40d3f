using Eto.Forms;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls;

/// <summary>
/// Reads the modifier keys held down now (on the UI thread, so it may be asked from any thread) and
/// the character a key event types.
/// </summary>
[Service]
public class KeysPressedProvider : IKeysPressedProvider
{
    public Keys CommonModifier => Application.Instance.CommonModifier;

    public bool CommonModifierPressed => GetModifiers() == CommonModifier;

    public bool ShiftPressed => GetModifiers() == Keys.Shift;

    public bool CommonModifierAndShiftPressed => GetModifiers() == (CommonModifier | Keys.Shift);

    public bool CommonModifierAndOrShiftPressed
    {
        get
        {
            var modifiers = GetModifiers();
            return modifiers != Keys.None && (modifiers & ~(CommonModifier | Keys.Shift)) == Keys.None;
        }
    }

    /// <summary>
    /// A key that types no character gives '\0'.
    /// </summary>
    public char GetPressedChar(KeyEventArgs args) => args.IsChar ? args.KeyChar : '\0';

    private static Keys GetModifiers() => Application.Instance.Invoke(() => Keyboard.Modifiers);
}
