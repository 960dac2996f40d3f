/*
 * Holds the deployment run and compile paths and the compile libraries, read from the JSON file at
 * Locations.DeploymentConfigFile by Json.NET.
 */
using System.Collections.Generic;
using System.IO;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Deployment
{
	[UsedImplicitly]
	public class DeploymentConfig
	{
		/// <summary>
		/// Empty defaults keep every property non-null when the JSON leaves one out.
		/// </summary>
		public DeploymentConfig()
		{
			this.RunDir = "";
			this.CompileTargetDir = "";
			this.CompileLibs = new List<string>();
			this.ProjectBundlesDir = "";
		}

		/// <summary>
		/// JsonProperty lets Json.NET fill these protected setters during deserialization.
		/// </summary>
		[JsonProperty("RunDir")]
		public string RunDir { get; protected set; }

		[JsonProperty("CompileTargetDir")]
		public string CompileTargetDir { get; protected set; }

		[JsonProperty("CompileLibs")]
		public IList<string> CompileLibs { get; protected set; }

		[JsonProperty("ProjectBundlesDir")]
		public string ProjectBundlesDir { get; protected set; }

		/// <summary>
		/// Reads the whole file on each call. A missing file throws.
		/// </summary>
		public static DeploymentConfig Read()
		{
			return JsonConvert.DeserializeObject<DeploymentConfig>(File.ReadAllText(Locations.DeploymentConfigFile));
		}
	}
}
