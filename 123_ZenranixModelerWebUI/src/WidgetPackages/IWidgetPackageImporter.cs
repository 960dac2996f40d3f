/*
 * Loads widget packages from a path into caller-supplied package and error lists, and parses one
 * package from a zip file or file path.
 */
using System.Collections.Generic;
using Ionic.Zip;

namespace Zenranix.Modeler.WebUI.WidgetPackages
{
    public interface IWidgetPackageImporter
    {
        void LoadWidgetPackages(string widgetsPath, IList<WidgetPackage> packages, IList<string> errorMessages);

        WidgetPackage ParsePackage(ZipFile zipFile);
        WidgetPackage ParsePackage(string packageFilePath);
    }
}
