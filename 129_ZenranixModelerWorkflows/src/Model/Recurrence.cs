/*
 * Abstract base for recurrence settings; it only fixes the container type to
 * NonInterruptingTimerBoundaryEvent.
 */
namespace Zenranix.Modeler.Workflows.Model;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

[ModelClass("Workflows", "Recurrence", SdkName = "Workflows$Recurrence")]
public abstract class Recurrence : DocumentObject<NonInterruptingTimerBoundaryEvent>
{
	protected Recurrence(NonInterruptingTimerBoundaryEvent container) : base(container) { }
}
