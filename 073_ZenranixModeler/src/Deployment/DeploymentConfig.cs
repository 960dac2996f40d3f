/*
 * Holds the deployment directories and compile library list read as JSON from
 * Locations.DeploymentConfigFile. Read deserializes the file again on every call, with no caching.
 */
using System.Collections.Generic;
using System.IO;
using Zenranix.Common;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Deployment
{
    [UsedImplicitly]
    public class DeploymentConfig
    {
        /// <summary>
        /// The deserializer calls this constructor and then sets only the properties present in the
        /// JSON, so these empty defaults keep omitted properties non-null.
        /// </summary>
        public DeploymentConfig()
        {
            RunDir = "";
            CompileTargetDir = "";
            CompileLibs = new List<string>();
            ProjectBundlesDir = "";
        }

        [JsonProperty("RunDir")]
        public string RunDir { get; protected set; }

        [JsonProperty("CompileTargetDir")]
        public string CompileTargetDir { get; protected set; }

        [JsonProperty("CompileLibs")]
        public IList<string> CompileLibs { get; protected set; }

        [JsonProperty("ProjectBundlesDir")]
        public string ProjectBundlesDir { get; protected set; }

        /// <summary>
        /// File.ReadAllText throws when the file is missing or unreadable; each call returns a new
        /// instance.
        /// </summary>
        public static DeploymentConfig Read()
        {
            var settingsStr = File.ReadAllText(Locations.DeploymentConfigFile);

            return JsonConvert.DeserializeObject<DeploymentConfig>(settingsStr);
        }
    }
}
