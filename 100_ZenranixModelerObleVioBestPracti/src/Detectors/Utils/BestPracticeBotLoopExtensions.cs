using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Loops;
using System;
using System.Linq;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils {
    internal static class BestPracticeBotLoopExtensions  {

        /// <summary>
        /// Gets the start object of the loop. Only call this function if you did NOT use IsLogicallyEmpty before.
        /// </summary>
        public static IMicroflowObject GetStartingObject(this LoopedActivity loop) {
            var startObject = loop.TryGetValidStartingObject();
            if (!startObject.HasValue) {
                throw new ApplicationException("Unexpected: GetStartingObject() without first checking IsLogicallyEmpty()");
            }
            return startObject.Value;
        }
        /// <summary>
        /// Checks if a loop is logically empty - when the loop does not have a valid, distinctive starting node.
        /// </summary>
        public static bool IsLogicallyEmpty(this LoopedActivity loop) {
            var startObject = loop.TryGetValidStartingObject();
            return !startObject.HasValue;
        }
        /// <summary>
        /// A start candidate is an enabled, non-annotation object with no incoming flow. Exactly
        /// one is required: zero or two or more both count as empty. For example, two unconnected
        /// activities give None.
        /// </summary>
        private static Option<IMicroflowObject> TryGetValidStartingObject(this LoopedActivity loop) {
            var orphans = loop
                .Objects
                .Where(o => !o.IsDisabled())
                .Where(o => o is not Annotation)
                .Where(o => o.GetIncomingSequenceFlows().Count == 0);

            // Count followed by Single enumerates the filter twice; this is harmless because
            // nothing changes in between.
            if (orphans.Count() == 1) {
                return Option.From(orphans.Single());
            }
            else {
                return Option.None;
            }
        }
    }
}
