/*
 * Builds microflow created and deleted events, naming objects and documents by the Name of the
 * ModelClassAttribute on their runtime type. Action activities get a richer created event that
 * also names the action they hold.
 */
using System;
using System.Reflection;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Analytics
{
    [Service]
    public class MicroflowApplicationEventCreator : IMicroflowApplicationEventCreator
    {
        public IApplicationEvent GetCreateApplicationEvent(IMicroflowObject microflowObject)
        {
            var containingDocumentType = GetModelName(microflowObject.GetDocument());

            // Checked before the generic case so that action activities carry their action type.
            if (microflowObject is ActionActivity actionActivity)
            {
                var actionActivityType = GetActionActivityActionType(actionActivity);
                return new MicroflowActionActivityCreatedApplicationEvent(
                    microflowObject.ID.ToString(),
                    GetModelName(microflowObject),
                    actionActivityType,
                    containingDocumentType);
            }

            return new MicroflowObjectCreatedApplicationEvent(
                microflowObject.ID.ToString(),
                GetModelName(microflowObject),
                containingDocumentType);
        }

        public IApplicationEvent GetDeleteApplicationEvent(System.Guid deletedObjectId,
            IDocument containingDocument)
        {
            return new MicroflowObjectDeletedApplicationEvent(
                deletedObjectId.ToString(),
                GetModelName(containingDocument));
        }

        private static string GetModelName(IStorageObject storageObject)
        {
            // Types without the attribute, or with a null Name, are reported as Unknown.
            return storageObject.GetType().GetCustomAttribute<ModelClassAttribute>()?.Name ?? "Unknown";
        }

        private string GetActionActivityActionType(ActionActivity actionActivity)
        {
            // A missing action yields null, which the event sends as untyped. An action whose type
            // lacks the attribute gives Unknown instead.
            if (actionActivity.Action == null) return null;
            return GetModelName(actionActivity.Action);
        }
    }
}
