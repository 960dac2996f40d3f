/*
 * Turns a set of differences between a base and a new MPR object into modification rows.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl.Diffing
{
    public interface IDifferencesRendererPipeline
    {
        /// <summary>
        /// Each side is passed twice: as raw MprObject contents and as a Guid-keyed dictionary of
        /// typed document objects. The differences are passed as a separate sequence.
        /// </summary>
        IReadOnlyList<ModificationRow> Process(
            MprObject baseContents,
            IReadOnlyDictionary<System.Guid, IDocumentObject> baseTypedDict,
            MprObject newContents,
            IReadOnlyDictionary<System.Guid, IDocumentObject> newTypedDict,
            IEnumerable<IDifference> differences
        );
    }
}
