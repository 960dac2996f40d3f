/*
 * Returns the loop that directly holds an activity. Throws ApplicationException unless the
 * container of the activity's container is a loop over a list.
 */
using System;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Loops;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Fixers.Performance.Microflow
{
    internal static class MicroflowFixerUtils
    {
        public static LoopedActivity GetLoop(ActionActivity activity)
        {
            if (activity.Container.Container is LoopedActivity loop && loop.LoopSource is IterableList)
            {
                return loop;
            }

            throw new ApplicationException("Unexpected: the activity container should be a Looped Activity");
        }
    }
}
