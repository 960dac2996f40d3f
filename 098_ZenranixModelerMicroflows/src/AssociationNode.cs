/*
 * Ties one association to the entity it starts from and keeps a list of child nodes, so callers
 * can nest nodes into paths that run through further associations.
 */
namespace Zenranix.Modeler.Microflows;

public class AssociationNode : IAssociationNode
{
    public Zenranix.Modeler.DomainModels.IAssociation Association
    {
        get;
    }

    public System.Collections.Generic.List<IAssociationNode> Children
    {
        get;
    }

    public Zenranix.Modeler.DomainModels.IEntity Start
    {
        get;
    }

    public AssociationNode (Zenranix.Modeler.DomainModels.IEntity start, Zenranix.Modeler.DomainModels.IAssociation association)
    {
        Association = association;
        Start = start;
        // Children starts as an empty list, never null, and is filled by callers after
        // construction.
        Children = new System.Collections.Generic.List<IAssociationNode>();
    }
}
