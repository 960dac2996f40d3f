/*
 * Creates packagers for a whole project, one module or a document module, each from a package
 * path, project, project directory and project file name.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Packages
{
    public interface IPackagerFactory
    {
        IPackager CreateProjectPackager(string packageFilePath, IProject project, string projectDir, string projectFileName);
        IPackager CreateModulePackager(string packageFilePath, IProject project, string projectDir, string projectFileName, string moduleName);
        IPackager CreateDocumentPackager(string packageFilePath, IProject project, string projectDir, string projectFileName, string documentModuleName);
    }
}
