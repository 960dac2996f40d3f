using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Packages;

/// <summary>
/// Replaces generic imports with an alternative processing.
/// An input module file has to be detected first before we return true.
/// </summary>
[RegisterAll]
public interface IAlternativeModulePackageImporter
{
	/// <summary>
	/// Detects if an alternative import process can be applied for a module.
	/// The detection can use types of files or the necessity to create a alternative user interface.
	/// </summary>
	/// <param name="moduleFilePath">The filesystem path to the module</param>
	/// <returns>True, if the alternative import handler can be applied.</returns>
	bool CanImportModule(string moduleFilePath);

	/// <summary>
	/// The called method to set up input and process UI's of the module import.
	/// </summary>
	/// <param name="project">Target project</param>
	/// <param name="moduleFilePath">Path to the mpk file</param>
	/// <param name="appStoreInfo">Appstore source information if existing. Empty for automatic/no app store sources.</param>
	/// <returns>The final module object or Option.Empty</returns>
	Option<IModule> ImportModule(IProject project, string moduleFilePath, Option<AppStoreInfo> appStoreInfo);
}
