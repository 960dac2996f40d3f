/*
 * Removes an installed modeler by starting its uninstaller and blocking under a progress message
 * until that process exits. The route is chosen by concrete type: MSI entries go through msiexec
 * with their package code, other installed entries run their recorded uninstall command, and
 * custom modelers are rejected.
 */
using System;
using System.Diagnostics;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;

namespace Zenranix.VersionSelector
{
	[Service]
	internal class ModelerUninstaller : IModelerUninstaller
	{
		public void Uninstall(IModelerInfo modelerInfo)
		{
			// A type that matches no case falls through, and nothing happens.
			switch (modelerInfo)
			{
				case CustomModeler _:
					throw new InvalidOperationException();
				case MsiInstalledModeler msiModelerInfo:
					MsiUninstall(msiModelerInfo);
					break;
				case InnoInstalledModeler innoModelerInfo:
					InnoUninstall(innoModelerInfo);
					break;
			}
		}

		private static void MsiUninstall(MsiInstalledModeler modelerInfo)
		{
			LaunchUninstallProcess(modelerInfo.DisplayVersion, new ProcessStartInfo("msiexec.exe", "/x " + modelerInfo.PackageGuid + " /passive"));
		}

		private static void InnoUninstall(InnoInstalledModeler modelerInfo)
		{
			// Trim strips the surrounding quotes from the stored command, because ProcessStartInfo
			// expects a bare file name.
			LaunchUninstallProcess(modelerInfo.DisplayVersion, new ProcessStartInfo(modelerInfo.UninstallString.Trim('"'), "/VERYSILENT /NORESTART /SUPPRESSMSGBOXES"));
		}

		private static void LaunchUninstallProcess(string zenranixVersion, ProcessStartInfo processStartInfo)
		{
			ProgressUtil.Do(string.Format("Uninstalling Zenranix {0}...", zenranixVersion), () =>
			{
				var p = Process.Start(processStartInfo);
				if (p == null)
					throw new InvalidOperationException("No process");
				p.WaitForExit();
			});
		}
	}
}
