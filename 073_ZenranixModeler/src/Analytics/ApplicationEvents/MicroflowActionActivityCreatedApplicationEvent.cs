/*
 * Extends the object-created event with the action type of a new microflow action activity.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
  /// <summary>
  /// Registred when new microflow action activity object is created.
  /// </summary>
  public class MicroflowActionActivityCreatedApplicationEvent : MicroflowObjectCreatedApplicationEvent
  {
    public string ActionType { get; }

    public MicroflowActionActivityCreatedApplicationEvent(string id, string microflowObjectType, string actionType,
      string documentType) : base(id, microflowObjectType, documentType)
    {
      ActionType = actionType;
    }

    /// <summary>
    /// Rebuilds the whole map, so any key added to the base ToDictionary must also be added here. A
    /// null action type is sent as "untyped". ApplicationEventType is not overridden, so both
    /// events share one type.
    /// </summary>
    public override Dictionary<string, string> ToDictionary()
    {
      return new Dictionary<string, string>
      {
        {"objectType", MicroflowObjectType},
        {"objectId", Id},
        {"activityType", ActionType ?? "untyped"},
        {"documentType", DocumentType},
      };
    }
  }
}
