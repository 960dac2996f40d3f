/*
 * A single styling setup entry point that hands the work to DataHubStyling.Init.
 */
using Zenranix.Modeler.Integration.View.Windows.DataHub;

namespace Zenranix.Modeler.Integration.View.Windows
{
	public static class Styling
	{
		public static void Init()
		{
			DataHubStyling.Init();
		}
	}
}
