/*
 * State holding a constraint context and an IncludeFunctions flag, both fixed at construction;
 * RhsExpressionState derives from it and always passes true.
 */
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Parsers;

namespace Zenranix.Modeler.XPathConstraints
{
    internal class EntityMemberState : AutoCompletionState
    {
        public IXPathConstraintContext Context { get; }
        public bool IncludeFunctions { get; }

        internal EntityMemberState(IXPathConstraintContext context, bool includeFunctions)
        {
            Context = context;
            IncludeFunctions = includeFunctions;
        }
    }
}
