using Zenranix.Modeler.Storage;
#nullable enable

namespace Zenranix.Modeler.Common;

/// <summary>
/// The file resource handlers interface.
/// </summary>
public interface IFileContentDuplicator
{
    /// <summary>
    /// Duplicate a storage unit content in the filesystem.
    /// </summary>
    void UpdateFileSystemForDuplicate(IStorageUnit original, IStorageUnit duplicate);
}
