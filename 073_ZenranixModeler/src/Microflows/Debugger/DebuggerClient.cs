/*
 * Talks to a runtime debugger over HTTP. Every action is a JSON POST to one URL: DebuggerRequest
 * builds it, PerformRequest sends it, and DebuggerResponse parses the reply. StartSession must
 * succeed first, because the session token it returns is stored and every later request carries
 * it. Events from the runtime come through an EventPoller created in the constructor, and this
 * client raises them again as its own events. ConvertValue turns the runtime's typed JSON values
 * into display objects with invariant-culture text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.Microflows.Debugger
{
    internal class DebuggerClient : IDebuggerClient
    {
        /// <summary>
        /// Display text for a missing value. Both a value of type "null" and an absent "value" key
        /// show as this.
        /// </summary>
        private const string NULL_VALUE = "(empty)";
        /// <summary>
        /// The only action that CreateRequest lets through without a session token.
        /// </summary>
        private const string START_SESSION_ACTION_NAME = "start_session";

        private readonly string url;
        private readonly SecureString password;
        private readonly string userAgent;
        private readonly EventPoller eventPoller;
        /// <summary>
        /// Null until StartSession succeeds. While it is null, CreateRequest refuses every action
        /// except start_session.
        /// </summary>
        private string sessionToken;

        public event Action<TerminateDebugSessionEvent> TerminateDebugSessionEventReceived;
        public event Action<DebugEvent> DebugEventReceived;
        public event Action<DisconnectedType, Exception> Disconnected;

        public DebuggerClient(string url, SecureString password, string userAgent)
        {
            if (!url.EndsWith("/"))
            {
                url += "/";
            }

            this.url = url;
            this.password = password;
            this.userAgent = userAgent;

            this.eventPoller = new EventPoller(this);
            // Each poller event is passed on to this client's subscribers. The handler is copied
            // to a local first, so a subscriber removed between the null check and the call cannot
            // cause a NullReferenceException.
            this.eventPoller.DebugEventReceived += e =>
            {
                var eventReceived = DebugEventReceived;
                if (eventReceived != null)
                    eventReceived(e);
            };
            this.eventPoller.TerminateDebugSessionEventReceived += e =>
            {
                var eventReceived = TerminateDebugSessionEventReceived;
                if (eventReceived != null)
                    eventReceived(e);
            };
            this.eventPoller.Disconnected += (type, exception) =>
            {
                var disconnected = Disconnected;
                if (disconnected != null)
                    disconnected(type, exception);
            };
        }

        /// <summary>
        /// Every request starts here. The builder gets the current token, and ToJson leaves the
        /// token out when it is null.
        /// </summary>
        internal DebuggerRequest CreateRequest(string actionName)
        {
            if (actionName != START_SESSION_ACTION_NAME && sessionToken == null)
            {
                throw new InvalidOperationException("Use StartSession to setup a session first.");
            }
            return new DebuggerRequest(this, actionName, sessionToken);
        }

        public IStartSessionResult StartSession(IEnumerable<DebuggerBreakpoint> breakpoints)
        {
            // The breakpoints sequence is only enumerated when the request is serialized. The
            // token is stored only after Execute returns without throwing, so a failed start
            // leaves the client without a session.
            StartSessionResult startSessionResult = CreateRequest(START_SESSION_ACTION_NAME)
                .Param("breakpoints", breakpoints)
                .Execute()
                .ResultAs<StartSessionResult>();
            this.sessionToken = startSessionResult.SessionToken;
            return startSessionResult;
        }

        public void StopSession()
        {
            CreateRequest("stop_session").Execute();
        }

        public void IssueCommand(DebuggerCommand command, Guid debugId)
        {
            this.ExecuteControlCommand(GetCommandName(command), debugId);
        }


        /// <summary>
        /// Maps a command to its action name on the wire. Any other enum value, including a cast of
        /// an undefined number, throws ArgumentOutOfRangeException.
        /// </summary>
        private static string GetCommandName(DebuggerCommand command)
        {
            switch (command)
            {
                case DebuggerCommand.StepInto:
                    return "step_into";
                case DebuggerCommand.StepOver:
                    return "step_over";
                case DebuggerCommand.StepOut:
                    return "step_out";
                case DebuggerCommand.Continue:
                    return "continue";
                default:
                    throw new ArgumentOutOfRangeException("command");
            }
        }

        private void ExecuteControlCommand(string commandName, Guid debugId)
        {
            // debug_id names the paused microflow that the step or continue applies to. It is sent
            // as Guid.ToString text, in the hyphenated "D" format.
            CreateRequest(commandName)
                .Param("debug_id", debugId.ToString())
                .Execute();
        }

        public void AddBreakpoint(DebuggerBreakpoint breakpoint)
        {
            // The breakpoint's own JSON properties become the request's params directly, instead
            // of being nested under one parameter name.
            CreateRequest("add_breakpoint")
                .ParamObj(breakpoint)
                .Execute();
        }

        public void RemoveBreakpoint(String objectID)
        {
            CreateRequest("remove_breakpoint")
                .Param("object_id", objectID)
                .Execute();
        }

        public GetObjectResult GetObject(Guid debugId, string variableName)
        {
            return CreateRequest("get_object")
                .Param("debug_id", debugId.ToString())
                .Param("variable_name", variableName)
                .Execute()
                .ResultAs<GetObjectResult>();
        }

        public GetListResult GetList(Guid debugId, string variableName)
        {
            return CreateRequest("get_list")
                .Param("debug_id", debugId.ToString())
                .Param("variable_name", variableName)
                .Execute()
                .ResultAs<GetListResult>();
        }

        public GetObjectResult GetObjectFromList(Guid debugId, string variableName, int index)
        {
            return CreateRequest("get_object_from_list")
                .Param("debug_id", debugId.ToString())
                .Param("variable_name", variableName)
                .Param("index", index)
                .Execute()
                .ResultAs<GetObjectResult>();
        }

        /// <summary>
        /// Starts the poller that raises DebugEventReceived, TerminateDebugSessionEventReceived and
        /// Disconnected for this client.
        /// </summary>
        public void StartReceivingEvents()
        {
            this.eventPoller.Start();
        }

        public void StopReceivingEvents()
        {
            this.eventPoller.Stop();
        }

        public void ExecuteMicroflow(string microflowName)
        {
            CreateRequest("execute")
                .Param("microflow_name", microflowName)
                .Execute();
        }

        /// <summary>
        /// Posts the request's JSON and wraps the reply body. DebuggerResponse throws
        /// DebuggerException if the body cannot be parsed or reports a status of 1 or more.
        /// </summary>
        internal DebuggerResponse PerformRequest(DebuggerRequest request, int timeout)
        {
            String actionName = request.ActionName;
            HttpWebResponse webResponse = DoHttpRequest(this.url, this.password, this.userAgent, request.ToJson(), timeout);
            String responseText = HttpUtil.GetResponseText(webResponse);
            return new DebuggerResponse(actionName, responseText);
        }

        /// <summary>
        /// Gives DebuggerRequest.CreateHttpRequest a request with the same URL, headers and
        /// timeouts that PerformRequest uses, and leaves the body to the caller.
        /// </summary>
        internal HttpWebRequest CreateHttpRequest(int contentLength, int timeout)
        {
            return ComposeHttpRequest(this.url, this.password, this.userAgent, contentLength, timeout);
        }

        private static HttpWebResponse DoHttpRequest(string url, SecureString password, string userAgent, string json, int timeout)
        {
            // ContentLength must be the UTF-8 byte count, not the character count: "é" is one
            // character but two bytes.
            byte[] byteArray = Encoding.UTF8.GetBytes(json);
            var webRequest = ComposeHttpRequest(url, password, userAgent, byteArray.Length, timeout);

            try
            {
                // The body is written and the stream closed before GetResponse, which sends the
                // request and waits for the reply.
                using (var reqStream = webRequest.GetRequestStream())
                {
                    reqStream.Write(byteArray, 0, byteArray.Length);
                }

                return (HttpWebResponse)webRequest.GetResponse();
            }
            catch (WebException ex)
            {
                // Only HTTP 404 and 401 replies become typed DebuggerExceptions. A WebException
                // with no response, such as a refused connection or a timeout, or with any other
                // status, is rethrown by "throw;" with its original stack.
                var response = (HttpWebResponse)ex.Response;

                if (response != null && response.StatusCode == HttpStatusCode.NotFound)
                {
                    throw new DebuggerException(DebuggerExceptionType.NotFound, "There is no debugger.");
                }
                
                if (response != null && response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new DebuggerException(DebuggerExceptionType.Unauthorized, "Access denied.");
                }

                throw;
            }
        }

        private static HttpWebRequest ComposeHttpRequest(string url, SecureString password, string userAgent, int contentLength, int timeout)
        {
            // Every action goes to the same URL as a POST. The "action" field in the body chooses
            // the action, not the path.
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "POST";
            req.ContentType = "application/json; charset=utf-8";
            req.ContentLength = contentLength;
            // The header value is the password in plain text, encoded as UTF-8 and then as Base64.
            req.Headers.Add("X-Debugger-Authentication", Convert.ToBase64String(Encoding.UTF8.GetBytes(SecureStringUtil.ToUnsecuredString(password))));
            req.UserAgent = userAgent;
            // Timeout limits getting the request stream and the response. A ReadWriteTimeout of -1
            // puts no limit on stream reads and writes.
            req.Timeout = timeout;
            req.ReadWriteTimeout = -1;
            return req;
        }

        /// <summary>
        /// Turns one {"type": ..., "value": ...} object into a display value. inObject chooses
        /// Attribute for members of an object and Variable otherwise; references, reference sets,
        /// objects and lists use their own kinds either way. Example: {"type":"integer","value":42}
        /// gives a Variable of type "Integer" with the text "42".
        /// </summary>
        public static DebuggerValue ConvertValue(string name, JObject valueObj, bool inObject)
        {
            string typeKind = (string) valueObj["type"];
            var value = valueObj["value"];
            SimpleValueType svType = inObject ? SimpleValueType.Attribute : SimpleValueType.Variable;

            switch (typeKind)
            {
                case "null":
                    return new SimpleValue(svType, name, "Empty", NULL_VALUE);
                case "boolean":
                    return new SimpleValue(svType, name, "Boolean", value == null ? NULL_VALUE : ((bool)value ? "true" : "false"));
                case "auto_number":
                    return new SimpleValue(svType, name, "AutoNumber", value == null ? NULL_VALUE : LongValueToString(value));
                case "integer":
                    return new SimpleValue(svType, name, "Integer", value == null ? NULL_VALUE : LongValueToString(value));
                case "long":
                    return new SimpleValue(svType, name, "Long", value == null ? NULL_VALUE : LongValueToString(value));
                case "double":
                    return new SimpleValue(svType, name, "Float", value == null ? NULL_VALUE : DoubleValueToString(value));
                case "decimal":
                    // The decimal is shown as the token's string form and is not converted to
                    // double. The ?? applies to the DecimalValueToString result, so a token whose
                    // string cast gives null shows as empty text.
                    return new SimpleValue(svType, name, "Decimal", value == null ? NULL_VALUE : DecimalValueToString(value) ?? "");
                case "currency":
                    return new SimpleValue(svType, name, "Currency", value == null ? NULL_VALUE : DoubleValueToString(value));
                case "string":
                    // Passes both the raw text and a literal form. LiteralStringValue builds the
                    // literal form from the token's JSON encoding: single-quoted, with line breaks
                    // collapsed.
                    return new SimpleValue(svType, name, "String", value == null ? NULL_VALUE : (string)value, value == null ? NULL_VALUE : LiteralStringValue(value.ToString(Formatting.None)));
                case "hash_string":
                    return new SimpleValue(svType, name, "HashString", value == null ? NULL_VALUE : (string)value);
                case "date_time":
                    // DebuggerResponse parses with DateParseHandling.None, so both times arrive as
                    // the server's original strings; they are shown on two lines.
                    return new SimpleValue(svType, name, "Date and Time", value == null ? NULL_VALUE : "UTC time: " + (string)value + Environment.NewLine + "Session time: " + (string)valueObj["session_time"]);
                case "binary":
                    // Binary content is never shown, whatever the value.
                    return new SimpleValue(svType, name, "Binary", "(not shown)");
                case "enum":
                    string enumeration = (string) valueObj["enumeration_name"];
                    return new SimpleValue(svType, name, "Enumeration '" + enumeration + "'", value == null ? NULL_VALUE : (string)value);
                case "reference":
                    return new SimpleValue(SimpleValueType.Reference, name, "Reference", GetReferenceValue(value));
                case "reference_set":
                    // A missing value for a reference set is passed as null, and
                    // GetReferenceSetValue will then fail on Select.
                    return new SimpleValue(SimpleValueType.ReferenceSet, name, "Reference set", GetReferenceSetValue(value));
                case "object":
                    var entity = (string)valueObj["entity"];
                    var state = (string)valueObj["state"];
                    var id = (string)valueObj["id"];
                    return new ObjectValue(name, id, entity, state);
                case "list":
                    int size = (int)valueObj["size"];
                    return new ListValue(name, size);
                default:
                    // Unknown type kinds still display: the type name appears in double quotes,
                    // and the value is the whole object as compact JSON.
                    return new SimpleValue(svType, name, "\"" + typeKind + "\"", valueObj.ToString(Formatting.None));
            }
        }

        /// <summary>
        /// Works on the string's JSON encoding, so line breaks appear as two-character escapes, and
        /// each run of \n or \r\n escapes becomes one space. Example: the text a, newline, newline,
        /// b is encoded as "a\n\nb". That collapses to "a b", loses its outer quotes, and comes
        /// back as 'a b' after TruncateValue.
        /// </summary>
        private static string LiteralStringValue(string value)
        {
            var collapsedLineBreaks = Regex.Replace(value, @"(\\r\\n|\\n)+", " ");
            var innerValue = collapsedLineBreaks.Substring(1, collapsedLineBreaks.Length - 2); // Remove outer quotes
            return "'" + SimpleValue.TruncateValue(innerValue) + "'";
        }

        /// <summary>
        /// Invariant culture keeps locale formatting out of the output, e.g. -1234 becomes "-1234".
        /// </summary>
        private static String LongValueToString(JToken value)
        {
            return ((long)value).ToString(CultureInfo.InvariantCulture.NumberFormat);
        }

        private static String DoubleValueToString(JToken value)
        {
            return Convert.ToDouble(((JValue) value).Value).ToString(CultureInfo.InvariantCulture.NumberFormat);
        }

        private static String DecimalValueToString(JToken value)
        {
            return (string)value;
        }

        /// <summary>
        /// Shows a reference as its type followed by its object id. Example: type "M.E" with
        /// object_id "7" gives M.E (ID: "7"). Ids that ObjectValue.HasOfflineId accepts are
        /// labelled "offline ID" instead, and a null reference shows as "(empty)".
        /// </summary>
        private static string GetReferenceValue(JToken value)
        {
            return value == null ? NULL_VALUE : (string)value["type"] + (ObjectValue.HasOfflineId((string)value["object_id"]) ? " (offline ID: \"" : " (ID: \"") + (string)value["object_id"] + "\")";
        }

        /// <summary>
        /// Formats each reference as GetReferenceValue does and joins the results with
        /// EnumerableUtil.NewlineSeparated.
        /// </summary>
        private static string GetReferenceSetValue(IEnumerable<JToken> value)
        {
            return EnumerableUtil.NewlineSeparated(value.Select(GetReferenceValue));
        }
    }
}
