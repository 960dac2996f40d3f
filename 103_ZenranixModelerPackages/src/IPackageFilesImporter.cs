/*
 * Restores the files belonging to a named document from an opened zip package.
 */
using Ionic.Zip;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Packages;

[RegisterAll]
public interface IPackageFilesImporter
{
	void ImportFiles(INamedDocument document, ZipFile zipFile);
}
