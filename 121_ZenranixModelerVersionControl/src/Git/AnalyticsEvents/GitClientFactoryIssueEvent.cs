using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.VersionControl.Git.AnalyticsEvents
{
    /// <summary>
    /// Sent once when no git command line client could be made; carries the logged message.
    /// </summary>
    internal class GitClientFactoryIssueEvent : IAnalyticsEvent
    {
        public GitClientFactoryIssueEvent(string message)
        {
            Message = message;
        }

        public string EventType => "GIT_CLIENT_FACTORY_ISSUE";

        public string Message { get; }

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                { "message", Message }
            };
        }
    }
}
