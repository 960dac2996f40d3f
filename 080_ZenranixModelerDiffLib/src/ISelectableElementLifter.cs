using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.DiffLib
{
    /// <summary>
    /// Interface for a utility that takes a list of differences between two dictionaries and restructures
    /// them.
    /// </summary>
    internal interface ISelectableElementLifter
    {
        /// <summary>
        /// Takes per-object created, deleted or still-there information and returns a regrouped
        /// list of structured differences.
        /// </summary>
        IList<StructuredDifference> Lift( IReadOnlyDictionary<Guid, ObjectInfo> objectInfos,
            IEnumerable<StructuredDifference> structuredDifferences );
    }
}
