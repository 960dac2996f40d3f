/*
 * Holds a working directory and environment variables for a process, collecting variables in a
 * dictionary that callers read back as key-value pairs.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Utility.Processes
{
    public class ProcessSettings
    {
        private readonly Dictionary<string, string> environmentVariables;

        public ProcessSettings()
        {
            environmentVariables = new Dictionary<string, string>();
        }

        public string WorkingDirectory { get; set; }

        public void AddEnvironmentVariable(string key, string value)
        {
            // Dictionary.Add throws on a null or repeated key, so each name can be added only
            // once.
            environmentVariables.Add(key, value);
        }

        public IEnumerable<KeyValuePair<string, string>> EnvironmentVariables { get { return environmentVariables; } }
    }
}
