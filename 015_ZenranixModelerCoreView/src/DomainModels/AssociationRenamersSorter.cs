/*
 * Orders renamers greedily so that each rename's target name is free when it runs, by simulating
 * the set of occupied names. Each round takes the first renamer that is an identity rename or
 * whose new name is not occupied, compared case-insensitively. That renamer's old name is then
 * freed and its new name occupied. When no renamer qualifies, the ones left over are returned as
 * the second list. For example, with names {A, B} and renamers A→C then B→A, A→C goes first, which
 * frees A for B→A.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    [Service]
    internal class AssociationRenamersSorter : IAssociationRenamersSorter
    {
        public (IEnumerable<AssociationRenamer> successfullOrder, IEnumerable<AssociationRenamer> failedRenamer) Sort(IEnumerable<AssociationRenamer> renamers, IEnumerable<string> existingNames)
        {
            var unhandled = renamers.ToList();
            var innocentNames = existingNames.ToList();
            var successfulOrder = new List<AssociationRenamer>();
            while (unhandled.Any())
            {
                var renameToPerformFirst = FindRenamerThatCanBePerformedFirst(unhandled, innocentNames);
                if (renameToPerformFirst == null)
                {
                    return (successfulOrder, unhandled);
                }

                successfulOrder.Add(renameToPerformFirst);
                // Freeing the old name can unblock a later renamer that targets it.
                innocentNames.RemoveAll(n => n.EqualsIgnoreCase(renameToPerformFirst.OldName));
                innocentNames.Add(renameToPerformFirst.NewName);
                unhandled.RemoveAll(a => a == renameToPerformFirst);
            }

            return (successfulOrder, Enumerable.Empty<AssociationRenamer>());
        }

        private static AssociationRenamer FindRenamerThatCanBePerformedFirst(IEnumerable<AssociationRenamer> renamer, IEnumerable<string> occupiedNames)
        {
            // Identity renames are always eligible because they change no name.
            return renamer.FirstOrDefault(r => r.IsIdentityRename || !occupiedNames.Any(n => n.EqualsIgnoreCase(r.NewName)));
        }
    }
}
