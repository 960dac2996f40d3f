/*
 * Reports whether the modern web client is enabled for a given project.
 */
#nullable disable

namespace Zenranix.Modeler.Deployment.Web
{
	public interface IModernWebClientSettingProvider
	{
		bool IsModernClientEnabled(Zenranix.Modeler.Core.IProject project);
	}
}
