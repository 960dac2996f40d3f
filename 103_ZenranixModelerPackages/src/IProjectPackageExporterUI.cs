using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Packages;

/// <summary>
/// Utility for exporting a complete project as a MPR (.mpr), using the GUI to ask the user for a file name and present errors and progress information.
/// </summary>
public interface IProjectPackageExporterUI
{
	/// <summary>
	/// Shows a save dialog to export the project under the selected filename (without suffix).
	/// </summary>
	/// <param name="project">The project to export.</param>
	void Export(IProject project);
}
