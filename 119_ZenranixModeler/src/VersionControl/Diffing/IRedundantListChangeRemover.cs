/*
 * Filters a sequence of differences to drop list changes it counts as redundant. It uses the
 * object information and the base and new Guid-keyed object dictionaries, and returns another
 * sequence of differences.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;
using Zenranix.Modeler.Storage.Mpr;

namespace Zenranix.Modeler.VersionControl.Diffing
{
    internal interface IRedundantListChangeRemover
    {
        IEnumerable<IDifference> Remove(IDictionary<Guid, ObjectInfo> objectInformation, IDictionary<Guid, MprObject> baseDictionary, IDictionary<Guid, MprObject> newDictionary, IEnumerable<IDifference> differences);
    }
}
