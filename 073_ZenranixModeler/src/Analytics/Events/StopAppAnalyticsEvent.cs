/*
 * Payload for stopping the app, recording success or failure as an OperationResult member name.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Analytics.Events
{
    public class StopAppAnalyticsEvent : IAnalyticsEvent
    {
        private readonly string result;

        public string EventType => "STOP_APP";

        public StopAppAnalyticsEvent(bool stoppedSuccessfully)
        {
            // Fixed at construction: true stores the name of OperationResult.Successful and false
            // the name of Failed.
            result = System.Enum.GetName(typeof(OperationResult), stoppedSuccessfully ? OperationResult.Successful : OperationResult.Failed);
        }

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                ["run_stop_result"] = this.result
            };
        }
    }
}
