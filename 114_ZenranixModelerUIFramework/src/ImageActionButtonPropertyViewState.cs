/*
 * Adds a default Eto image to action-button view state, passing the read-only flag to the base
 * record.
 */
using Eto.Drawing;

namespace Zenranix.Modeler.UIFramework
{
    public record ImageActionButtonPropertyViewState(bool SupportsReadOnlyMode, Image DefaultImage) : ActionButtonPropertyViewState(SupportsReadOnlyMode);
}
