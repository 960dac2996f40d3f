/*
 * Represents one step in a tree of associations: the entity the step starts from, the association
 * it follows, and a child list that starts empty for callers to fill.
 */
using System.Collections.Generic;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Microflows
{
    public class AssociationNode : IAssociationNode
    {
        public IAssociation Association { get; }

        public List<IAssociationNode> Children { get; }

        public IEntity Start { get; }

        public AssociationNode(IEntity start, IAssociation association)
        {
            this.Association = association;
            this.Start = start;
            this.Children = new List<IAssociationNode>();
        }
    }
}
