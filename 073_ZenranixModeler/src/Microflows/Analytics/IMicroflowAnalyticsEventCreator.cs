/*
 * Builds analytics events for a created microflow object, or for a deleted object given its Guid
 * and the document that contained it.
 */
using System;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows.Analytics
{
    public interface IMicroflowAnalyticsEventCreator
    {
        IAnalyticsEvent GetCreateAnalyticsEvent(IMicroflowObject microflowObject);
        IAnalyticsEvent GetDeleteAnalyticsEvent(Guid deletedObjectId, IDocument containingDocument);
    }
}
