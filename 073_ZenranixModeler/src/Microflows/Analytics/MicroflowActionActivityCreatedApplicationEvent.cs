/*
 * Created event for action activities, adding the action's type to the base payload.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows.Analytics
{
    public class MicroflowActionActivityCreatedApplicationEvent : MicroflowObjectCreatedApplicationEvent
    {
        public MicroflowActionActivityCreatedApplicationEvent(string id, string microflowObjectType, string actionType, string documentType) : base(id, microflowObjectType, documentType)
        {
            ActionType = actionType;
        }

        public string ActionType { get; }

        /// <summary>
        /// ApplicationEventType is not overridden, so this is still sent as
        /// MICROFLOW_OBJECT_CREATED. A null action type is sent as untyped.
        /// </summary>
        public override Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                { "objectType", MicroflowObjectType },
                { "objectId", Id },
                { "activityType", ActionType ?? "untyped" },
                { "documentType", DocumentType }
            };
        }
    }
}
