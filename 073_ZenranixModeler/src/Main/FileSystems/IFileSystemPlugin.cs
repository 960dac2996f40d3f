using System;
using System.Collections.Generic;
using Zenranix.Modeler.Packages;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Main.FileSystems
{
    /// <summary>
    /// Bit flags that can be combined, e.g. Headless | Deploy is 3. Normal is 0, so HasFlag(Normal)
    /// is always true.
    /// </summary>
    [Flags]
    public enum SynchronizeMode
    {
        // Default mode, i.e. a file change has trigerred a sync.
        Normal = 0,

        // Synchronize in headless mode, e.g. don't ask questions in dialogs
        Headless = (1 << 0),

        // Synchronize because of deploy
        Deploy = (1 << 1),

        // Synchronize because of project export
        ProjectExport = (1 << 2),

        // Synchronize because of module export
        ModuleExport = (1 << 3),

        // Synchronize because a project was opened
        ProjectOpen = (1 << 4),

        /// <summary>
        /// 1 &lt;&lt; 5 is 32.
        /// </summary>
        BuildVersionedDeploymentPackage = (1 << 5),

        // Synchronize the model from the JSON documents on disk
        FromJsonDocuments = (1 << 6),

        // Synchronize the JSON documents from the model's documents
        FromModelerDocuments = (1 << 7),

        // The first synchronization: initialize from the local disk
        InitializeFromLocalDisk = (1 << 8),

        // Synchronize files fetched from the tool server to the local disk
        FromToolServerToLocalDisk = (1 << 9),
    }
    
    /// <summary>
    /// Plugins are ordered or ranked by Weight. The direction is not fixed by this contract.
    /// </summary>
    [RegisterAll]
    public interface IFileSystemPlugin
    {
        int Weight { get; }
        void CreateFileSystemStructure(IProject project);
        /// <returns> True, if the synchronization succeeded or no synchronization was needed. False otherwise.</returns>
        bool Synchronize(IProject project, SynchronizeMode mode);
        IEnumerable<PackageFileBase> GetModuleFiles(string projectDir, IModule module);
        IEnumerable<string> GetModuleDependencies(string projectDir, IModule module);
        /// <summary>
        /// Returns an Option, so there may be no directory for a module.
        /// </summary>
        Option<string> GetModuleDirectory(string moduleName);
        IEnumerable<string> GetProjectFiles(IProject project);
    }
}
