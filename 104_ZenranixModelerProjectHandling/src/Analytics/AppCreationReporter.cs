/*
 * Sends a pair of analytics events for a single app creation: a started event describing the app,
 * then a completed event that records success or failure. One constructor covers creating a new
 * app from a template and settings, and the other covers uploading an existing project. Each
 * instance generates one correlation id and passes it to every event it sends, so a start event
 * and its outcome can be joined. Calling ReportCreationStarted before either completion method is
 * left to the caller.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.ProjectHandling.Analytics.Enumerations;
using Zenranix.Modeler.ProjectHandling.Analytics.Events;
using Zenranix.Modeler.ProjectHandling.Creators;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using System;

namespace Zenranix.Modeler.ProjectHandling.Analytics
{
    /// <summary>
    /// Handles the sending of analytics events pertaining to the creation of Zenranix apps.
    /// Each instance of this class represents the creation of a single Zenranix app.
    /// </summary>
    internal class AppCreationReporter
    {
        private readonly IAnalyticsEventManager eventManager;
        private readonly string appName;
        private readonly AppCreationMode mode;
        private readonly IVersionControlSystem versionControlSystem;
        private readonly string language;
        private readonly string templateId;
        /// <summary>
        /// Generated once per instance and reused by all three report methods, so the events of one
        /// creation share it.
        /// </summary>
        private readonly Guid correlationId = Guid.NewGuid();

        public AppCreationReporter(IVersionControlManager versionControlManager, IAnalyticsEventManager eventManager, AppTemplate template, AppSettings settings)
        {
            this.eventManager = eventManager;
            this.mode = AppCreationMode.CreateApp;
            this.appName = settings.AppName;
            this.language = settings.DefaultLanguage.Code;
            this.versionControlSystem = null;
            // A template whose source is the enum's default value has no id to report, so the
            // template field is sent as an empty string.
            this.templateId = template.TemplateSource != default(TemplateSource) ? template.AppId : string.Empty;
            // Version control is only looked up for Sprintr projects; otherwise it stays null, and
            // the started event then reports online_services as False.
            if (!settings.IsSprintrProject)
                return;
            Option<IVersionControlSystem> versionControlSystem = versionControlManager.GetVersionControlSystem(settings.RepositoryType);
            // An empty Option from the manager collapses to null, which downstream code treats the
            // same as "no version control".
            this.versionControlSystem = versionControlSystem.HasValue ? versionControlSystem.Value : null;
        }

        public AppCreationReporter(IVersionControlManager versionControlManager, IAnalyticsEventManager eventManager, IProject project, UploadProjectInfo uploadProjectInfo)
        {
            this.eventManager = eventManager;
            this.mode = AppCreationMode.UploadApp;
            this.appName = project.Name;
            this.language = project.Settings.LanguageSettings.DefaultLanguageCode;
            // Only a new Sprintr project replaces this empty template id; uploads to an existing
            // project keep it empty.
            this.templateId = string.Empty;
            // Info of any other type matches neither case, so versionControlSystem keeps its
            // default null.
            switch (uploadProjectInfo)
            {
                case CreateNewSprintrProjectInfo sprintrProjectInfo:
                    Option<IVersionControlSystem> versionControlSystem1 = versionControlManager.GetVersionControlSystem(sprintrProjectInfo.RepositoryType);
                    this.versionControlSystem = versionControlSystem1.HasValue ? versionControlSystem1.Value : null;
                    this.templateId = sprintrProjectInfo.TemplateId;
                    break;
                case UseExistingSprintrProjectInfo projectInfoForPublishing:
                    Option<IVersionControlSystem> versionControlSystem2 = versionControlManager.GetVersionControlSystem(projectInfoForPublishing.SprintrProject.RepositoryType);
                    this.versionControlSystem = versionControlSystem2.HasValue ? versionControlSystem2.Value : null;
                    break;
            }
        }

        /// <summary>
        /// A factory lambda is passed rather than an event, so the event object is only built when
        /// the manager invokes it.
        /// </summary>
        public void ReportCreationStarted() =>
            eventManager.SendEvent(() => new AppCreationStartedEvent(correlationId, templateId, appName, mode, language, versionControlSystem));

        public void ReportCreationSucceeded() =>
            eventManager.SendEvent(() => new AppCreationCompletedEvent(correlationId, mode, AppHandlingResult.Success));

        /// <summary>
        /// The message becomes the completed event's reason field; the success path sends an empty
        /// reason.
        /// </summary>
        public void ReportCreationFailed(string message) =>
            eventManager.SendEvent(() => new AppCreationCompletedEvent(correlationId, mode, AppHandlingResult.Fail, message));
    }
}
