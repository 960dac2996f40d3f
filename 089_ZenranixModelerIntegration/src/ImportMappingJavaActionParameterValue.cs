/*
 * Holds a code action argument that refers to an import mapping, kept in an undo-aware field and
 * saved under the ImportMapping model property. The OldQualifiedNames entry maps the older
 * Java-action class name onto this class. The argument has no variables, entity or checks, and it
 * yields its value as a quoted string expression.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Code action argument that refers to an import mapping by identifier. It is passed at runtime
    /// as a string literal.
    /// </summary>
    [ModelClass("Microflows", "ImportMappingParameterValue", OldQualifiedNames = new[] { "Microflows$ImportMappingJavaActionParameterValue" })]
    public sealed class ImportMappingParameterValue : ExpressionBasedCodeActionParameterValue, IHasUsages
    {
        // Counts as filled in whenever an identifier is set, which is the only state this argument
        // holds.
        public override bool IsFilledIn
        {
            get
            {
                return this.ImportMappingId != null;
            }
        }

        public ImportMappingParameterValue(CodeActionParameterMapping container) : base(container)
        {
            // Starts null, so a new argument is not filled in until a mapping is chosen.
            m_importMappingId=new UndoAware<ImportMappingIdentifier>(this, null);
        }

        [ModelProperty("ImportMapping", RetentionType.ModelAndModelCopy)]
        public ImportMappingIdentifier ImportMappingId
        {
            get
            {
                return this.m_importMappingId.Value;
            }
            set
            {
                this.m_importMappingId.Value = value;
            }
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
            // yields 'X'; a null identifier yields two quotes with nothing between them.
            return MicroflowExpression.FromString("'" + ImportMappingId + "'");
        }

        public void CollectUsages(AddUsageCallback usages)
        {
            // Reports the referenced mapping as a usage of this argument, under the label Import
            // mapping.
            usages(this, this.ImportMappingId, "Import mapping");
        }

        private readonly UndoAware<ImportMappingIdentifier> m_importMappingId;
    }
}
