/*
 * Registered handler contract that checks and then handles a dropped file path.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View
{
    [RegisterAll]
    public interface IFileDropHandler
    {
        bool CanHandleDrop(string path);
        bool HandleDrop(string filePath);
    }
}
