/*
 * Failure event whose type name depends on the merge type, carrying the failure reason.
 */
using System.ComponentModel;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
    internal class MergeFailedEvent : ApplicationEvents.FailedOperationEvent
    {
        public MergeFailedEvent(MergeType mergeType, string reason)
            : base(reason, GetEventName(mergeType))
        {
        }

        /// <summary>
        /// Static because it runs inside the base constructor call. Normal gives "MERGE_FAILED" and
        /// Reversed gives "REVERSE_MERGE_FAILED"; any other value throws before the event exists.
        /// </summary>
        private static string GetEventName(MergeType mergeType)
        {
            switch (mergeType)
            {
                case MergeType.Normal:
                    return "MERGE_FAILED";
                case MergeType.Reversed:
                    return "REVERSE_MERGE_FAILED";
                default:
                    throw new InvalidEnumArgumentException(nameof(mergeType), (int) mergeType, typeof(MergeType));
            }
        }
    }
}
