using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Packages;
/// <summary>
/// Used to check whether a module package is export ready
/// </summary>
[RegisterAll]
public interface IPackageExportChecker
{
	/// <summary>
	/// Name of source of missing files (f.e. java actions, client actions).
	/// </summary>
	string SourceName { get; }
	/// <summary>
	/// Returns all actions in given module that will have missing files in exported package.
	/// </summary>
	IEnumerable<string> GetActionsWithMissingFiles(IProject project, IModule module);
	/// <summary>
	/// Returns true is module has actions with missing files in exported package
	/// </summary>
	bool HasMissingFiles(IProject project, IModule module);
}
