using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Analytics
{
    /// <summary>
    /// Logs the creation of documents for analytics.
    /// </summary>
    public interface ICreatorAnalytics
    {
        void LogCreation(IDocumentBase document, bool addedByUser, Option<DocumentCreatedAnalyticsEvent.Source> source);
    }
}
