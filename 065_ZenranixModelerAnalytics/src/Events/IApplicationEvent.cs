/*
 * Contract for events exposing a type string and string key-value pairs.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Analytics.Events
{
    public interface IApplicationEvent
    {
        string ApplicationEventType { get; }
        Dictionary<string, string> ToDictionary();
    }
}
