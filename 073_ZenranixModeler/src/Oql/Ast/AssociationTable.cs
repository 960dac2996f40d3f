/*
 * Pairs an entity with one of its associations, so a scope entry named after the association can
 * still reach that entity.
 */
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Oql.Ast
{
    public class AssociationTable
    {
        public AssociationTable(IEntity entity, IAssociation association)
        {
            Entity = entity;
            Association = association;
        }

        public IEntity Entity { get; }

        public IAssociation Association { get; }
    }
}
