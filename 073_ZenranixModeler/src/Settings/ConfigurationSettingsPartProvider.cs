/*
 * Service that builds a new ConfigurationSettings part for the given project settings.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{
	[Service]
	class ConfigurationSettingsPartProvider : IProjectSettingsPartProvider
	{
		public IProjectSettingsPart CreatePart(IProjectSettings container)
		{
			return new ConfigurationSettings(container);
		}
	}
}
