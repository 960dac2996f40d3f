/*
 * Adds the files belonging to a named document to a package manifest.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Packages;

[RegisterAll]
public interface IPackageFilesExporter
{
	void ExportFiles(PackageManifest packageManifest, INamedDocument document);
}
