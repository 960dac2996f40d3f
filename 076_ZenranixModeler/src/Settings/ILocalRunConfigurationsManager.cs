using Zenranix.Common;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Settings
{
	/// <summary>
	/// Run configurations stored on this machine; ConfigurationsUpdated is raised when they change.
	/// </summary>
	public interface ILocalRunConfigurationsManager
	{
		/// <summary>
		/// Raised whenever the configurations are updated
		/// </summary>
		event Action ConfigurationsUpdated;

		/// <summary>
		/// Gets all local run configurations
		/// </summary>
		IEnumerable<IConfiguration> Configurations { get; }

		/// <summary>
		/// Gets or sets the active local run configuration
		/// </summary>
		[NotNull]
		IConfiguration ActiveConfiguration { get; set; }
	}
}
