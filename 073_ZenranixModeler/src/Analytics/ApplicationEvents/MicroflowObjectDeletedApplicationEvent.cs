/*
 * Analytics event for a deleted microflow object, carrying its id and the containing document's
 * type.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
  public class MicroflowObjectDeletedApplicationEvent : IApplicationEvent
  {
    public MicroflowObjectDeletedApplicationEvent(string id, string documentType)
    {
      this.Id = id;
      this.DocumentType = documentType;
    }

    public string ApplicationEventType => "MICROFLOW_OBJECT_DELETED";

    public string Id { get; }
    public string DocumentType { get; }

    /// <summary>
    /// The id key here is "ID", while the created events use "objectId". Anything matching
    /// creations to deletions has to map between the two.
    /// </summary>
    public Dictionary<string, string> ToDictionary()
    {
      return new Dictionary<string, string>
      {
        {"ID", Id},
        {"documentType", DocumentType}
      };
    }
  }
}
