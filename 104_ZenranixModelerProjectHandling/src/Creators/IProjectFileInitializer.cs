/*
 * Contract for checking a project file's version, loading it, converting and saving it, and saving
 * it in place. Each step reports progress through an IProgressInfo. The check and load steps
 * return a three-way status and hand back metadata or the load result through out parameters,
 * while the save steps return only a success flag.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.ProjectHandling.Creators
{
    public interface IProjectFileInitializer
    {
        ProcessProjectStatus CheckProjectVersion(string projectFilePath, bool isNewProject, out Metadata metadata);
        ProcessProjectStatus LoadProject(string projectFilePath, IProgressInfo info, out LoadResult loadResult);
        bool ConvertAndSaveProject(IProgressInfo info, IProject project, string projectFilePath, DatabaseFormat databaseFormat, Option<string> languageCode, Option<string> sprintrProjectID);
        bool SaveInPlace(IProgressInfo info, IProject project, string projectFilePath, DatabaseFormat databaseFormat);
    }

    /// <summary>
    /// Cancelled is a separate outcome from Failure.
    /// </summary>
    public enum ProcessProjectStatus
    {
        Success,
        Failure,
        Cancelled
    }
}
