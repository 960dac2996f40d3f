/*
 * Reads package metadata and loads a project file from an opened zip package.
 */
using Ionic.Zip;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Packages;

public interface IModelerPackageImporter
{
	ModelerPackage ReadPackageXml(ZipFile zipFile, PackageType expectedType);

	IProject LoadProject(ZipFile zipFile, string projectFilePath);
}
