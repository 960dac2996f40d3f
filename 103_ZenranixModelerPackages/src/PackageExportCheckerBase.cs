/*
 * Reports which of a module's code actions have no file on disk, by resolving each action's
 * relative file path against the project directory.
 */
namespace Zenranix.Modeler.Packages
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Zenranix.Modeler.CodeActions;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Utility;

    /// <summary>
    /// Checks whether there are missing files needed to export a module as <see cref="Package"/>.
    /// </summary>
    [Service]
    public abstract class PackageExportCheckerBase
    {
        private readonly ICodeFilesManager codeFilesManager;
        protected PackageExportCheckerBase(ICodeFilesManager codeFilesManager)
        {
            this.codeFilesManager = codeFilesManager;
        }

        public bool HasMissingFiles(IProject project, IModule module)
        {
            return GetActionsWithMissingFiles(project, module).Any();
        }

        public IEnumerable<string> GetActionsWithMissingFiles(IProject project, IModule module)
        {
            // The query is deferred: file existence is checked each time the result is enumerated,
            // and HasMissingFiles stops at the first missing file.
            return from anp in codeFilesManager.GetRelativeFilePathsByAction(module)
                   where
                       !File.Exists(Path.Combine(project.ProjectDir, anp.FilePath))
                   select anp.ActionName;
        }
    }
}
