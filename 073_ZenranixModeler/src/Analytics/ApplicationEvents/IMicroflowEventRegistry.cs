/*
 * Extends the general application event registry with registrations for created and deleted
 * microflow objects, and declares a two-value success or failure result.
 */
using System;
using System.Threading.Tasks;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
	public interface IMicroflowEventRegistry : IApplicationEventRegistry
	{
		Task RegisterMicroflowObjectDeleted(Guid deletedObjectId, IDocument containingDocument);
		Task RegisterMicroflowObjectCreated(IMicroflowObject microflowObject);
	}

	public enum OperationResult
	{
		Success,
		Failure
	}
}
