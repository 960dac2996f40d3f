/*
 * Builds one debugger request step by step. DebuggerClient.CreateRequest supplies the action and
 * token, and Param and ParamObj add parameters. Execute hands the request back to the client,
 * which calls ToJson and posts it. The serialized form is an object with "action", an optional
 * "session_token" and a "params" object.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.Microflows.Debugger
{
    internal class DebuggerRequest
    {
        private readonly DebuggerClient client;
        private readonly string actionName;
        private readonly string sessionToken;
        /// <summary>
        /// Parameter names must be unique: each Param calls Dictionary.Add, which throws
        /// ArgumentException on a repeated name.
        /// </summary>
        private readonly Dictionary<string, object> parameters;

        public DebuggerRequest(DebuggerClient client, string actionName, string sessionToken)
        {
            this.client = client;
            this.actionName = actionName;
            this.sessionToken = sessionToken;
            this.parameters = new Dictionary<string, object>();
        }

        public string ActionName
        {
            get { return this.actionName; }
        }

        public DebuggerRequest Param(string name, int value)
        {
            this.parameters.Add(name, value);
            return this;
        }
        public DebuggerRequest Param(string name, string value)
        {
            this.parameters.Add(name, value);
            return this;
        }

        /// <summary>
        /// The sequence itself is stored; WriteJsonParameterValues serializes each breakpoint
        /// separately.
        /// </summary>
        public DebuggerRequest Param(string name, IEnumerable<DebuggerBreakpoint> value)
        {
            this.parameters.Add(name, value);
            return this;
        }

        /// <summary>
        /// Sends the object through JSON and adds each top-level property as its own parameter, so
        /// its JSON property names become parameter names. Example: an object that serializes to
        /// {"a":1,"b":2} adds params a and b.
        /// </summary>
        public DebuggerRequest ParamObj(object value)
        {
            foreach (JProperty property in JObject.Parse(JsonConvert.SerializeObject(value)).Properties())
            {
                this.parameters.Add(property.Name, property.Value);
            }
            return this;
        }

        // Perform reqeust
        public DebuggerResponse Execute(int timeout = 100000)
        {
            // The timeout is in milliseconds and becomes HttpWebRequest.Timeout; the default of
            // 100000 is 100 seconds.
            return this.client.PerformRequest(this, timeout);
        }

        // Compose HTTP request
        public HttpWebRequest CreateHttpRequest(int contentLength, int timeout = 100000)
        {
            // Returns the client's preconfigured request for a body of contentLength bytes, with
            // the same 100-second default timeout.
            return this.client.CreateHttpRequest(contentLength, timeout);
        }

        /// <summary>
        /// Example output for get_list:
        /// {"action":"get_list","session_token":"…","params":{"debug_id":"…","variable_name":"…"}}.
        /// session_token is left out only while the token is null, which CreateRequest allows only
        /// for start_session.
        /// </summary>
        public string ToJson()
        {
            StringBuilder requestStringBuilder = new StringBuilder();
            using (JsonWriter writer = new JsonTextWriter(new StringWriter(requestStringBuilder)))
            {
                writer.WriteStartObject();

                writer.WritePropertyName("action");
                writer.WriteValue(this.actionName);

                if (this.sessionToken != null)
                {
                    writer.WritePropertyName("session_token");
                    writer.WriteValue(this.sessionToken);
                }

                writer.WritePropertyName("params");
                writer.WriteStartObject();
                WriteJsonParameterValues(writer, this.parameters);
                writer.WriteEndObject();

                writer.WriteEndObject();
                writer.Close();
            }

            return requestStringBuilder.ToString();
        }

        /// <summary>
        /// Handles three cases. A breakpoint sequence becomes an array of each breakpoint's
        /// JsonConvert output, inserted raw. A JObject is inserted raw from its text. Anything else
        /// goes through WriteValue.
        /// </summary>
        private static void WriteJsonParameterValues(JsonWriter writer, Dictionary<string, object> parameters)
        {
            foreach (KeyValuePair<string, object> param in parameters)
            {
                writer.WritePropertyName(param.Key);
                if (param.Value is IEnumerable<DebuggerBreakpoint>)
                {
                    IEnumerable<DebuggerBreakpoint> breakpoints = (IEnumerable<DebuggerBreakpoint>)param.Value;
                    writer.WriteStartArray();
                    breakpoints.Select(JsonConvert.SerializeObject).ForEach(writer.WriteRawValue);
                    writer.WriteEndArray();
                }
                else if (param.Value is JObject)
                {
                    writer.WriteRawValue(param.Value.ToString());
                }
                else
                {
                    writer.WriteValue(param.Value);
                }
            }
        }
    }
}
