/*
 * Collects the settings for one runtime start and turns them into the parameter dictionary that
 * StartupManager sends through UpdateConfiguration.
 */
using System.Collections.Generic;
using System.IO;
using System.Security;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;

namespace Zenranix.Modeler.RuntimeConnector
{
    public class StartupInfo
    {
        /// <summary>
        /// Defaults to Development mode, to asking before a database sync, and to a DDL log folder
        /// of data/database under basePath.
        /// </summary>
        public StartupInfo(string runtimePath, int runtimePort, string runtimeListenAddresses, string basePath)
        {
            RuntimePath = runtimePath;
            RuntimePort = runtimePort;
            RuntimeListenAddresses = runtimeListenAddresses;
            BasePath = basePath;
            StartupMode = StartupMode.Development;
            AskToSyncDatabase = true;
            DdlCommandsLogDirectory = Path.Combine(basePath, "data", "database");
            Configuration = new Dictionary<string, string>();
            Constants = new Dictionary<string, string>();
        }

        public string RuntimePath { get; }

        public int RuntimePort { get; }

        public string RuntimeListenAddresses { get; }

        public string BasePath { get; }

        public StartupMode StartupMode { get; set; }

        public bool AskToSyncDatabase { get; set; }

        public string DdlCommandsLogDirectory { get; }

        public Dictionary<string, string> Configuration { get; }

        public Dictionary<string, string> Constants { get; }

        [JsonConverter(typeof(SecureStringJsonConverter))]
        public SecureString AdminPassword { get; set; }

        public Dictionary<string, object> GetParameters()
        {
            // DTAPMode is the first letter of the mode's name, so Development gives "D".
            var parameters = new Dictionary<string, object>
            {
                { "RuntimePath", RuntimePath },
                { "BasePath", BasePath },
                { "DTAPMode", StartupMode.ToString().Substring(0, 1) }
            };

            foreach (var kvp in Configuration)
            {
                // Configuration entries cannot replace RuntimePath, BasePath or DTAPMode, because
                // keys already present are skipped.
                if (!parameters.ContainsKey(kvp.Key))
                {
                    parameters.Add(kvp.Key, kvp.Value);
                }
            }

            var constants = new Dictionary<string, object>();

            foreach (var kvp in Constants)
            {
                constants.Add(kvp.Key, kvp.Value);
            }

            // Constants are copied into their own dictionary and stored by indexer, which
            // overrides any Configuration entry also named MicroflowConstants.
            parameters["MicroflowConstants"] = constants;

            return parameters;
        }
    }
}
