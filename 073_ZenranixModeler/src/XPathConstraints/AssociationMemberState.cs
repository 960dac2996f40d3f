/*
 * Auto-completion state holding an entity, an association and the constraint context; the
 * constructor stores all three as given, without checks, and the properties are read-only
 * afterwards.
 */
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Parsers;

namespace Zenranix.Modeler.XPathConstraints
{
    internal class AssociationMemberState : AutoCompletionState
    {
        public IEntity ContextEntity { get; }
        public IAssociation ContextAssociation { get; }
        public IXPathConstraintContext XPathConstraintContext { get; }

        public AssociationMemberState(IEntity contextEntity, IAssociation contextAssociation, IXPathConstraintContext xPathConstraintContext)
        {
            this.ContextEntity = contextEntity;
            this.ContextAssociation = contextAssociation;
            this.XPathConstraintContext = xPathConstraintContext;
        }
    }
}
