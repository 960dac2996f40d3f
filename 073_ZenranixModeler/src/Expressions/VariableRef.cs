/*
 * An abstract base for variable references. Its generic container type means every instance is
 * owned by a VariableRefExpression.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Expressions
{
    [ModelClass("Expressions", "VariableRef", SdkName = "Expressions$VariableRef")]
    public abstract class VariableRef : DocumentObject<VariableRefExpression>
    {
        #region Constructor

        protected VariableRef(VariableRefExpression container) : base(container)
        {
            // do nothing
        }

        #endregion
    }
}
