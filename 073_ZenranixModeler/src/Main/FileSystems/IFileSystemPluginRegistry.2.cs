/*
 * Registry over file system plugins, exposing them through Plugins and offering project-wide
 * operations: creating structure, synchronizing directly, or launching a synchronize process.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Main.FileSystems
{
	/// <summary>
	///  Manages the registration of file system plugins
	/// </summary>
	public interface IFileSystemPluginRegistry
	{
		IEnumerable<IFileSystemPlugin> Plugins { get; }

		void CreateFileSystemStructure(IProject project);

		/// <summary>
		/// Takes the project as a Func rather than a value; mode defaults to Normal, which is zero
		/// with no flags set.
		/// </summary>
		void AddSynchronizeStep(IProcess process, Func<IProject> getProject, SynchronizeMode mode = SynchronizeMode.Normal);
		bool Synchronize(IProject project, SynchronizeMode mode);
		bool LaunchSynchronizeProcess(IProject project);
	}
}
