/*
 * Builds the analytics event objects for microflow editing: creation, deletion, action change,
 * moves, resizes and editor switches. Type names come from the ModelClassAttribute of an object's
 * runtime type through GetModelName. Document and project ids are read from the edited object and
 * passed to the matching event class. MicroflowAnalyticsEventManager calls these methods inside
 * the delegates it hands to SendEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Analytics
{
    [Service]
    public class MicroflowAnalyticsEventCreator : IMicroflowAnalyticsEventCreator
    {
        /// <summary>
        /// This overload marks the creation as not parameterized.
        /// </summary>
        public IAnalyticsEvent GetCreateAnalyticsEvent(IMicroflowObject microflowObject, ActivitySource activitySource)
        {
            return GetCreateAnalyticsEvent(microflowObject, activitySource, false);
        }

        public IAnalyticsEvent GetCreateAnalyticsEvent(IMicroflowObject microflowObject, ActivitySource activitySource, bool isParameterized)
        {
            // modelName is the model name of the containing document and is sent as documentType.
            // The object's own type comes from GetModelName(microflowObject) below.
            var modelName = GetModelName(microflowObject.GetDocument());
            var documentId = microflowObject.GetDocument().GetID().ToString();

            // Action activities get the subclass event, which also reports the action's type.
            // Every other object gets the plain created event.
            if (microflowObject is ActionActivity microflowObjectActionActivity)
            {
                var actionType = GetActionActivityActionType(microflowObjectActionActivity);

                return new MicroflowActionActivityCreatedAnalyticsEvent(microflowObject.ID.ToString(), GetModelName(microflowObject), actionType, modelName, documentId, activitySource, isParameterized);
            }
            return new MicroflowObjectCreatedAnalyticsEvent(microflowObject.ID.ToString(), GetModelName(microflowObject), modelName, documentId, activitySource, isParameterized);
        }

        public IAnalyticsEvent GetDeleteAnalyticsEvent(Guid deletedObjectId, IDocument containingDocument)
        {
            var modelName = GetModelName(containingDocument);

            // Only the deleted id and the containing document are used, so the deleted object
            // itself is never read.
            return new MicroflowObjectDeletedAnalyticsEvent(deletedObjectId.ToString(), modelName, containingDocument.ID.ToString());
        }

        public IAnalyticsEvent GetActionActivityChangeAnalyticsEvent(ActionActivity actionActivity, MicroflowAction oldAction)
        {
            var modelName = GetModelName(actionActivity.GetDocument());
            var documentId = actionActivity.GetDocument().GetID().ToString();
            var projectId = actionActivity.GetProject().ID.ToString();
            var actionType = GetActionActivityActionType(actionActivity);

            // A null oldAction gives a null Source, which is sent as "untyped". The old type is
            // the class name, while the new type is the model name.
            return new MicroflowActionActivityChangedAnalyticsEvent(actionActivity.ID.ToString(), GetModelName(actionActivity), actionType, modelName, documentId, projectId, oldAction?.GetType().Name);
        }

        /// <summary>
        /// Returns null when the sequence is empty.
        /// </summary>
        [CanBeNull]
        public IAnalyticsEvent GetObjectsMovedAnalyticsEvent(IEnumerable<IMicroflowObject> microflowObjects)
        {
            // The sequence is copied into a list so it is enumerated only once.
            var items = microflowObjects.ToList();
            var count = items.Count();
            if (count == 0)
            {
                return null;
            }

            var microflowObject = items.First();
            // The type is reported only when exactly one object moved. Three objects give a null
            // type. The document and project always come from the first object.
            var type = count == 1 ? GetModelName(microflowObject) : null;
            var document = microflowObject.GetDocument();
            var modelName = GetModelName(document);
            var documentId = document.GetID().ToString();
            var projectId = microflowObject.GetProject().ID.ToString();

            return new MicroflowObjectMovedAnalyticsEvent(count, type, modelName, documentId, projectId);
        }

        public IAnalyticsEvent GetObjectResizedAnalyticsEvent(IMicroflowObject microflowObject, Dimensions previousSize)
        {
            var type = GetModelName(microflowObject);
            var document = microflowObject.GetDocument();
            var modelName = GetModelName(document);
            var documentId = document.GetID().ToString();
            var projectId = microflowObject.GetProject().ID.ToString();

            // Equal areas count as "grow". For example, 100×50 resized to 50×100 is 5000 both
            // times, so the change is "grow".
            var previousArea = previousSize.Width * previousSize.Height;
            var currentArea = microflowObject.Size.Width * microflowObject.Size.Height;
            var change = currentArea < previousArea ? "shrink" : "grow";

            return new MicroflowObjectResizedAnalyticsEvent(type, modelName, documentId, projectId, change);
        }
        

        public IAnalyticsEvent GetMicroflowEditorSwitchedAnalyticsEvent(string editor)
        {
            return new MicroflowEditorSwitchedAnalyticsEvent(editor);
        }

        private static string GetModelName(IStorageObject storageObject)
        {
            // A type without ModelClassAttribute is reported as "Unknown".
            return storageObject.GetType().GetCustomAttribute<ModelClassAttribute>()?.Name ?? "Unknown";
        }

        private string GetActionActivityActionType(ActionActivity actionActivity)
        {
            // An activity with no action gives a null type, which the events send as "untyped".
            if (actionActivity.Action == null)
            {
                return null;
            }
            return GetModelName(actionActivity.Action);
        }
    }
}
