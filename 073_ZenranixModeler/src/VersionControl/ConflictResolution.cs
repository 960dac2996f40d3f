using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// Mine keeps local changes; Theirs takes the incoming changes.
    /// </summary>
    public enum ConflictResolutionType
    {
        Mine,
        Theirs
    }

    /// <summary>
    /// Resolves the conflict coming from local repository updates from a remote repository
    /// </summary>
    public interface IRevConflictResolver
    {
        /// <summary>
        /// Occurs when a conflict has been resolved
        /// </summary>
        event Action ConflictResolved;

        /// <summary>
        /// Resolves each listed unit by keeping the local version.
        /// </summary>
        void ResolveUsingMine(IList<UnitStatusItem> unitStatusItems, RevOperationSource source);

        [SuppressMessage("ReSharper", "UnusedParameter.Global")]
        void ResolveUsingHead(IList<UnitStatusItem> units, RevOperationSource source);
    }
    
}
