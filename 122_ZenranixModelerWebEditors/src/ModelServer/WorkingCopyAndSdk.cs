/*
 * Declares the two plug-in contracts used by the model server: dependency collectors and rename
 * handlers. Each advertises the Type it handles, and callers pick the first implementation whose
 * Type matches the element at hand.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebEditors.ModelServer
{
    /// <summary>
    /// This interface is registered with Zenranix.Modeler.Utility.RegisterAllAttribute,
    /// thus every implementation of this interface will be automatically registered when an instance of SdkDependencyCollector is required.
    /// </summary>
    [RegisterAllAttribute]
    public interface ISdkDependencyCollector
    {
        /// <summary>
        /// The handler picks a collector by checking IsInstanceOfType against this type, so a
        /// collector for a base type also matches subclasses.
        /// </summary>
        Type Type { get;  }
        ISet<(IStorageUnit unit, bool onlyPublic)> GetDependencies(IDocument unit);
    }

    /// <summary>
    /// This interface is registered with Zenranix.Modeler.Utility.RegisterAllAttribute,
    /// thus every implementation of this interface will be automatically registered when an instance of SdkRenameHandler is required.
    /// </summary>
    [RegisterAllAttribute]
    public interface ISdkRenameHandler
    {
        Type Type { get; }
        bool Rename(IStorageObject element, string newName);
    }
}
