/*
 * Produces the older form of conflict summary for one unit. It diffs head against base and mine
 * against base with a StatusDiffer, then compares the two results with a StatusConflicter. The
 * conflict entries and both modification lists are converted into row objects. Nothing is returned
 * when the retriever finds no base, head and mine versions.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.View.Status.Grid;

namespace Zenranix.Modeler.VersionControl.Status.Conflicts
{
    internal class LegacyConflictsSummarizer
    {
        private readonly IConflictedUnitsRetriever conflictedUnitsRetriever;

        public LegacyConflictsSummarizer(
            IConflictedUnitsRetriever conflictedUnitsRetriever)
        {
            this.conflictedUnitsRetriever = conflictedUnitsRetriever;
        }

        public Option<LegacyConflictsSummary> GetConflictsSummary(ConflictStatusItem item)
        {
            Validate.ArgumentNotNull(item, nameof(item));

            var unitsOption = conflictedUnitsRetriever.Retrieve(item.UnitID);

            if (!unitsOption.HasValue)
            {
                return Option.None;
            }

            var (baseUnit, headUnit, mineUnit) = unitsOption.Value;

            var storage = item.Unit.StorageContainer;

            var baseDict = TypedDictionaryUtil.ToTypedDict(baseUnit, storage);

            // Each differ run returns its modification list together with the typed dictionary for
            // its version. The conflicter needs those dictionaries, so both diffs must run before
            // it.
            var (headModificationList, headTypedDict) =
                new StatusDiffer(baseUnit, baseDict, headUnit, storage).Run();

            var (mineModificationList, mineTypedDict) = 
                new StatusDiffer(baseUnit, baseDict,
                mineUnit, storage).Run();

            // Every converted entry casts its object to IDocumentObject. Conflict rows keep
            // separate head and mine statuses, while modification rows keep only the new status.
            return new LegacyConflictsSummary(
                new StatusConflicter(
                    baseUnit, baseDict,
                    headUnit, headTypedDict,
                    mineUnit, mineTypedDict)
                        .Run()
                        .ConvertAll(
                            ldsi => new LegacyConflictRow(
                                (Zenranix.Modeler.Common.IDocumentObject)ldsi.Object, 
                                ldsi.HeadStatus,
                                ldsi.MineStatus,
                                ldsi.ObjectStatusItems)),
                headModificationList.ConvertAll(
                    ldsi => new ModificationRow(
                        (Zenranix.Modeler.Common.IDocumentObject)ldsi.Object,
                        ldsi.NewStatus,
                        ldsi.ObjectStatusItems)),
                mineModificationList.ConvertAll(
                        ldsi => new ModificationRow(
                            (Zenranix.Modeler.Common.IDocumentObject)ldsi.Object,
                            ldsi.NewStatus,
                            ldsi.ObjectStatusItems)));
        }
    }
}
