using System;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
#nullable enable

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Interface for objects that can be renamed.
    /// </summary>
    /// <remarks>
    /// Objects can be renamed directly from the <c>Project Explorer</c> widget.
    /// Domain model objects (enumerations, value mappings, entities etc.) keep a reference to their owner,
    /// which is the <c>Domain Model</c>. Using this reference we can check if the new name is valid or not.
    /// </remarks>
    public interface IRenameableObject : INamedObject, IStorageObject
    {
        /// <summary>
        /// Renames with impact analysis driven by the given renamer. Use ObsoleteRename when no
        /// renamer can be supplied. UnsafeRename skips all checks and file updates.
        /// </summary>
        bool Rename(IRenamer renamer, ActionMode mode, String newName, bool confirm);

        bool ObsoleteRename(ActionMode mode, String newName, bool confirm);

        /// <summary>
        /// Renames the object, without checking whether it will break any application logic, and without updating file-based resources.
        /// If you don't need to (or can't) control the source for the impact analysis, it is strongly suggested to use <see cref="IRenameableObject.ObsoleteRename"/> instead.
        /// </summary>
        void UnsafeRename(string newName);
    }
}
