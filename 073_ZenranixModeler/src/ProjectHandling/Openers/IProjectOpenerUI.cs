/*
 * Declares UI entry points that open a project by file path, directory, package or Sprintr ID;
 * some report an OpenProjectStatus, others a result object, a bool or nothing.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProjectHandling.Openers;

public interface IProjectOpenerUI
{
    void OpenRecentProject(string projectFilePath);
    OpenProjectStatus OpenSprintrProject(string sprintrProjectID);
    OpenProjectResult OpenFileProject(string projectFilePath);
    OpenProjectStatus OpenProject(string projectDirectory);
    bool ImportProjectPackage(string packageFilePath);
    void OpenOrImportProject(string projectPath);
}

public enum OpenProjectStatus
{
    Success,
    Cancelled,
    OtherError,
    CannotLock,
    FileNotFound,
    SprintrAppNotFound,
    Untrusted,
    Unknown,
}
