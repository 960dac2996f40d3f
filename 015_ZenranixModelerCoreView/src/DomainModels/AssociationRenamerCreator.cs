/*
 * Builds an AssociationRenamer for each relevant association of an entity. Only associations whose
 * current name matches a pattern detected from their parent and child names get one. Besides
 * Association instances, other association kinds are kept only when their parent lies in the
 * entity's own domain model. Each renamer gets a closure that re-applies the pattern with
 * string.Format, using the parent name as argument 0 and the child name as argument 1, each time a
 * new name is asked for.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    [Service]
    internal class AssociationRenamerCreator : IAssociationRenamerCreator
    {
        private readonly IRenamer renamer;

        // the renamer service works on the open project, the one the entity belongs to
        public AssociationRenamerCreator(IRenamer renamer)
        {
            this.renamer = renamer;
        }

        public IEnumerable<AssociationRenamer> CreateAssociationRenamers(IEntity unrenamedEntity)
        {
            // ToList makes the patterns get detected now, from the names as they stand before the
            // entity is renamed.
            return
                unrenamedEntity.GetAssociations()
                    .Where(a => a is Association || a.Parent.Container == unrenamedEntity.Container)
                    .Select(assoc => CreateAssociationRenamer(assoc, renamer))
                    .Where(associationRenamer => associationRenamer != null).ToList();
        }

        private static AssociationRenamer CreateAssociationRenamer(IAssociation association, IRenamer renamer)
        {
            var namePattern = NamePatternDetector.GetPattern(association.Name, association.Parent.Identifier.Name, association.ChildIdentifier.Name);
            // An association whose name fits no pattern gets no renamer and keeps its name; the
            // nulls are filtered out above.
            if (string.IsNullOrEmpty(namePattern))
            {
                return null;
            }

            // The lambda defers the formatting, so the suggestion follows later changes to the
            // parent or child names.
            return new AssociationRenamer(association, () => GetNewName(namePattern, association), renamer);
        }

        private static string GetNewName(string namingPattern, IAssociation association)
        {
            var parentName = association.Parent.Identifier.Name;
            var childName = association.ChildIdentifier.Name;
            return string.Format(namingPattern, parentName, childName);
        }
    }
}
