/*
 * Finds which code actions of a module point at files that do not exist under the project
 * directory.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Packages
{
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
            // Any stops at the first action with a missing file, since the query is lazy.
            return GetActionsWithMissingFiles(project, module).Any();
        }

        public IEnumerable<string> GetActionsWithMissingFiles(IProject project, IModule module)
        {
            // Each action's file path is relative to the project directory; the action's name is
            // yielded when the combined path has no file.
            return codeFilesManager.GetRelativeFilePathsByAction(module)
                .Where(anp => !File.Exists(Path.Combine(project.ProjectDir, anp.FilePath)))
                .Select(m => m.ActionName);
        }
    }
}
