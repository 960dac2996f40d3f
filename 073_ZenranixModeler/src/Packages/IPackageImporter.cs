/*
 * Opens a package zip from a path or a stream, reads its PackageXml, and turns that PackageXml
 * into PackageMetadata. The output of ReadPackageXml therefore feeds GetPackageMetadata.
 */
using System.IO;
using Ionic.Zip;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Packages.Xml;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Packages
{
    public interface IPackageImporter
    {
        ZipFile ReadZipFile(string packageFilePath);
        ZipFile ReadZipFile(Stream packageStream);
        PackageMetadata GetPackageMetadata(PackageXml packageXml);
        PackageXml ReadPackageXml(ZipFile zipFile);
    }
}
