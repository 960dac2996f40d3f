/*
 * Contract for turning the creation or deletion of a microflow object into an application event;
 * deletion receives only the removed object's ID and the document that held it.
 */
using System;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
	public interface IMicroflowApplicationEventCreator
	{
		IApplicationEvent GetCreateApplicationEvent(IMicroflowObject microflowObject);
		IApplicationEvent GetDeleteApplicationEvent(Guid deletedObjectId, IDocument containingDocument);
	}
}
