/*
 * Records a revert of changes together with where the operation started, sent under the source key
 * through its ToString.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.VersionControl.ApplicationEvents
{
    public class RevertChangesEvent : IApplicationEvent
    {
        private readonly RevOperationSource source;

        public RevertChangesEvent(RevOperationSource source)
        {
            this.source = source;
        }

        public string ApplicationEventType => "REVERT_CHANGES";

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string> { { "source", source.ToString() } };
        }
    }
}
