/*
 * Describes the start of an app creation and flattens it into string pairs for the analytics
 * manager. Besides the correlation id shared with the completion event, it carries the app name,
 * mode, default language code, template id and version control details. String fields are passed
 * through unchanged.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.ProjectHandling.Analytics.Enumerations;
using Zenranix.Modeler.VersionControl.Api;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.ProjectHandling.Analytics.Events
{
    internal class AppCreationStartedEvent : IAnalyticsEvent
    {
        private readonly Guid correlationId;
        private readonly string templateId;
        private readonly string appName;
        private readonly AppCreationMode mode;
        private readonly string language;
        private readonly IVersionControlSystem versionControlSystem;

        public AppCreationStartedEvent(Guid correlationId, string templateId, string appName, AppCreationMode mode, string language, IVersionControlSystem versionControlSystem)
        {
            this.correlationId = correlationId;
            this.templateId = templateId;
            this.appName = appName;
            this.mode = mode;
            this.language = language;
            this.versionControlSystem = versionControlSystem;
        }

        public string EventType => "APP_CREATION_STARTED";

        public Dictionary<string, string> ToDictionary()
        {
            // Online services are considered in use exactly when a version control system was
            // resolved, and bool.ToString writes this as "True" or "False".
            bool onlineServices = this.versionControlSystem != null;
            // The system's Name is used as the repository type; without a system the field is an
            // empty string rather than missing.
            string repositoryTypeString = onlineServices ? this.versionControlSystem.Name : string.Empty;
            // Every key is always present, so consumers get the same seven fields whether or not
            // version control or a template applies.
            return new Dictionary<string, string>()
            {
              {
                "correlation_id",
                this.correlationId.ToString()
              },
              {
                "app_name",
                this.appName
              },
              {
                "mode",
                this.mode.ToString()
              },
              {
                "online_services",
                onlineServices.ToString()
              },
              {
                "language",
                this.language
              },
              {
                "repository_type",
                repositoryTypeString
              },
              {
                "template",
                this.templateId
              }
            };
        }
    }
}
