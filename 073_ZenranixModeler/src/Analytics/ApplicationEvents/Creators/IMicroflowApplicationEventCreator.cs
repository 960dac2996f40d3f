/*
 * Contract for building analytics events when a microflow object is created, or when one is
 * deleted from a known containing document.
 */
using System;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.Analytics.ApplicationEvents.Creators
{
    public interface IMicroflowApplicationEventCreator
    {
        IApplicationEvent GetCreateApplicationEvent(IMicroflowObject microflowObject);

        IApplicationEvent GetDeleteApplicationEvent(Guid deletedObjectId, IDocument containingDocument);
    }
}
