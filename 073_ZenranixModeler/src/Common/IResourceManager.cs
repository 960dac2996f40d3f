using Zenranix.Modeler.Core;

// ReSharper disable UnusedMemberInSuper.Global -- roslyn doesn't look past InternalsVisibleTo => false positives

namespace Zenranix.Modeler.Common
{
    // A resource manager manages the state of a resource itself on the file system.
    // It does not manage or care about any (other) documents that reference the resource.
    public interface IResourceManager<in T>
    {
        /// <summary>
        /// Same contract as the obsolete model methods, with the document passed in explicitly.
        /// </summary>
        bool UpdateFileSystemForMove(T document, ActionMode mode, IModule oldContainer, string oldName, IModule newContainer, string newName);

        void UpdateFileSystemForDelete(T document);

        void UpdateFileSystemForRestore(T document);
    }
}
