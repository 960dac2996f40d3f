/*
 * Declares a factory that creates a differences renderer for a storage unit, optionally with base
 * and new file paths.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DiffLib
{
    public interface IDifferencesRendererFactory
    {
        IDifferencesRenderer Create(IStorageUnit storageUnit);

        IDifferencesRenderer Create(IStorageUnit storageUnit, string baseFilePath, string newFilePath);
    }
}
