/*
 * Keeps module code action directories on disk in step with module moves, deletions and restores.
 * Every directory operation goes through the version control connector. Each injected
 * IActionFileInfo supplies one action directory per module, so each operation loops over all of
 * them.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.Projects.Modules
{
    [Service]
    internal class ModuleResourceManager : IModuleResourceManager
    {
        private readonly IVersionControlConnector versionControlConnector;
        private readonly IEnumerable<IActionFileInfo> actionCodeInfos;

        public ModuleResourceManager(IVersionControlConnector versionControlConnector, IEnumerable<IActionFileInfo> actionCodeInfos)
        {
            this.versionControlConnector = versionControlConnector;
            this.actionCodeInfos = actionCodeInfos;
        }

        public bool UpdateFileSystemForMove(IModule module, ActionMode mode, IModule oldContainer, string oldName, IModule newContainer, string newName)
        {
            // A rename that changes only letter case, such as MyModule to mymodule, or no rename
            // at all, returns success without touching any directory.
            if (StringUtil.EqualsIgnoreCase(oldName, newName))
            {
                return true;
            }

            // Move the module's code action directories as well.
            var res = true;
            foreach (var codeInfo in actionCodeInfos)
            {
                // Both the old and new paths are built from module.Container combined with the old
                // and new names.
                var oldActionDir = codeInfo.GetModuleActionDirectory(module.Container, oldName, false);
                var newActionDir = codeInfo.GetModuleActionDirectory(module.Container, newName, false);
                var success = versionControlConnector.MoveDirectory("module", oldActionDir, newActionDir);
                // The &= keeps the loop going after a failed move, so every directory is
                // attempted; the result is true only if all moves succeeded.
                res &= success;
            }
            return res;
        }

        public void UpdateFileSystemForDelete(IModule module)
        {
            // Modules are counted across all categories; if another module with the same name
            // exists, its directories are left in place.
            if (module.Container.GetModules(ModuleCategory.All).Count(m => m.Name == module.Name) == 1)
            {
                // Last module with this name so delete corresponding code file deployment folder
                foreach (var codeInfo in actionCodeInfos)
                {
                    versionControlConnector.DeleteDirectory("module", codeInfo.GetModuleActionDirectory(module, false));
                }
            }
        }

        public void UpdateFileSystemForRestore(IModule module)
        {
            // Restore old module deployment folder.
            foreach (var codeInfo in actionCodeInfos)
            {
                var actionPath = codeInfo.GetModuleActionDirectory(module, false);
                // Only directories that are missing are reverted, so existing directories keep
                // their current contents.
                if (!Directory.Exists(actionPath))
                {
                    versionControlConnector.Revert(actionPath);
                }
            }
        }
    }
}
