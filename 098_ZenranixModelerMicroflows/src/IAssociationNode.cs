/*
 * A tree node pairing a start entity with an association, and holding its child nodes.
 */
using System.Collections.Generic;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Microflows
{
    public interface IAssociationNode
    {
        IEntity Start { get; }
        IAssociation Association { get; }
        List<IAssociationNode> Children { get; }
    }
}
