using System;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Common
{
    public interface IFileSystemResource
    {
        /// <summary>
        /// Update the file system for a document with the given name moved from the oldContainer to the newContainer. In theory this is a move operation, but sometimes the name of the object changes in the same step. Because the object name already changed we also need the oldName.
        /// </summary>
        /// <returns>True if something happened on the modeler.filesystem; false if not necessary.</returns>
        [Obsolete("Use an I*ResourceManager instead of directly calling this method on a model.")]
        bool UpdateFileSystemForMove(ActionMode mode, IModule oldContainer, string oldName, IModule newContainer, string newName);

        /// <summary>
        /// Update the file system for the name of this document as soon as the document is removed.
        /// </summary>
        [Obsolete("Use an I*ResourceManager instead of directly calling this method on a model.")]
        void UpdateFileSystemForDelete();

        /// <summary>
        /// Update the file system for the name of this document as soon as the document is restored.
        /// </summary>
        [Obsolete("Use an I*ResourceManager instead of directly calling this method on a model.")]
        void UpdateFileSystemForRestore();    
    }
}
