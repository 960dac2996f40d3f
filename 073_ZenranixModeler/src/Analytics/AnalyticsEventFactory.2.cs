/*
 * Wraps each analytics event payload in an envelope of metadata stamped at the moment of creation.
 * Create first takes the next session sequence from the analytics session manager and stops if
 * there is no session id. It then resolves the open project's Sprintr project id through
 * GetSprintrProjectId and reads the signed-in user id. These are combined with the modeler version
 * fixed in the constructor and the current timestamp. The returned AnalyticsEvent pairs that
 * metadata with the caller's event unchanged.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Analytics
{
    [Service]
    internal class AnalyticsEventFactory : IAnalyticsEventFactory
    {
        private readonly IProjectManager projectManager;
        private readonly ISignInManager signInManager;
        private readonly IAnalyticsSessionManager analyticsSessionManager;
        private readonly ITimestampProvider timestampProvider;
        private readonly ISprintrConnector sprintrConnector;
        /// <summary>
        /// Computed once from the numeric modeler version in the constructor, so every event built
        /// by this instance carries the same version string.
        /// </summary>
        private readonly string modelerVersion;

        public AnalyticsEventFactory(IProjectManager projectManager, ISignInManager signInManager, IModelerVersionProvider modelerVersionProvider, IAnalyticsSessionManager analyticsSessionManager, ITimestampProvider timestampProvider, ISprintrConnector sprintrConnector)
        {
            this.projectManager = projectManager;
            this.signInManager = signInManager;
            this.analyticsSessionManager = analyticsSessionManager;
            this.timestampProvider = timestampProvider;
            this.sprintrConnector = sprintrConnector;
            this.modelerVersion = modelerVersionProvider.GetNumericVersion().ToString();
        }

        public AnalyticsEvent Create(IAnalyticsEvent analyticsEvent)
        {

            // Taken before any other lookup; its SessionId, SessionStart and Sequence all go into
            // the metadata below.
            var analyticsOperationSequence = analyticsSessionManager.GetNextSequence();
            if (string.IsNullOrWhiteSpace(analyticsOperationSequence.SessionId))
            {
                throw new InvalidOperationException("SessionId cannot be empty");
            }

            var projectId = GetSprintrProjectId();
            // True when no project is open (projectId is null) or when the connector returned null
            // or an empty string for the open project's path; for example, "" gives unknownProject
            // = true.
            var unknownProject = string.IsNullOrEmpty(projectId);

            // The user id is read only when someone is signed in; otherwise the metadata gets
            // null, and a missing stored id falls back to whatever ValueOrDefault returns.
            var metadata = new Metadata(signInManager.IsUserSignedIn ? signInManager.RetrieveUserID().ValueOrDefault() : null,
                projectId,
                unknownProject,
                modelerVersion,
                null,
                analyticsOperationSequence.SessionId,
                analyticsOperationSequence.SessionStart,
                timestampProvider.Now,
                analyticsOperationSequence.Sequence);
            return new AnalyticsEvent(metadata, analyticsEvent);
        }

        /// <summary>
        /// Returns null when no project is loaded, which Create treats as an unknown project;
        /// otherwise asks the Sprintr connector for the id tied to the project's file path.
        /// </summary>
        private string GetSprintrProjectId()
        {
            if (projectManager.Project == null)
            {
                return null;
            }
            return this.sprintrConnector.GetSprintrProjectID(projectManager.Project.FilePath);
        }
    }
}
