/*
 * Coordinates the file system plugins. It exposes them and offers project-wide structure creation
 * and synchronization, either run directly or added as a step to a process.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Main.FileSystems
{
    public interface IFileSystemPluginRegistry
    {
        IEnumerable<IFileSystemPlugin> Plugins { get; }
        void CreateFileSystemStructure(IProject project);
        /// <summary>
        /// The project is supplied through a callback, so it can be resolved when the step runs.
        /// </summary>
        void AddSynchronizeStep(IProcess process, Func<IProject> getProject, SynchronizeMode mode = SynchronizeMode.Normal);
        bool Synchronize(IProject project, SynchronizeMode mode);
        bool LaunchSynchronizeProcess(IProject project);
    }
}
