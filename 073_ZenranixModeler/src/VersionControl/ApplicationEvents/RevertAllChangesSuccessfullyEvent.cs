/*
 * Marks a successful revert of all changes. The event carries no data, so its payload is always an
 * empty dictionary.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.VersionControl.ApplicationEvents
{
    public class RevertAllChangesSuccessfullyEvent : IApplicationEvent
    {
        public string ApplicationEventType => "REVERT_ALL_CHANGES_SUCCESS";

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>();
        }
    }
}
