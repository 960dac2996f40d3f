/*
 * Reports a common modifier key, whether it and Shift are pressed alone or together, and the
 * character for a key event.
 */
using Eto.Forms;

namespace Zenranix.Modeler.Controls;

public interface IKeysPressedProvider
{
    Keys CommonModifier { get; }

    bool CommonModifierPressed { get; }

    bool ShiftPressed { get; }

    bool CommonModifierAndShiftPressed { get; }

    bool CommonModifierAndOrShiftPressed { get; }

    char GetPressedChar(KeyEventArgs args);
}
