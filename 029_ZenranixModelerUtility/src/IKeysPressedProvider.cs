/*
 * Reports which modifier keys are held: the common modifier, Shift, or both together.
 */
namespace Zenranix.Modeler.Utility
{
    public interface IKeysPressedProvider
    {
        bool CommonModifierPressed { get; }
        bool ShiftPressed { get; }
        bool CommonModifierAndShiftPressed { get; }
    }
}
