using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Packages;

/// <summary>
/// Augments solution export after the temp project has been created.
/// Subclassers can change the contents of a project that is about to be exported.
/// </summary>
[RegisterAll]
public interface IExportPackageHook
{
	/// <summary>
	/// Perform any work related to exporting.
	/// </summary>
	/// <param name="mprTempPath">Path to a copy of the project that is about to be exported. It can be freely modified before export begins.</param>
	/// <param name="info">May be used to report progress.</param>
	void Execute(string mprTempPath, IProgressInfo info);
}
