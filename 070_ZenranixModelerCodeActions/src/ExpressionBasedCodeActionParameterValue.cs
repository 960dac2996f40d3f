/*
 * An abstract argument value whose content is expressed in the microflow expression language. The
 * ValueExpression model property is read-only and is recomputed from GetValueExpression on every
 * read. GetExpressionContext builds a context from the microflow of the owning action and that
 * action's scope variables.
 */
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.CodeActions
{
    /// <summary>
    /// CodeActionParameterValue based on the MicroflowExpression language
    /// </summary>
    [ModelClass("Microflows", "ExpressionBasedCodeActionParameterValue", SdkName = "Microflows$ExpressionBasedCodeActionParameterValue")]
    public abstract class ExpressionBasedCodeActionParameterValue : CodeActionParameterValue
    {
        public abstract MicroflowExpression GetValueExpression();

        public IMicroflowExpressionContext GetExpressionContext()
        {
            // The first Container is the parameter mapping, and its Container is the microflow
            // action.
            var codeActionCall = this.Container.Container;
            // The lookup callback returns Option.None for every input.
            return codeActionCall.GetMicroflow().CreateExpressionContext(codeActionCall.ScopeVariables, _ => Option.None);
        }

        protected ExpressionBasedCodeActionParameterValue(CodeActionParameterMapping container)
            : base(container)
        {
        }

        [ModelProperty("ValueExpression", RetentionType.Expressions, SdkName = "valueExpression")]
        MicroflowExpression ValueExpression
        {
            get { return GetValueExpression(); }
        }
    }
}
