/*
 * Reads a ModelerPackage from a zip, given the PackageType expected, and loads an IProject from
 * that zip using a project file path.
 */
using Ionic.Zip;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Packages
{
    using System.Windows.Forms;

    public interface IModelerPackageImporter
    {
        ModelerPackage ReadPackageXml(ZipFile zipFile, PackageType expectedType);

        IProject LoadProject(ZipFile zipFile, string projectFilePath);
    }
}
