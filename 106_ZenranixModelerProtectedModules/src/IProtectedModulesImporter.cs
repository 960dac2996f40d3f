using System;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.ProtectedModules
{
	/// <summary>
	/// Synchronises a project's protected (add-on) modules with the packages in its "modules" folder.
	/// </summary>
	public interface IProtectedModulesImporter
	{
		/// <summary>
		/// Raised once per synchronisation with the modules added, changed and removed.
		/// </summary>
		event EventHandler<ProtectedModulesChangedEventArgs> ProtectedModulesChanged;

		void ImportProtectedModules(string projectDirectory, Project targetProject, SynchronizeMode mode);
	}
}
