/*
 * Plain holder of per-deployment values that DeploymentProcessBuilder fills from its arguments and
 * from the Java and Gradle location providers, then passes to every deployment worker.
 */
using Zenranix.Modeler.Settings;

namespace Zenranix.Modeler.Deployment
{
	/// <summary>
	/// Settings that regard one specific deployment.
	/// </summary>
	public class DeploymentSettings
	{
		public IConfiguration Configuration { get; set; }

		public DeploymentMode Mode { get; set; }

		/// <summary>
		/// Null when no JDK is configured for the project's Java version.
		/// </summary>
		public string JavaHomeDir { get; set; }

		public string JavaExePath { get; set; }

		public string GradleExePath { get; set; }

		/// <summary>
		/// Extra arguments passed to Gradle.
		/// </summary>
		public string ExtraGradleArguments { get; set; }

		/// <summary>
		/// Only used when MDA is to be created, or when the console application is used.
		/// </summary>
		public string MdaFilePath { get; set; }

		/// <summary>
		/// Only used when the console application is used.
		/// </summary>
		public bool IsConsoleMode { get; set; }

		/// <summary>
		/// Only used when creating Java sources.
		/// </summary>
		public bool GenerateFullJavaDebugInfo { get; set; }
	}
}
