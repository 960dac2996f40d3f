/*
 * Represents a reference to a project constant, written with a leading @ in a microflow
 * expression. The identifier is read from the token without its first character, and ToString puts
 * the @ back; the change handler writes that same form into the token. Check resolves the constant
 * through the project, then lets the context decide whether the constant may be used here, and
 * only then returns its data type.
 */
using Antlr.Runtime;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Utility.Expressions;
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows.Expressions
{
    public class ConstantExpr : Expr
    {
        [PublicAPI]
        public ConstantIdentifier ConstantId { get; private set; }

        internal ConstantExpr(IToken token)
        {
            ConstantId = ConstantIdentifier.FromString(token.Text.Substring(1));
            ConstantId.Changed += () => token.Text = ToString();
        }

        public override DataType Check(IMicroflowExpressionContext context, ErrorCollection errors)
        {
			var constant = context.GetProject().Resolve<IConstant>(ConstantId);
			if (constant == null)
			{
				errors.LegacyAddError($"Unknown constant '{ConstantId}'.", Range);
				return DataType.Unknown;
			}
            var problem = context.ValidateConstantUsage(constant);
            if (problem.HasValue)
            {
                errors.AddError(problem.Value, Range);
                return DataType.Unknown;
            }
            return constant.DataType;
		}

        public override IEnumerable<Expr> GetChildren()
        {
            // A constant reference is a leaf and has no sub-expressions.
            yield break;
        }

        internal override void Postprocess(IMicroflowExpressionContext context)
        {
        }

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            identifiers.Add(ConstantId);
        }

        public override string ToString()
        {
            return $"@{ConstantId}";
        }
    }
}
