/*
 * Adds to INativeLauncher the bundling of iOS and Android builds, a check for whether it is
 * running, and building process info to launch a project.
 */
using System.Threading.Tasks;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment.Native;
using Zenranix.Modeler.Utility.Processes;

namespace Zenranix.Modeler.WebUI.Deployment.Native
{
	public interface INativePackager : INativeLauncher
	{
		Task BundleIOS(string path);
		Task BundleAndroid(string bundlePath, string assetsPath);
		bool IsRunning();
		ProcessInfo CreateProcessInfoForLaunch(IProject project);
	}
}
