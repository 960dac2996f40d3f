/*
 * Records how a version control conflict was resolved. The resolution type picks the event type,
 * and only the operation source goes into the payload.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.VersionControl.ApplicationEvents
{
    public class ResolveConflictEvent : IApplicationEvent
    {
        private readonly RevOperationSource source;

        public ResolveConflictEvent(RevOperationSource source, ConflictResolutionType conflictResolutionType)
        {
            this.source = source;
            // The name is fixed at construction, so an unsupported resolution type makes the
            // constructor throw and no event is created.
            ApplicationEventType = GetEventName(conflictResolutionType);
        }

        public string ApplicationEventType { get; }

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string> { { "source", source.ToString() } };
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
                    // Only Mine and Theirs map to event names; any other value throws
                    // InvalidEnumArgumentException carrying its numeric value.
                    throw new InvalidEnumArgumentException(nameof(conflictResolutionType), (int)conflictResolutionType, typeof(ConflictResolutionType));
            }
        }
    }
}
