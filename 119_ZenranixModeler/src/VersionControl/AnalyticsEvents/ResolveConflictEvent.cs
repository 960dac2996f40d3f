/*
 * Records which side a user chose when resolving a conflict. The resolution type picks the event
 * name at construction. The operation source is kept and written as its enum name into a
 * single-entry dictionary.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.VersionControl.AnalyticsEvents
{
    public class ResolveConflictEvent : IAnalyticsEvent
    {
        private readonly RevOperationSource source;

        public ResolveConflictEvent(RevOperationSource source, ConflictResolutionType conflictResolutionType)
        {
            this.source = source;
            // Mine maps to RESOLVE_USING_MINE and Theirs to RESOLVE_USING_THEIRS. Any other value
            // throws, so no event can exist with an unmapped name.
            EventType = GetEventName(conflictResolutionType);
        }

        public string EventType { get; }
        
        public Dictionary<string, string> ToDictionary()
        {
            // Enum ToString gives the member name, or the bare number when the value is not a
            // defined member.
            return new Dictionary<string, string>
            {
                {"source", source.ToString()}
            };
        }

        private string GetEventName(ConflictResolutionType conflictResolutionType)
        {
            return conflictResolutionType switch
            {
                ConflictResolutionType.Mine => "RESOLVE_USING_MINE",
                ConflictResolutionType.Theirs => "RESOLVE_USING_THEIRS",
                _ => throw new InvalidEnumArgumentException(nameof(conflictResolutionType), (int) conflictResolutionType,
                                                            typeof(ConflictResolutionType))
            };
        }
    }
}
