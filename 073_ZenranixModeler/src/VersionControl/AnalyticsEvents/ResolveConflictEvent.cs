/*
 * Analytics event for a conflict resolution. The constructor picks the event name once from the
 * resolution type: Mine gives RESOLVE_USING_MINE and Theirs gives RESOLVE_USING_THEIRS. Any other
 * value throws InvalidEnumArgumentException, so no event is created. The dictionary carries only
 * the operation source, written as its enum name.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.VersionControl.AnalyticsEvents
{
    public class ResolveConflictEvent : IAnalyticsEvent
    {
        private readonly RevOperationSource source;

        public string EventType { get; }

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>()
            {
                {"source", source.ToString()}
            };
        }

        public ResolveConflictEvent(RevOperationSource source, ConflictResolutionType conflictResolutionType)
        {
            this.source = source;
            EventType = GetEventName(conflictResolutionType);
        }

        private string GetEventName(ConflictResolutionType conflictResolutionType)
        {
            switch (conflictResolutionType)
            {
                case ConflictResolutionType.Mine:
                    return "RESOLVE_USING_MINE";
                case ConflictResolutionType.Theirs:
                    return "RESOLVE_USING_THEIRS";
                default:
                    throw new InvalidEnumArgumentException(nameof(conflictResolutionType), (int)conflictResolutionType, typeof(ConflictResolutionType));
            }
        }
    }
}
