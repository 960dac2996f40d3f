/*
 * Extension-facing proxy for a concrete modeler folder, adding an id and a renamable name to the
 * shared folder behaviour. Renames run through the proxy transaction: the new name is validated,
 * and the old one is restored on undo.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Extension.Model.Projects;
using Zenranix.Modeler.Storage;
using ActionMode = Zenranix.Modeler.Common.ActionMode;
using Folder = Zenranix.Modeler.Projects.Folder;

namespace Zenranix.Modeler.Extension.Loader.ModelProxies.Projects
{
    internal class FolderProxy : FolderBaseProxy, IFolder
    {
        /// <summary>
        /// Kept as the concrete Folder type, next to the base class's FolderBase field, so that the
        /// rename call is reachable.
        /// </summary>
        private readonly Folder original;

        public FolderProxy(Folder original, ProxyCache proxyCache) : base(original, proxyCache)
        {
            this.original = original;
        }

        public string Id => original.ID.ToString();

        public string Name
        {
            get => original.Name;
            set
            {
                var originalValue = original.Name;
                // An equal name is a no-op, so nothing is recorded in the transaction.
                if (originalValue == value)
                    return;

                proxyCache.GetRunningTransaction().RunAction(original,
                    () =>
                    {
                        // A false result from CheckAndDo is raised as an argument error inside the
                        // transaction.
                        Validate.Argument(original.ObsoleteRename(ActionMode.CheckAndDo, value, false),
                            "Name is not valid or is not unique");
                    }, () =>
                    {
                        original.ObsoleteRename(ActionMode.Do, originalValue, false);
                    });
            }
        }
    }
}
