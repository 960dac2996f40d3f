/*
 * Wraps one association together with a deferred name suggestion. NewName calls the suggestion
 * function on every read, so it reflects the parent and child names as they are at that moment,
 * after the entity rename. Rename attempts a normal rename guarded by a name capture check.
 * RenameExplicitlyUnique forces a container-unique variant instead. Identity renames are no-ops in
 * both methods.
 */
using System;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    public class AssociationRenamer
    {
        private readonly IAssociation association;
        private readonly Func<string> nameSuggestionFunc;
        private readonly IRenamer renamer;

        public AssociationRenamer([NotNull] IAssociation association, [NotNull] Func<string> nameSuggestionFunc, [NotNull] IRenamer renamer)
        {
            // Captured once, before the entity rename, and used by the sorter to free the old
            // name.
            OldName = association.Name;
            this.association = association;
            this.nameSuggestionFunc = nameSuggestionFunc;
            this.renamer = renamer;
        }

        public AssociationIdentifier AssociationIdentifier => association.Identifier;

        public string OldName { get; }

        public string NewName => nameSuggestionFunc();

        public bool Rename()
        {
            if (IsIdentityRename)
            {
                return true;
            }
            // The candidate identifier pairs the association's module with the new name; the
            // capture check runs against the whole project before the normal rename is attempted.
            AssociationIdentifier associationIdentifier = new AssociationIdentifier(association.GetModule().Identifier, NewName);
            return renamer.CheckNameCapture(association.GetProject(), associationIdentifier) && association.Rename(renamer, ActionMode.Normal, NewName, true);
        }

        public void RenameExplicitlyUnique()
        {
            if (IsIdentityRename)
            {
                return;
            }

            // The container turns the suggestion into a name not yet used by its associations, and
            // the rename is then forced.
            string uniqueName = association.Container.GetUniqueAssociationName(NewName);
            association.Rename(renamer, ActionMode.Forced, uniqueName, true);
        }

        public override string ToString()
        {
            if (!IsIdentityRename)
            {
                return $"Rename action from '{OldName}' to '{NewName}'";
            }

            return "No rename";
        }

        /// <summary>
        /// A null suggestion, or one that differs only in case, counts as no change; for example
        /// "Order_Customer" against "order_customer" is an identity rename.
        /// </summary>
        public bool IsIdentityRename => NewName == null || StringUtil.EqualsIgnoreCase(OldName, NewName);
    }
}
