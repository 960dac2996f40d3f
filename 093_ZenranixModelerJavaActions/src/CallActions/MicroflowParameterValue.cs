/*
 * Represents a code action parameter value that points at a microflow by identifier instead of
 * holding an expression. The identifier lives in an UndoAware wrapper created with this object as
 * owner. The value counts as filled in only once an identifier is set. It reports that microflow
 * as a usage and turns it into a quoted string expression, while the other expression hooks return
 * nothing or do nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions.CallActions
{
    [ModelClass("Microflows", "MicroflowParameterValue", SdkName = "Microflows$MicroflowParameterValue", OldQualifiedNames = new[] { "Microflows$MicroflowJavaActionParameterValue" })]
    public sealed class MicroflowParameterValue : ExpressionBasedCodeActionParameterValue, IHasUsages
    {
        readonly UndoAware<MicroflowIdentifier> _microflowId;

        [ModelProperty("Microflow", RetentionType.Reference, SdkName = "microflow", Optional = true)]
        public MicroflowIdentifier MicroflowId
        {
            get { return _microflowId.Value; }
            set { _microflowId.Value = value; }
        }

        public override bool IsFilledIn
        {
            // The microflow reference is optional, so a null identifier is what marks this value
            // as not filled in.
            get { return MicroflowId != null; }
        }

        public MicroflowParameterValue(CodeActionParameterMapping container)
            : base(container)
        {
            _microflowId = new UndoAware<MicroflowIdentifier>(this);
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, MicroflowId, "Microflow", null, null, true);
        }

        public override void Postprocess(IMicroflowExpressionContext context)
        {
        }

        public override EntityIdentifier GetEntityId(IMicroflowExpressionContext context)
        {
            return null;
        }

        public override IEnumerable<string> GetUsedVariables()
        {
            // No variables are read, which is why RenameVariable below has nothing to change.
            return Enumerable.Empty<string>();
        }

        public override void RenameVariable(string oldName, string newName)
        {
        }

        public override void Check(IProblems problems, string parameterText)
        {
        }

        public override MicroflowExpression GetValueExpression()
        {
            // Wraps the identifier's string form in single quotes, so an identifier printing as X
            // yields 'X' and a null identifier yields ''.
            return MicroflowExpression.FromString("'" + MicroflowId + "'");
        }
    }
}
