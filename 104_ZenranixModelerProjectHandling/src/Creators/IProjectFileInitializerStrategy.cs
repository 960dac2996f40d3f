/*
 * Supplies the host behaviour the file initializer relies on: reporting messages, backing up and
 * restoring the project file, and answering yes-or-no decisions.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProjectHandling.Creators
{
    public interface IProjectFileInitializerStrategy
    {
        void ReportError(string message, System.Exception exception = null);
        void ReportInfo(string message);
        bool GetDebugLogEnabled();
        bool TryBackupProjectFile(string projectFilePath);
        bool ContinueAfterLoadException();
        bool WarnAboutDevelopmentVersions(Metadata metadata);
        Result TryRestoreProjectFile(string projectFilePath);
    }
}
