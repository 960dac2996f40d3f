/*
 * Reports a failed merge, choosing the event name from the merge direction and passing it with the
 * reason to the failed-operation base.
 */
using System.ComponentModel;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.AnalyticsEvents
{
    internal class MergeFailedEvent : FailedOperationEvent
    {
        public MergeFailedEvent(MergeType mergeType, string reason) : base(reason, GetEventName(mergeType))
        {
        }

        private static string GetEventName(MergeType mergeType)
        {
            // Any MergeType other than Normal or Reverse, such as a cast integer, throws here, so
            // the constructor throws too.
            return mergeType switch
            {
                MergeType.Normal => "MERGE_FAILED",
                MergeType.Reverse => "REVERSE_MERGE_FAILED",
                _ => throw new InvalidEnumArgumentException(nameof(mergeType), (int) mergeType, typeof(MergeType))
            };
        }
    }
}
