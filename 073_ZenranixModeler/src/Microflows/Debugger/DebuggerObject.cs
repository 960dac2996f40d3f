/*
 * Holds an object as the runtime debugger describes it. Json.NET fills it from the "id", "entity",
 * "state" and "members" properties, and GetMembers exposes its attributes as display values.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.Microflows.Debugger
{
    [UsedImplicitly]
    public class DebuggerObject
    {
        public DebuggerObject()
        {
            // Members starts out empty, so GetMembers still works when the JSON has no "members"
            // property.
            this.Members = new Dictionary<string, JObject>();
        }

        [JsonProperty("id")]
        public string ID { get; [UsedImplicitly] private set; }

        [JsonProperty("entity")]
        public string Entity { get; [UsedImplicitly] private set; }

        [JsonProperty("state")]
        public string State { get; [UsedImplicitly] private set; }

        [JsonProperty("members")]
        private Dictionary<string, JObject> Members { get; set; }

        /// <summary>
        /// The id always comes first, as a String attribute. Every member is converted by
        /// DebuggerClient.ConvertValue with inObject true and sorted by name, e.g. members b and a
        /// come out as id, a, b.
        /// </summary>
        public IEnumerable<DebuggerValue> GetMembers()
        {
            SimpleValue Id = new SimpleValue(SimpleValueType.Attribute, "id", "String", this.ID);
            IEnumerable<DebuggerValue> defined = this.Members.Select(pair => DebuggerClient.ConvertValue(pair.Key, pair.Value, true)).OrderBy(m => m.Name);
            return (new DebuggerValue[] { Id }).Concat(defined);
        }

    }
}
