/*
 * Wraps a raw high-volume analytics event with metadata about the current session, user and
 * project. Create first draws the next session sequence and refuses to go on without a session id.
 * It then resolves the project id through the connector and builds Metadata, reusing the version
 * string captured once in the constructor. An event with no project id is flagged offline, and
 * that includes the case where no project is open.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.PerformanceBot.Analytics
{
    [Service]
    class HighVolumeAnalyticsEventFactory : IHighVolumeAnalyticsEventFactory
    {
        private readonly IProjectManager projectManager;
        private readonly ISignInManager signInManager;
        private readonly IAnalyticsSessionManager analyticsSessionManager;
        private readonly ITimestampProvider timestampProvider;
        private readonly ISprintrConnector sprintrConnector;
        /// <summary>
        /// Computed once in the constructor from the numeric version, so every event from this
        /// factory carries the same string.
        /// </summary>
        private readonly string modelerVersion;

        public HighVolumeAnalyticsEventFactory(
            IProjectManager projectManager, 
            ISignInManager signInManager, 
            IModelerVersionProvider modelerVersionProvider, 
            IAnalyticsSessionManager analyticsSessionManager, 
            ITimestampProvider timestampProvider,
            ISprintrConnector sprintrConnector)
        {
            this.projectManager = projectManager;
            this.signInManager = signInManager;
            this.analyticsSessionManager = analyticsSessionManager;
            this.timestampProvider = timestampProvider;
            this.sprintrConnector = sprintrConnector;
            modelerVersion = modelerVersionProvider.GetNumericVersion().ToString();
        }

        public HighVolumeAnalyticsEvent Create(IHighVolumeAnalyticsEvent analyticsEvent)
        {
            // The sequence is fetched before anything else. The check below throws when its
            // session id is null, empty or whitespace.
            var sessionSequence = analyticsSessionManager.GetNextSequence();

            if (string.IsNullOrWhiteSpace(sessionSequence.SessionId))
            {
                throw new InvalidOperationException("SessionId cannot be empty");
            } 

            string projectId = GetSprintrProjectId();
            // A null or empty id marks the event offline, whether no project is open or the
            // connector returned nothing for it.
            bool isOfflineProject = string.IsNullOrEmpty(projectId);

            // Arguments are positional, and the literal nulls fill slots this factory does not
            // know. The user id is looked up only when a user is signed in.
            Metadata metadata = new Metadata(
                modelerVersion,
                timestampProvider.Now,
                signInManager.IsUserSignedIn ? signInManager.RetrieveUserID().ValueOrDefault() : null,
                null,
                projectId,
                null,
                isOfflineProject,
                sessionSequence.SessionId,
                sessionSequence.SessionStart,
                sessionSequence.Sequence);

            return new HighVolumeAnalyticsEvent(metadata, analyticsEvent);
        }

        /// <summary>
        /// Returns null when no project is open. Otherwise it returns whatever the connector maps
        /// the project's file path to.
        /// </summary>
        private string GetSprintrProjectId()
        {
            if (projectManager.Project == null)
            {
                return null;
            }

            return sprintrConnector.GetSprintrProjectID(projectManager.Project.FilePath);
        }
    }
}
