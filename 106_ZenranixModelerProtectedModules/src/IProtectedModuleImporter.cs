using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProtectedModules
{
	/// <summary>
	/// Reads one protected-module package into a protected module of the project.
	/// </summary>
	public interface IProtectedModuleImporter
	{
		/// <summary>
		/// The module's files are extracted only when an extraction path is given.
		/// </summary>
		Result<IProtectedModule> LoadProtectedModule(IProject project, string protectedModulePath, Option<string> moduleFilesExtractionPath, Option<AppStoreInfo> appStoreInfo);
	}
}
