/*
 * Builds the envelope that wraps every analytics payload, attaching metadata from the open
 * project, the signed-in user, global settings and the session's sequence counter. The Sprintr
 * project ID is looked up lazily on the first Create and cached in a field. The ProjectClosed
 * handler registered in the constructor clears that cache, so the next project's ID is fetched on
 * its first event. The version string is computed once at construction and reused for every event.
 */
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Sprintr.Api;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Versioning;
using IModelerVersionProvider = Zenranix.Modeler.Utility.IModelerVersionProvider;

namespace Zenranix.Modeler.Analytics
{
    [Service]
    internal class AnalyticsEventFactory : IAnalyticsEventFactory
    {
        private readonly IProjectManager projectManager;
        private readonly ISignInManager signInManager;
        private readonly IAnalyticsSessionManager analyticsSessionManager;
        private readonly ITimestampProvider timestampProvider;
        private readonly ISprintrProjectManager sprintrProjectManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly string modelerVersion;
        /// <summary>
        /// Cached Sprintr project ID; null until the first Create after construction or after a
        /// project closes.
        /// </summary>
        private string? sprintrProjectId;

        private string? GetSprintrProjectId()
        {
            return sprintrProjectManager.GetSprintrProjectID(projectManager.Project?.FilePath);
        }

        public AnalyticsEventFactory(IProjectManager projectManager,
            ISignInManager signInManager,
            IModelerVersionProvider modelerVersionProvider,
            IAnalyticsSessionManager analyticsSessionManager,
            ITimestampProvider timestampProvider,
            ISprintrProjectManager sprintrProjectManager,
            IModelerSettingsManager modelerSettingsManager)
        {
            this.projectManager = projectManager;
            this.signInManager = signInManager;
            this.analyticsSessionManager = analyticsSessionManager;
            this.timestampProvider = timestampProvider;
            this.sprintrProjectManager = sprintrProjectManager;
            this.modelerSettingsManager = modelerSettingsManager;
            // The numeric version is converted to text once here rather than on each Create.
            this.modelerVersion = modelerVersionProvider.GetNumericVersion().ToString();

            // Clearing the cache on close keeps one project's Sprintr ID from being attached to
            // events of the next; both handler arguments are ignored.
            projectManager.ProjectClosed += (project, deleted) => { sprintrProjectId = null; };
        }

        public AnalyticsEvent Create(Modeler.Analytics.Events.IAnalyticsEvent analyticsEvent)
        {
            // Refetched whenever the cache is null or empty, so a project without a Sprintr ID is
            // looked up again on every event instead of being remembered as absent.
            if (string.IsNullOrEmpty(sprintrProjectId))
            {
                sprintrProjectId = GetSprintrProjectId();
            }

            // The user ID is only requested while signed in; when signed out, or when
            // RetrieveUserID has no value, it stays null.
            var userId = signInManager.IsUserSignedIn ? signInManager.RetrieveUserID().ValueOrDefault() : null;
            var productId = this.modelerSettingsManager.GlobalSettings.ProductId.ToString();
            var documentId = (this.projectManager.Project as Modeler.Storage.IStorageObject)?.ID.ToString();
            // anonymous is null when no project is open or the project isn't a storage object,
            // true when a document ID exists but there is no Sprintr ID, and false when both are
            // present.
            var anonymous = documentId == null ? (bool?)null : string.IsNullOrEmpty(sprintrProjectId); 
            // Called once per Create; the session ID, session start and sequence number it returns
            // all go into the metadata.
            var sequence = this.analyticsSessionManager.GetNextSequence();
            var metadata = new Metadata(modelerVersion, 
                timestampProvider.Now, 
                userId, 
                productId, 
                sprintrProjectId, 
                documentId, 
                anonymous, 
                sequence.SessionId,
                sequence.SessionStart,
                sequence.Sequence);
            return new AnalyticsEvent(metadata, analyticsEvent);
        }
    }
}
