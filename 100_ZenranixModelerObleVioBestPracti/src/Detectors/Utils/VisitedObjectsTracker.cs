/*
 * Remembers microflow objects seen during a traversal. WasVisited marks an object and returns
 * false the first time, then returns true on later calls, so a walk can stop at cycles.
 */
using Zenranix.Modeler.Microflows;
using System.Collections.Generic;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils {
	internal class VisitedObjectsTracker {
		private HashSet<IMicroflowObject> visited = new HashSet<IMicroflowObject>();

		internal bool WasVisited(IMicroflowObject microflowObject) {
			if (visited.Contains(microflowObject)) {
				return true;
			} else {
				visited.Add(microflowObject);
				return false;
			}
		}
	}
}
