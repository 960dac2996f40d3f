/*
 * Imports a modeler package from an opened zip file into a project built from the given config and
 * title.
 */
using Ionic.Zip;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.ProjectHandling.Creators;

namespace Zenranix.Modeler.ProjectHandling.Packages
{
    interface IProjectPackageImporter
    {
        IProject Import(CreateProjectConfig config, ZipFile zipFile, ModelerPackage package, string title, bool isNewProject);
    }
}
