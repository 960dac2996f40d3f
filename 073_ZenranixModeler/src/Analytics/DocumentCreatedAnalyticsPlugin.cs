/*
 * Reports document creation: on project open it subscribes to DocumentAdded, and on close it
 * unsubscribes, forwarding each added document, its added-by-user flag and optional source to the
 * creator analytics.
 */
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Analytics
{
    [Service]
    public class DocumentCreatedAnalyticsPlugin : PluginBase<DocumentCreatedAnalyticsPlugin>
    {
        private readonly ICreatorAnalytics creatorAnalytics;

        public DocumentCreatedAnalyticsPlugin(ICreatorAnalytics creatorAnalytics)
        {
            this.creatorAnalytics = creatorAnalytics;
        }

        public override void HandleProjectOpened(IProject project)
        {
            project.DocumentAdded += this.ProjectOnDocumentAdded;
        }

        public override void HandleProjectClosed(IProject project)
        {
            // Removing the same method group detaches the handler added on open; without it a
            // closed project would keep calling into this plugin.
            project.DocumentAdded -= this.ProjectOnDocumentAdded;
        }

        private void ProjectOnDocumentAdded(IDocumentBase obj, bool addedByUser, Option<DocumentCreatedAnalyticsEvent.Source> source)
        {
            this.creatorAnalytics.LogCreation(obj, addedByUser, source);
        }
    }
}
