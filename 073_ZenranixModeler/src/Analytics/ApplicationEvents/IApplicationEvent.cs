/*
 * Contract for event details: a type name, plus a flat map of string keys to string values.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
    public interface IApplicationEvent
    {
        string ApplicationEventType { get; }
        
        Dictionary<string, string> ToDictionary();
    }
}
