/*
 * Event data for a synchronization of a project's protected modules. It gives the added, modified
 * and removed modules and the synchronize mode used. The constructor stores the list references it
 * is given, so the sender and the handlers share the same List instances.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main.FileSystems;

namespace Zenranix.Modeler.ProtectedModules
{
    public class ProtectedModulesChangedEventArgs : EventArgs
    {
        public ProtectedModulesChangedEventArgs(IProject project, List<IProtectedModule> addedModules, List<IProtectedModule> modifiedModules, List<IProtectedModule> removedModules, SynchronizeMode mode)
        {
            Mode = mode;
            Project = project;
            AddedModules = addedModules;
            ModifiedModules = modifiedModules;
            RemovedModules = removedModules;
        }

        public SynchronizeMode Mode { get; }
        public IProject Project { get; }
        public List<IProtectedModule> AddedModules { get; }
        public List<IProtectedModule> ModifiedModules { get; }
        public List<IProtectedModule> RemovedModules { get; }
    }
}
