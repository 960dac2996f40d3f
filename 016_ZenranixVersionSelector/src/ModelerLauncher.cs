/*
 * Starts the chosen modeler's executable with the given arguments and returns without waiting for
 * it; a null modeler does nothing, and any failure to start is rethrown as
 * VersionSelectorException naming the path.
 */
using System;
using System.Diagnostics;
using Zenranix.Modeler.Utility;

namespace Zenranix.VersionSelector
{
	[Service]
	internal class ModelerLauncher : IModelerLauncher
	{
		public void Launch(IModelerInfo modelerInfo, string arguments)
		{
			if (modelerInfo == null)
				return;

			try
			{
				var p = new Process();
				p.StartInfo.FileName = modelerInfo.ModelerExePath;
				p.StartInfo.Arguments = arguments;
				p.Start();
			}
			catch (Exception ex)
			{
				throw new VersionSelectorException($"Unable to start Zenranix Studio Pro located at '{modelerInfo.ModelerExePath}'.", ex);
			}
		}
	}
}
