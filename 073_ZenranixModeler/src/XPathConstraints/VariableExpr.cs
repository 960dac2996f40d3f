/*
 * Expression for a variable reference, optionally followed by one member step. Postprocess looks
 * the variable up in the constraint context and stores either its type or an error. Check later
 * reports that stored error, or type-checks the member against the variable's entity. Check
 * therefore depends on Postprocess having run first; until then, Type is Unknown and no error is
 * stored.
 */
using Antlr4.Runtime;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Parsers;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;
using System.Collections.Generic;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.XPathConstraints
{
    public class VariableExpr : Expr
    {
        private readonly ITextToken variableToken;
        [CanBeNull]
        public XPathStep Member { get; internal set; }
        /// <summary>
        /// Set by Postprocess and reported by Check, so lookup problems surface during checking
        /// rather than during postprocessing.
        /// </summary>
        private LocalizableString? variableError;

        public DataType Type { get; set; }

        public VariableExpr(ITextToken variableToken, [CanBeNull] XPathStep member)
        {
            this.variableToken = variableToken;
            this.Member = member;
            this.Type = DataType.Unknown;
            this.variableError = null;
        }


        /// <summary>
        /// Drops the first character of the token text, so a token "$Order" gives "Order".
        /// </summary>
        public string VariableName => variableToken.Text.Substring(1);

        internal override void Postprocess(IXPathConstraintContext context)
        {
            // Both results are reset first, so repeated postprocessing never keeps a stale type or
            // error.
            Type = DataType.Unknown;
            variableError = null;
            var findVariableResult = context.FindVariable(this.VariableName);
            if (findVariableResult.HasValue)
            {
                XPathVariable variable = findVariableResult.Value;
                // List and Void variables keep Type Unknown, which also skips the member
                // postprocessing below.
                if (variable.Type.Kind == DataTypeKind.List || variable.Type.Kind == DataTypeKind.Void)
                {
                    variableError = Localizations.I18n("Variable '{0}' has an unsupported type {1}.", variable.Name, variable.Type.Kind);
                }
                else
                {
                    Type = variable.Type;
                }
                
                if (Type.IsObject && Member != null)
                {
                    // The member is resolved against the variable's entity, not the surrounding
                    // context entity.
                    Member.Postprocess(context.WithEntity(context.GetProject().Resolve<IEntity>(Type.EntityId)));
                }
            }
            else
            {
                variableError = Localizations.I18n("Unknown variable '{0}'.", this.VariableName);
            }
        }

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            Member?.CollectIdentifiers(identifiers);
        }

        public override DataType Check(IXPathConstraintContext context, ErrorCollection errors)
        {
            if (variableError != null)
            {
                errors.LegacyAddError(variableError.Value, Range);
                return DataType.Unknown;
            }

            if (this.Member == null)
            {
                return Type;
            }

            if (!Type.IsObject)
            {
                errors.LegacyAddError(Localizations.I18n("Variable '{0}' has no members as it is not of type Object.", this.VariableName), Range);
                return DataType.Unknown;
            }

            var singleMember = context.WithEntity(context.GetProject().Resolve<IEntity>(Type.EntityId));
            Member.CheckForErrors(singleMember, errors);
            // Only one member is allowed: for $Order/Customer/Name the error is placed on the
            // range of the step after Customer.
            if (Member is AssociationStep associationStep && associationStep.NextStep != null)
            {
                errors.LegacyAddError("Variable references only support referencing a single member", associationStep.NextStep.Range);
                return DataType.Unknown;
            }
            return Member.Type;
        }

        internal override IEnumerable<Expr> GetChildren()
        {
            // The member is not exposed as a child, so traversals through GetChildren stop at the
            // variable.
            yield break;
        }

        public override TResult Accept<TResult>(IExprVisitor<TResult> visitor)
        {
            return visitor.Visit(this);
        }

        public override string ToString()
        {
            return variableToken.Text + (this.Member == null ? "" : "/" + Member?.ToString());
        }
    }
}
