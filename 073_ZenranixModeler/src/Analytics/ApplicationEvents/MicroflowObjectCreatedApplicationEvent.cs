/*
 * Analytics event for a newly created microflow object. It carries the object's id, its type and
 * the type of its containing document.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
  /// <summary>
  /// Registred when new microflow object is created.
  /// </summary>
  public class MicroflowObjectCreatedApplicationEvent : IApplicationEvent
  {
    public MicroflowObjectCreatedApplicationEvent(string id, string microflowObjectType, string documentType)
    {
      Id = id;
      MicroflowObjectType = microflowObjectType;
      DocumentType = documentType;
    }

    /// <summary>
    /// Virtual, but the action-activity subclass keeps this value. That subclass's events differ
    /// only by their extra activityType key.
    /// </summary>
    public virtual string ApplicationEventType => "MICROFLOW_OBJECT_CREATED";

    public string Id { get; }
    public string MicroflowObjectType { get; }
    public string DocumentType { get; }

    /// <summary>
    /// The keys are always the same three. A null id or type is sent as a null value, not dropped.
    /// </summary>
    public virtual Dictionary<string, string> ToDictionary()
    {
      return new Dictionary<string, string>
      {
        {"objectType", MicroflowObjectType},
        {"objectId", Id},
        {"documentType", DocumentType},
      };
    }
  }
}
