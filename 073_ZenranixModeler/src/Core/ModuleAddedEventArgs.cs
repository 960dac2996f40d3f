/*
 * Immutable event data naming the module that was added.
 */
using System;

namespace Zenranix.Modeler.Core {
    public class ModuleAddedEventArgs : EventArgs {
        public ModuleAddedEventArgs(IModule module) {
            Module = module;
        }

        public IModule Module { get; }
    }
}
