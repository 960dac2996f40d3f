using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Util;
using static Zenranix.Modeler.WebUI.Export.Util.MicroflowExtensions;
using Zenranix.Common.Util;

namespace Zenranix.Modeler.WebUI.MicroflowAnalyzer
{
	[ServiceAttribute]
	public class MicroflowObjectsEnumerator: IMicroflowObjectsEnumerator
	{
		/// <summary>
		/// NOTE: Side-effect free.
		/// Does a (DFS) search of a microflow's microflow objects, starting at <paramref name="startingPoint"/>
		/// following the microflow in an execution path sense, that is,
		/// over sequence flows 
		/// (path split/merge semantics are not followed, that is, it might return objects that are/might be unreachable start.
		/// It will make sure to stop only on cycles.
		/// </summary>
		/// <returns>Microflow objects in DFS manner</returns>
		public virtual IEnumerable<IMicroflowObject> Enumerate(IMicroflowObject startingPoint) 
		{
			// Stack gives depth-first order; the visited set stops the walk on cycles.
			var todo = new Stack<IMicroflowObject>();
			var beenThere = new HashSet<IMicroflowObject>();

			todo.Push (startingPoint);
			while (todo.Any()) {
				var todoHead = todo.Pop();
				// An object can be pushed more than once through merges or loops; only its first
				// pop is handled.
				if (beenThere.Contains(todoHead)) {
					continue;
				}

				beenThere.Add(todoHead);

				// Disabled objects are not yielded, yet their outgoing flows are still followed.
				if (!todoHead.IsDisabled()) {
					yield return todoHead;
				}

				todoHead.GetOutgoingSequenceFlows(false)
					.Where(flow => flow.Destination.HasEnabledDestination())
					.Select(flow => flow.Destination.FindEnabledDestination())
						.Cast<MicroflowObject>()
					.ForEach(todo.Push);

				// A loop's body is reached through its loop start, not a sequence flow, so it is
				// pushed separately when an enabled step exists.
				if (todoHead is LoopedActivity loopedActivity) {
					IMicroflowObject nextStepInLoop = loopedActivity.GetLoopStart().FindEnabledDestination();
					if (nextStepInLoop != null) {
						todo.Push (nextStepInLoop);
					}
				}
			}
		}
	}
}
