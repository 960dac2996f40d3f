/*
 * Builds analytics events for microflow objects that are created or deleted. Each object is
 * labelled by the name in its type's ModelClassAttribute, or "Unknown" when there is none. A
 * creation event records the object's id, its model name and its document's model name. Action
 * activities get their own event type, which also records their action's model name.
 */
using System;
using System.Reflection;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Analytics.ApplicationEvents.Creators
{
    [Service]
    public class MicroflowApplicationEventCreator : IMicroflowApplicationEventCreator
    {
        public IApplicationEvent GetCreateApplicationEvent(IMicroflowObject microflowObject)
        {
            var modelName = GetModelName(microflowObject.GetDocument());

            var actionActivity = microflowObject as ActionActivity;
            if (actionActivity != null)
            {
                var actionType = GetActionActivityActionType(actionActivity);
                return new MicroflowActionActivityCreatedApplicationEvent(microflowObject.ID.ToString(), GetModelName(microflowObject), actionType, modelName);
            }

            return new MicroflowObjectCreatedApplicationEvent(microflowObject.ID.ToString(), GetModelName(microflowObject), modelName);
        }

        public IApplicationEvent GetDeleteApplicationEvent(Guid deletedObjectId, IDocument containingDocument)
        {
            // Only the deleted object's id is passed in, so the model name comes from the
            // containing document.
            return new MicroflowObjectDeletedApplicationEvent(deletedObjectId.ToString(), GetModelName(containingDocument));
        }

        private static string GetModelName(IStorageObject storageObject)
        {
            // The attribute is looked up on the object's runtime type, not on the declared
            // parameter type.
            var modelClassAttribute = storageObject.GetType().GetCustomAttribute<ModelClassAttribute>();
            return modelClassAttribute?.Name ?? "Unknown";
        }

        private string GetActionActivityActionType(ActionActivity actionActivity)
        {
            // A missing action gives a null action type rather than "Unknown".
            return actionActivity.Action == null ? null : GetModelName(actionActivity.Action);
        }
    }
}
