/*
 * Imports a package file into a project and reports success, failure or cancellation.
 */
using Zenranix.Modeler.ProjectHandling.Creators;

namespace Zenranix.Modeler.ProjectHandling.Packages
{
    public enum ImportPackageStatus
    {
        Success,
        Failure,
        Cancelled
    }

    public interface IProjectPackageImporterUI
    {
        /// <summary>
        /// Takes a suggested new project name and flags app store downloads.
        /// </summary>
        ImportPackageStatus Import(string packageFilePath, string suggestedNewProjectName, bool isAppStoreDownload, string processTitle);

        /// <summary>
        /// Takes a full creation config instead of a suggested name.
        /// </summary>
        ImportPackageStatus Import(string packageFilePath, CreateProjectConfig config, string processTitle, bool isNewProject);
    }
}
