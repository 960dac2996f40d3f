/*
 * Registered operation that adds a folder, given as a DirectoryInfo, and returns nothing.
 */
using System.IO;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl;

namespace Zenranix.Modeler.VersionControl.Operations
{
    [RegisterAll]
    public interface IAddFolderOperation : IVersionControlOperation
    {
        void Execute(DirectoryInfo directoryInfo);
    }
}
