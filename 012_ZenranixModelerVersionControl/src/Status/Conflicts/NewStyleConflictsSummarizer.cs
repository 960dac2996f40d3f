/*
 * Builds a conflict summary for one storage unit by running a three-way merge and rendering its
 * output. The retriever supplies the base, head and mine versions, or nothing, in which case the
 * result is None. Accepted groups from the merge are split by source into head and mine lists, and
 * each list is rendered against base. Each merge conflict is split the same way and becomes its
 * own grouping. The summary then pairs these groupings with the two accepted-diff lists.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.VersionControl.Diffing;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using MoreLinq.Extensions;
using MergeResult = Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.MergeResult;

namespace Zenranix.Modeler.VersionControl.Status.Conflicts {
    internal class NewStyleConflictsSummarizer {
        private readonly IMergeAlgorithm mergeAlgorithm;
        private readonly IConflictedUnitsRetriever conflictedUnitsRetriever;
        private readonly IDifferencesRendererPipeline pipeline;

        public NewStyleConflictsSummarizer(IMergeAlgorithm mergeAlgorithm, IConflictedUnitsRetriever conflictedUnitsRetriever,
            IDifferencesRendererPipeline pipeline) {
            this.mergeAlgorithm = mergeAlgorithm;
            this.conflictedUnitsRetriever = conflictedUnitsRetriever;
            this.pipeline = pipeline;
        }

        public Option<NewStyleConflictSummary> GetConflictsSummary(ConflictStatusItem item)
        {
            Validate.ArgumentNotNull(item, nameof(item));
            var conflictedUnits = conflictedUnitsRetriever.Retrieve(item.UnitID);
            if (!conflictedUnits.HasValue) {
                return Option.None;
            }

            var (baseVersion, head, mine) = conflictedUnits.Value;

            var mergeResult = mergeAlgorithm.MergeContents(
                baseVersion.Contents,
                head.Contents,
                mine.Contents
            );

            // Only Sourced groups are kept, so any other DifferenceGroup kind in AcceptedGroups is
            // dropped; groups whose Source is Head go to the first list and every other source
            // counts as mine.
            var (headGroups, mineGroups) = mergeResult.AcceptedGroups.OfType<DifferenceGroup.Sourced>()
                .Partition(g => g.Source == DifferenceSource.Head);
            
            // Head differences are rendered between base and head contents, and mine differences
            // between base and mine, so each side's rows describe changes relative to its own
            // version.
            var headDiffs = pipeline.Process(
                baseVersion.Contents,
                head.Contents,
                headGroups.SelectMany(d=>d.Differences)
            );
            
            var mineDiffs = pipeline.Process(
                baseVersion.Contents,
                mine.Contents,
                mineGroups.SelectMany(d=>d.Differences)
            );

            var conflictGroups = new List<NewStyleConflictGrouping>();
            foreach (Conflict conflict in mergeResult.Conflicts) {
                // The same head/mine split is applied per conflict, with a selector that flattens
                // each side's groups into one sequence of differences.
                var (convHead, convMine) = conflict.DifferenceGroups.Partition(
                    group => group.Source == DifferenceSource.Head,
                    (head, mine) => (head.SelectMany(x=>x.Differences), mine.SelectMany(x=>x.Differences))
                );
                var renderedHead = pipeline.Process(baseVersion.Contents, head.Contents, convHead);
                var renderedMine = pipeline.Process(baseVersion.Contents, mine.Contents, convMine);

                var conflictGrouping = new NewStyleConflictGrouping(conflict, renderedHead, renderedMine);
                conflictGroups.Add(conflictGrouping);
            }

            // The conflict list keeps the order of mergeResult.Conflicts, and it is empty when the
            // merge produced no conflicts.
            return new NewStyleConflictSummary(conflictGroups, headDiffs, mineDiffs);
        }
       
    }
}
