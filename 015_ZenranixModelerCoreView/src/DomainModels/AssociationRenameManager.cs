/*
 * Renames an entity and then renames its associations whose names follow a pattern built from
 * parent and child names, skipping associations the caller lists as renamed by hand. Do builds the
 * renamers before it runs the entity rename, so each renamer records the old association name and
 * its pattern while the old entity name still holds. The association renames then run inside the
 * progress dialog. There, the sorter splits the renamers into an order in which each target name
 * is free, plus a remainder that can only get a forced unique name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    [Service]
    public class AssociationRenameManager : IAssociationRenameManager
    {
        private readonly IAssociationRenamerCreator associationRenamerCreator;
        private readonly IAssociationRenamersSorter associationRenamersSorter;
        private readonly IProgressDialog progressDialog;

        public AssociationRenameManager(IAssociationRenamerCreator associationRenamerCreator, IAssociationRenamersSorter associationRenamersSorter, IProgressDialog progressDialog)
        {
            this.associationRenamerCreator = associationRenamerCreator;
            this.associationRenamersSorter = associationRenamersSorter;
            this.progressDialog = progressDialog;
        }

        public bool Do(IEntity element, Func<bool> renameFunc, IEnumerable<AssociationIdentifier> manuallyRenamedAssociations)
        {
            // Both the pattern detection and OldName read the current names, so this must run
            // before renameFunc changes the entity.
            var associationRenamers = associationRenamerCreator.CreateAssociationRenamers(element).Where(r => !manuallyRenamedAssociations.Contains(r.AssociationIdentifier)).ToList();

            // If the entity rename is refused, no association is touched and the caller gets
            // false.
            if (!renameFunc())
            {
                return false;
            }

            progressDialog.Do("Renaming...", () => Rename(associationRenamers, element.Container));
            return true;
        }

        private void Rename(IEnumerable<AssociationRenamer> associationRenamers, IDomainModel domainModel)
        {
            // Names already in the domain model seed the sorter's set of occupied names.
            var innocentNames = domainModel.GetExistingNames();
            var (associationRenamersToRenameFirst, associationRenamersToRenameLast) = associationRenamersSorter.Sort(associationRenamers, innocentNames);

            foreach (var associationRenamer in associationRenamersToRenameFirst)
            {
                // Rename returns false when the name capture check or the rename itself fails; the
                // association then falls back to a unique variant of its suggested name.
                if (!associationRenamer.Rename())
                {
                    associationRenamer.RenameExplicitlyUnique();
                }
            }

            // These renamers could not be put in a clash-free order, for example two associations
            // swapping names, so each is forced to a unique name.
            foreach (var associationRenamer in associationRenamersToRenameLast)
            {
                associationRenamer.RenameExplicitlyUnique();
            }
        }
    }
}
