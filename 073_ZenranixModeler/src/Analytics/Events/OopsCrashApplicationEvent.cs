/*
 * Reports a crash, sending only its id.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Analytics.Events
{
    public class OopsCrashApplicationEvent : IApplicationEvent
    {
        private readonly Guid crashId;

        public string ApplicationEventType => "OOPS_CRASH";
        
        public OopsCrashApplicationEvent(Guid crashId)
        {
            this.crashId = crashId;
        }

        public Dictionary<string, string> ToDictionary()
        {
            // The id is written in the default Guid format: 32 hex digits separated by hyphens.
            return new Dictionary<string, string>
            {
                ["crash_id"] = this.crashId.ToString(),
            };
        }
    }
}
