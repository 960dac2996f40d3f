/*
 * Parses the JSON body of a debugger reply into Status, Message and Result, and throws
 * DebuggerException from the constructor on any failure. Any DebuggerResponse that exists
 * therefore has a status of 0 or below.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.Microflows.Debugger
{
    internal class DebuggerResponse
    {
        public DebuggerResponse(string requestActionName, string responseText)
        {
            RequestActionName = requestActionName;
            ResponseText = responseText;

            try
            {
                JObject responseObj;
                using (JsonReader jsonReader = new JsonTextReader(new StringReader(responseText)))
                {
                    // Dates are kept as strings, so date values reach ConvertValue in the server's
                    // own text.
                    jsonReader.DateParseHandling = DateParseHandling.None;
                    responseObj = JObject.Load(jsonReader);
                }

                // A missing status, or a result that is not an object, makes a cast throw. The
                // catch reports that as a Server error that includes the raw response text.
                Status = (int) responseObj["status"];
                Message = (string) responseObj["message"] ?? "";
                Result = (JObject) responseObj["result"];
            }
            catch (Exception ex)
            {
                throw new DebuggerException(DebuggerExceptionType.Server, "Failed to parse response text for " + requestActionName + " request. Response text: " + responseText, ex);
            }

            // These checks sit outside the try, so their exceptions are not rewrapped as parse
            // failures. A status of 1 means a server error; 2 and above mean a client error.
            if (Status == 1)
                throw new DebuggerException(DebuggerExceptionType.Server, Message);
            if (Status > 1)
                throw new DebuggerException(DebuggerExceptionType.Client, Message);
        }

        public string RequestActionName { get; private set; }
        internal string ResponseText { get; private set; }

        public int Status { get; private set; }
        public JObject Result { get; private set; }
        public string Message { get; private set; }

        public TResult ResultAs<TResult>() where TResult : class
        {
            JObject result = this.Result;
            // Null when the reply had no "result"; otherwise Json.NET maps the result onto
            // TResult.
            return result == null ? null : result.ToObject<TResult>();
        }
    }
}
