/*
 * Walks a microflow graph depth-first from a starting object and lazily yields each reachable
 * object once. Successors come from outgoing sequence flows, plus the loop start of any looped
 * activity, so the objects inside loops are reached too.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.WebUI.Export.Util;

namespace Zenranix.Modeler.WebUI.Export.MicroflowAnalysis
{
    internal static class MicroflowObjectsEnumerator
    {
        public static IEnumerable<MicroflowObject> Enumerate(MicroflowObject startingPoint)
        {
            var todo = new Stack<MicroflowObject>();
            var beenThere = new HashSet<MicroflowObject>();
            todo.Push(startingPoint);
            while (todo.Any())
            {
                var current = todo.Pop();
                // Cycles and paths that merge can push an object more than once. Skipping objects
                // already visited keeps the walk finite and stops duplicates from being yielded.
                if (beenThere.Contains(current))
                {
                    continue;
                }

                beenThere.Add(current);
                // Yielding before pushing successors means a caller that stops early leaves the
                // rest of the graph unvisited.
                yield return current;

                current.GetOutgoingSequenceFlows()
                    .Select(flow => flow.Destination)
                    .Cast<MicroflowObject>()
                    .ForEach(todo.Push);

                if (current is Zenranix.Modeler.Microflows.Loops.LoopedActivity loopedActivity && loopedActivity.GetLoopStart() is var loopStart && loopStart != null)
                {
                    todo.Push(loopStart);
                }
            }
        }
    }
}
