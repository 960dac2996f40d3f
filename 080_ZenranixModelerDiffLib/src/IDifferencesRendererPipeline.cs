using Zenranix.Modeler.DiffLib.Status;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.DiffLib
{
    /// <summary>
    /// Pipeline that processes the list of granular changes between two model documents, and converts them
    /// into modification rows that can be shown as the differences between the two documents.
    /// </summary>
    public interface IDifferencesRendererPipeline
    {
        /// <summary>
        /// Each typed dictionary maps object IDs to typed objects for its own side, so an ID
        /// present only in one side appears only in that dictionary.
        /// </summary>
        IReadOnlyList<ModificationRow> Process( MprObject baseContents,
            IReadOnlyDictionary<Guid, IStorageObject> baseTypedDict, MprObject newContents,
            IReadOnlyDictionary<Guid, IStorageObject> newTypedDict, IEnumerable<IDifference> differences );
    }
}
