/*
 * Describes the end of one app creation and flattens it into string pairs for the analytics
 * manager. The correlation id ties it to the matching started event, and the pairs also carry the
 * result, the mode and a reason.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.ProjectHandling.Analytics.Enumerations;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.ProjectHandling.Analytics.Events
{
    internal class AppCreationCompletedEvent : IAnalyticsEvent
    {
        private readonly Guid id;
        private readonly AppCreationMode mode;
        private readonly AppHandlingResult result;
        private readonly string message;

        /// <summary>
        /// The message defaults to an empty string, so success events carry "" rather than null as
        /// their reason.
        /// </summary>
        public AppCreationCompletedEvent(Guid id, AppCreationMode mode, AppHandlingResult result, string message = "")
        {
            this.id = id;
            this.mode = mode;
            this.result = result;
            this.message = message;
        }

        public string EventType => "APP_CREATION_COMPLETED";

        /// <summary>
        /// Enum values are written by member name, for example mode "UploadApp", and the Guid uses
        /// its default hyphenated form.
        /// </summary>
        public Dictionary<string, string> ToDictionary() => new Dictionary<string, string>()
        {
          {
            "correlation_id",
            this.id.ToString()
          },
          {
            "result",
            this.result.ToString()
          },
          {
            "mode",
            this.mode.ToString()
          },
          {
            "reason",
            this.message
          }
        };
    }
}
