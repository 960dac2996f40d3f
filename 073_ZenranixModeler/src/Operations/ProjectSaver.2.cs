/*
 * Writes a project to a database file and reports success or failure as a Result instead of
 * throwing.
 */
using Zenranix.Modeler.Api;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using System;

namespace Zenranix.Modeler.Operations
{
    [Service]
    internal class ProjectSaver : IProjectSaver
    {
        private readonly IFileSystem fileSystem;

        public ProjectSaver(IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
        }

        public Result SaveProject(IProject project, string filePath, IProgressInfo info = null)
        {
            // The global current project is switched to the one being saved while Database.Create
            // runs. The finally block restores the previous value, even when saving fails.
            var prev = ModelerCore.Instance.Project;
            ModelerCore.Instance.Project = project;

            try
            {
                Database.Create(fileSystem, filePath, project, info);
                return Result.Success();
            }
            catch (Exception exception)
            {
                // The failure text includes the exception message, and the exception itself is
                // attached to the result.
                return Result.Failure($"An error occurred while saving the project: {exception.Message}").WithException(exception);
            }
            finally
            {
                ModelerCore.Instance.Project = prev;
            }
        }
    }
}
