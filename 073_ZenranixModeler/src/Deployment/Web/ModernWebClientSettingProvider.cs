using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Projects;

#nullable disable

namespace Zenranix.Modeler.Deployment.Web
{
	/// <summary>
	/// The IModernWebClientSettingProvider that ProjectSecurity's strict-mode check and 076's deployment settings
	/// and dock take (no part held one); written from them and from 123's ModernWebClientUtil, which decides
	/// the same: the modern client is on unless the app's web UI settings keep "use optimized client" at No.
	/// </summary>
	[Service]
	internal class ModernWebClientSettingProvider : IModernWebClientSettingProvider
	{
		public bool IsModernClientEnabled(Zenranix.Modeler.Core.IProject project)
		{
			return project.Settings.SettingsParts.OfType<WebUIProjectSettingsPart>().First().UseOptimizedClient != UseOptimizedClient.No;
		}
	}
}
