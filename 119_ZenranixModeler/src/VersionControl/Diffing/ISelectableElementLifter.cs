/*
 * Lifts structured differences using object information keyed by Guid, and returns the result as a
 * list.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.DiffLib;

namespace Zenranix.Modeler.VersionControl.Diffing
{
    internal interface ISelectableElementLifter
    {
        IList<StructuredDifference> Lift(IReadOnlyDictionary<Guid, ObjectInfo> objectInfos,
                                         IEnumerable<StructuredDifference> structuredDifferences);
    }
}
