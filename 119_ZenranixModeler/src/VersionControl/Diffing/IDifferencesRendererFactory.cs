/*
 * Creates a differences renderer for a storage unit, either alone or with an explicit base file
 * path and new file path to compare.
 */
using Zenranix.Modeler.Storage;
namespace Zenranix.Modeler.VersionControl.Diffing
{
    public interface IDifferencesRendererFactory
    {
        IDifferencesRenderer Create(IStorageUnit storageUnit);
        IDifferencesRenderer Create(IStorageUnit storageUnit, string baseFilePath, string newFilePath);
    }
}
