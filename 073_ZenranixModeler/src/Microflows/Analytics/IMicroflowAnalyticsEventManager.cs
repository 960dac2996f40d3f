/*
 * Records that microflow objects were created or deleted, taking the same arguments as
 * IMicroflowAnalyticsEventCreator but returning nothing.
 */
using Zenranix.Modeler.Common;
using System;

namespace Zenranix.Modeler.Microflows.Analytics
{
    public interface IMicroflowAnalyticsEventManager
    {
        void RegisterMicroflowObjectDeleted(Guid deletedObjectId, IDocument containingDocument);
        void RegisterMicroflowObjectCreated(IMicroflowObject microflowObject);
    }
}
