/*
 * Contract for building microflow object events: creation takes the object itself, while deletion
 * takes only its id and the document that held it.
 */
using System;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows.Analytics
{
    public interface IMicroflowApplicationEventCreator
    {
        IApplicationEvent GetCreateApplicationEvent(IMicroflowObject microflowObject);

        IApplicationEvent GetDeleteApplicationEvent(Guid deletedObjectId,
            IDocument containingDocument);
    }
}
