/*
 * Carries a nullable microflow object, a location, and a target loop that defaults to null when
 * omitted.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Loops;

namespace Zenranix.Modeler.Microflows
{
    public record MicroflowObjectMoveInfo(
        IMicroflowObject? MicroflowObject,
        Location Location,
        LoopedActivity? TargetLoop = null
    );
}
