/*
 * State pairing a variable name with a constraint context, both set once by the internal
 * constructor and read-only afterwards.
 */
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Parsers;

namespace Zenranix.Modeler.XPathConstraints
{
    internal class VariableMemberState : AutoCompletionState
    {
        public string VariableName { get; }

        public IXPathConstraintContext Context { get; }

        internal VariableMemberState(string variableName, IXPathConstraintContext context)
        {
            VariableName = variableName;
            Context = context;
        }
    }
}
