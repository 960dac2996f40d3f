/*
 * Loads a project file with progress reporting, and debug logging stays off unless it is
 * requested.
 */
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Operations
{
    public interface IProjectFileLoader
    {
        LoadResult Load(IProgressInfo info, string filePath, bool debugLogEnabled = false);
    }
}
