/*
 * Two reasons a paste onto an element is refused: too many boundary events, or no support for
 * boundary events.
 */
namespace Zenranix.Modeler.Workflows.Model
{
    public enum PasteOnElementNotAllowedEnum
    {
        TooManyBoundaryEvents,
        ActivityDoesNotSupportBoundaryEvents,
    }
}
