/*
 * Finds entry points of microflow graphs: the single start event of a microflow and the first
 * object inside a loop.
 */
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Loops;

namespace Zenranix.Modeler.WebUI.Export.Util
{
    internal static class MicroflowExtensions
    {
        public static StartEvent GetStartEvent(this IMicroflowBase microflow)
        {
            return microflow.ObjectCollection.Objects.OfType<StartEvent>().Single();
        }

        /// <summary>
        /// The loop start is the one non-annotation object without incoming flows. The result is
        /// null when there is none, and the call throws when several exist.
        /// </summary>
        public static MicroflowObject GetLoopStart(this LoopedActivity loop)
        {
            return loop.ObjectCollection.Objects.OfType<MicroflowObject>()
                .Where(mfObj => !(mfObj is Annotation))
                .SingleOrDefault(mfObj => !mfObj.GetIncomingSequenceFlows().Any());
        }
    }
}
