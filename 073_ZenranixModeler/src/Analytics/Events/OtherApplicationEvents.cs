/*
 * Holds the smaller application events. Sign in, sign out, project closed and session end carry no
 * data and return an empty dictionary. Project opened sends its version control kind, stop app
 * sends its result, and session start merges system and screen data into one flat payload.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.Analytics.Events
{
    public class SignInApplicationEvent : IApplicationEvent
    {
        public string ApplicationEventType => "SIGN_IN";
        public Dictionary<string, string> ToDictionary()
        {
            // A new dictionary is returned on each call, so callers can change it without
            // affecting later calls.
            return new Dictionary<string, string>();
        }
    }

    public class SignOutApplicationEvent : IApplicationEvent
    {
        public string ApplicationEventType => "SIGN_OUT";

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>();
        }
    }

    public class ProjectClosedApplicationEvent : IApplicationEvent
    {
        public string ApplicationEventType => "PROJECT_CLOSED";

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>();
        }
    }

    public class ProjectOpenedApplicationEvent : IApplicationEvent
    {
        public VersionControlType VersionControlType { get; }
        public ProjectOpenedApplicationEvent(VersionControlType versionControlType)
        {
            VersionControlType = versionControlType;
        }

        public string ApplicationEventType => "PROJECT_OPENED";

        public Dictionary<string, string> ToDictionary()
        {
            // Sent as the member name, for example External for VersionControlType.External.
            var versionControlType = System.Enum.GetName(typeof(VersionControlType), this.VersionControlType);
            return new Dictionary<string, string>
            {
                ["version_control_type"] = versionControlType
            };
        }
    }

    public class StopAppApplicationEvent : IApplicationEvent
    {
        private readonly string result;

        public string ApplicationEventType => "STOP_APP";

        public StopAppApplicationEvent(bool stoppedSuccessfully)
        {
            // The bool is mapped to OperationResult at construction: true gives Success and false
            // gives Fail.
            this.result = System.Enum.GetName(typeof(OperationResult), stoppedSuccessfully ? OperationResult.Success : OperationResult.Fail);

        }
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                ["run_stop_result"] = result,
            };
        }
    }

    public class SessionEndApplicationEvent : IApplicationEvent
    {
        public string ApplicationEventType => "SESSION_END";

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>();
        }
    }

    public class SessionStartApplicationEvent : IApplicationEvent
    {
        /// <summary>
        /// Both sequences are kept as given and read each time ToDictionary runs.
        /// </summary>
        private readonly IEnumerable<KeyValuePair<string, string>> systemData;
        private readonly IEnumerable<KeyValuePair<string,object>> screenData;

        public string ApplicationEventType => "SESSION_START";

        public SessionStartApplicationEvent(IEnumerable<KeyValuePair<string, string>> systemData, IEnumerable<KeyValuePair<string, object>> screenData)
        {
            this.systemData = systemData;
            this.screenData = screenData;
        }

        public Dictionary<string, string> ToDictionary()
        {
            var result = new Dictionary<string, string>();
            // System values are copied unchanged. Add throws if a key repeats, including a screen
            // key equal to a system key.
            foreach (var (key, value) in systemData)
            {
                result.Add(key, value);
            }

            foreach (var (key, o) in screenData)
            {
                // Screen values are serialized to JSON, so the number 1920 becomes 1920 while a
                // string value keeps its surrounding quotes.
                result.Add(key, Newtonsoft.Json.JsonConvert.SerializeObject(o));
            }

            return result;
        }
    }
}
