/*
 * Finds the loop around an action activity: the container of the activity's container must be a
 * looped activity over a list, otherwise an ApplicationException is thrown.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Fixers.Microflow
{
    using Zenranix.Modeler.Microflows.Loops;
    using Zenranix.Modeler.Microflows;

    static class MicroflowFixerUtils
    {
        public static LoopedActivity GetLoop(ActionActivity activity)
        {
            if (activity.Container.Container is LoopedActivity loop && loop.LoopSource is IterableList)
            {
                return loop;
            }
            throw new System.ApplicationException("Unexpected: the activity container should be a Looped Activity");
        }
    }
}
