using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Packages.Export;

/// <summary>
/// Finds actions in files (ClientCodeActions and JavaActions) which no longer exist on disk.
/// </summary>
public interface IActionsWithMissingFilesFinder
{
	/// <summary>
	/// Returns the names of actions in the module whose files are missing.
	/// </summary>
	IEnumerable<string> GetActionsWithMissingFiles(IModule module);

	(IEnumerable<string>, string) GetActionsAndSourcesWithMissingFiles(IModule module);
}
