/*
 * Deletes every sequence flow in the list that reports it can be deleted and skips the rest
 * without error.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Fixers.Microflow
{
    internal static class MicroflowFixerUtils
    {
        public static void DeleteFlows(List<SequenceFlow> flows)
        {
            foreach (var flow in flows.Where(flow => flow.CanBeDeleted()))
            {
                flow.Delete();
            }
        }
    }
}
