/*
 * Covers the steps of opening one project file: version check, loading, conversion and opening,
 * with the load outcome in LoadResult.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Utility.Progress;
using System;

namespace Zenranix.Modeler.ProjectHandling.Openers
{
    interface IProjectFileOpenerUI
    {
        /// <summary>
        /// Raised with the project once it has been converted.
        /// </summary>
        event Action<IProject> ProjectConverted;
        LoadResult LoadResult
        { get; }

        bool CheckProjectVersion();

        bool LoadProject(IProgressInfo info);

        /// <summary>
        /// Progress info may be left null; forceConvert defaults to false.
        /// </summary>
        bool ConvertProject(IProgressInfo info = null, bool forceConvert = false);

        OpenProjectResult OpenProject();
    }
}
