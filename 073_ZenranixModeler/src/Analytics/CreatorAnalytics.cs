using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Analytics
{
    /// <summary>
    /// Queues a DocumentCreatedAnalyticsEvent for every named document that is created. The event
    /// is built right away, while the document still belongs to its module and folder.
    /// </summary>
    [Service]
    public class CreatorAnalytics : ICreatorAnalytics
    {
        private readonly IAnalyticsEventManager analyticsEventManager;

        public CreatorAnalytics(IAnalyticsEventManager analyticsEventManager)
        {
            this.analyticsEventManager = analyticsEventManager;
        }

        public void LogCreation(IDocumentBase document, bool addedByUser, Option<DocumentCreatedAnalyticsEvent.Source> source)
        {
            if (document is INamedDocument namedDocument)
            {
                var analyticsEvent = new DocumentCreatedAnalyticsEvent(namedDocument, addedByUser, source);
                analyticsEventManager.SendEvent(() => analyticsEvent);
            }
        }
    }
}
