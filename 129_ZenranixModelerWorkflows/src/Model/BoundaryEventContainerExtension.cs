/*
 * Extension methods that enforce and report count limits on the boundary events of any
 * IBoundaryEventContainer, and reorder them. CanAddNewBoundaryEvent uses strict less-than while
 * the check methods use greater-than, so a container holding exactly five events is valid but
 * refuses a sixth. CheckBoundaryEvents is called from containers' Check methods and can add up to
 * two errors, each located at the container.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Workflows.Model;

public static class BoundaryEventContainerExtension
{
    // held here: the net48 runtime takes no static members in an interface (IBoundaryEventContainer)
    public static readonly int MAX_BOUNDARY_EVENTS = 5;
    public static readonly int MAX_INTERRUPTING_BOUNDARY_EVENTS = 1;

    /// <summary>
    /// With four events this returns true; with five it returns false.
    /// </summary>
    public static bool CanAddNewBoundaryEvent(this IBoundaryEventContainer container) => container.BoundaryEvents.Count < MAX_BOUNDARY_EVENTS;

    public static bool IsExceedingBoundaryEventsCountLimit(this IBoundaryEventContainer container) =>
        container.BoundaryEvents.Count > MAX_BOUNDARY_EVENTS;

    /// <summary>
    /// Only InterruptingTimerBoundaryEvent instances are counted, so two of them give 2 &gt; 1 and
    /// trigger an error, while any number of other boundary events does not.
    /// </summary>
    public static bool IsExceedingInterruptingBoundaryEventsCountLimit(this IBoundaryEventContainer container) =>
        container.BoundaryEvents.Count(b => b is InterruptingTimerBoundaryEvent) > MAX_INTERRUPTING_BOUNDARY_EVENTS;

    public static void CheckBoundaryEvents(this IBoundaryEventContainer container, IProblems problems)
    {
        if (container.IsExceedingBoundaryEventsCountLimit())
        {
            problems.AddError(ProblemDescriptions.CE6696__ACTIVITY_HAS_MORE_THAN_MAX_BOUNDARY_EVENTS(MAX_BOUNDARY_EVENTS.ToString()))
                    .At(container);
        }

        if (container.IsExceedingInterruptingBoundaryEventsCountLimit())
        {
            problems
                .AddError(ProblemDescriptions.CE6697__ACTIVITY_HAS_MORE_THAN_MAX_INTERRUPTING_BOUNDARY_EVENTS(
                    MAX_INTERRUPTING_BOUNDARY_EVENTS.ToString())).At(container);
        }
    }

    /// <summary>
    /// Left means one position earlier in the list (MoveUp), and Right means one position later
    /// (MoveDown).
    /// </summary>
    public static void MoveBoundaryEventLeft(this IBoundaryEventContainer container, BoundaryEvent boundaryEvent) =>
        container.BoundaryEvents.MoveUp(boundaryEvent);

    public static void MoveBoundaryEventRight(this IBoundaryEventContainer container, BoundaryEvent boundaryEvent) =>
        container.BoundaryEvents.MoveDown(boundaryEvent);
}
