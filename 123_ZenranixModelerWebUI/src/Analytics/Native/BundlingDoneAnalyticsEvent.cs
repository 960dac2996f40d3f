/*
 * Builds the analytics record sent when the native packager finishes bundling, adding a duration
 * and a Success or Failure result to the fields the base class supplies. The constructor is
 * private, so callers create it only through ForSuccess or ForFailure, which fix the result.
 * ToDictionary copies the base pairs and appends the two extra keys.
 */
using Zenranix.Modeler.Analytics.Events;
using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.Analytics.Native
{
    /// <summary>
    /// Native packager bundling completion event. The factory used fixes the result as Success or
    /// Failure.
    /// </summary>
    internal class BundlingDoneAnalyticsEvent : NativePackagerAnalyticsEventBase
    {
        public long Duration { get; }

        public OperationResult OperationResult { get; }

        private BundlingDoneAnalyticsEvent(string deploymentId, bool isServing,  string errorName, string errorMessage, long duration, OperationResult operationResult, string platform, bool usesWatchman)
            : base(deploymentId, isServing, platform, errorName, errorMessage, usesWatchman)
        {
            OperationResult = operationResult;
            Duration = duration;
        }

        public override string EventType => "BUNDLING_DONE";

        public override Dictionary<string, string> ToDictionary()
        {
            // The base pairs are copied into a new dictionary, and duration and result are added
            // to it; result is the enum member name, for example "Failure".
            return new Dictionary<string, string>(base.ToDictionary())
            {
                {"duration", Duration.ToString()},
                {"result",  System.Enum.GetName(typeof(OperationResult), OperationResult)}
            };
        }
        
        public static BundlingDoneAnalyticsEvent ForSuccess(string deploymentId, bool isServing, long duration, bool usesWatchman, string platform = "both")
        {
            // Success passes empty strings for the error name and message, so error_name and
            // error_message are reported as empty strings and not as null.
            return new BundlingDoneAnalyticsEvent(deploymentId, isServing, string.Empty, string.Empty, duration, OperationResult.Success, platform, usesWatchman);
        }
        
        public static BundlingDoneAnalyticsEvent ForFailure(string deploymentId, bool isServing, string errorName, string errorMessage, long duration, bool usesWatchman, string platform = "both")
        {
            return new BundlingDoneAnalyticsEvent(deploymentId, isServing, errorName, errorMessage, duration, OperationResult.Failure, platform, usesWatchman);
        }
    }
}
