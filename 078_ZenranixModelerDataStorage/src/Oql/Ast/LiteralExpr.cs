/*
 * Represents a constant in an OQL query: null, a long, a double or a quoted string token. Quoted
 * strings that are runtime token expressions take their type from the token parser. A string that
 * names a user role becomes an identifier during PostProcess. CollectIdentifiers and
 * CheckForErrors then read that identifier, so PostProcess must run before them.
 */
using System.Collections.Generic;
using Antlr.Runtime;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
    public class LiteralExpr : Expr
    {
        private readonly object value;
        /// <summary>
        /// Null unless PostProcess found a runtime token that names a user role.
        /// </summary>
        private UserRoleIdentifier userRoleId;

        internal LiteralExpr(object value)
        {
            this.value = value;
        }
        internal string GetText()
        {
            Zenranix.Modeler.Utility.Validate.Precondition(this.value is IToken, "literal expression is not of type string");
            IToken iToken = (IToken)this.value;
            // Strips the quotes: a text of 'abc' (length 5) gives Substring(1, 3), which is abc. A
            // text shorter than two characters makes Substring throw.
            return iToken.Text.Substring(1, iToken.Text.Length - 2);
        }
        internal override DataType GetExprType(IHasContext context)
        {
            if (this.value == null)
            {
                return DataType.Empty;
            }
            // Matched by exact boxed type, so an int or float value falls through to Unknown.
            if (this.value is long)
            {
                return DataType.Integer;
            }
            if (this.value is double)
            {
                return DataType.Decimal;
            }
            if (this.value is IToken)
            {
                string text = this.GetText();
                if (RuntimeTokens.IsTokenExpression(text))
                {
                    string message;
                    DataType result;
                    // The parse message is ignored here, and CheckForErrors reports failures
                    // instead.
                    RuntimeTokens.ParseTokenExpression(text, out message, out result);
                    return result;
                }
                return DataType.String;
            }
            return DataType.Unknown;
        }
        internal override void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            // Reset first so that a repeated pass never keeps a role identifier from an earlier
            // one.
            this.userRoleId = null;
            if (this.value is IToken)
            {
                string text = this.GetText();
                if (RuntimeTokens.IsTokenExpression(text))
                {
                    Result<string> userRoleName = RuntimeTokens.GetUserRoleName(text);
                    if (userRoleName.Successful)
                    {
                        this.userRoleId = new UserRoleIdentifier(userRoleName.Value);
                        // When the role is renamed, the token text is rebuilt with the new name
                        // inside quotes, so the query text follows the rename.
                        this.userRoleId.Changed += delegate
                        {
                            ((IToken)this.value).Text = "'[%UserRole_" + this.userRoleId.Name + "%]'";
                        };
                    }
                }
            }
        }
        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            if (this.userRoleId != null)
            {
                identifiers.Add(this.userRoleId);
            }
        }
        internal override void CheckForErrors(IHasContext context, ErrorCollection errors)
        {
            if (this.value is IToken)
            {
                string text = this.GetText();
                string message;
                DataType type;
                if (RuntimeTokens.IsTokenExpression(text) && !RuntimeTokens.ParseTokenExpression(text, out message, out type))
                {
                    errors.LegacyAddError(message, base.Range);
                }
            }
            // This check is independent of the parse check above, so one literal can add two
            // errors.
            if (this.userRoleId != null && this.userRoleId.Resolve(context) == null)
            {
                errors.LegacyAddError("Unknown " + Description.TypeAndName(this.userRoleId, true, true) + ".", base.Range);
            }
        }
        /// <summary>
        /// A literal refers to no column, so nothing is added.
        /// </summary>
        internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
        }
    }
}
