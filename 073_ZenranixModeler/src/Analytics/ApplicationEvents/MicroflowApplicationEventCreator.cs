/*
 * Builds analytics application events for microflow objects, naming each object by the ModelClass
 * attribute on its runtime type. A creation event carries the object's ID, its model name and the
 * name of its containing microflow, and an action activity also carries the model name of its
 * action. A deletion event carries only the ID and the name of the containing document.
 */
using System;
using System.Reflection;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
	[Service]
	public class MicroflowApplicationEventCreator : IMicroflowApplicationEventCreator
	{
		public IApplicationEvent GetCreateApplicationEvent(IMicroflowObject microflowObject)
		{
			var microflowName = GetModelName(microflowObject.GetDocument());

			if (microflowObject is ActionActivity actionActivity)
			{
				var actionClassName = this.GetActionActivityActionType(actionActivity);
				return new MicroflowActionActivityCreatedApplicationEvent(microflowObject.ID.ToString(), GetModelName(microflowObject), actionClassName, microflowName );
			}

			return new MicroflowObjectCreatedApplicationEvent(microflowObject.ID.ToString(), GetModelName(microflowObject), microflowName);
		}

		public IApplicationEvent GetDeleteApplicationEvent(Guid deletedObjectId, IDocument containingDocument)
		{
			return new MicroflowObjectDeletedApplicationEvent(deletedObjectId.ToString(), GetModelName(containingDocument));
		}

		private static string GetModelName(IStorageObject storageObject)
		{
			// The attribute is read from the concrete runtime type, not the declared interface; a
			// class without ModelClass, or one with a null Name, yields "Unknown".
			return storageObject.GetType().GetCustomAttribute<ModelClassAttribute>()?.Name ?? "Unknown";
		}

		private string GetActionActivityActionType(ActionActivity actionActivity)
		{
			// A missing action gives a null action type rather than "Unknown".
			return actionActivity.Action == null ? null : GetModelName(actionActivity.Action);
		}
	}
}
