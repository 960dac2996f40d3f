/*
 * Contract for file system plugins: building a project's structure, synchronizing it under a
 * SynchronizeMode, and listing project and module files. GetModuleDirectory returns an Option, so
 * a module can have no directory.
 */
namespace Zenranix.Modeler.Main.FileSystems
{
	using System.Collections.Generic;
	using Core;
	using Utility;
	using Zenranix.Common;
	using Zenranix.Modeler.Utility;

	[RegisterAll]
	public interface IFileSystemPlugin
	{
		void CreateFileSystemStructure(IProject project);
		bool Synchronize(IProject project, SynchronizeMode mode);
		IEnumerable<string> GetModuleFiles(string projectDir, IModule module);
		Option<string> GetModuleDirectory(string projectDir, string moduleName);
		IEnumerable<string> GetProjectFiles(IProject project);
	}
}
