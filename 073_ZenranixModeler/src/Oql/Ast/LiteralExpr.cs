/*
 * Represents a constant in an OQL expression and answers the syntax-tree passes for it: type
 * inference, post-processing, identifier collection and error checking. Text literals keep their
 * quoting token. When a literal's inner text is a runtime token expression, its type is taken from
 * that expression. PostProcess must run before CollectIdentifiers and CheckForErrors, because
 * PostProcess records any user role named in such a token and hooks its rename.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Oql.Ast
{
    public class LiteralExpr : Expr
    {
        /// <summary>
        /// Holds the parsed constant: null, a bool, int, long or double, or an ITextToken for a
        /// quoted string. Any other object is typed as unknown.
        /// </summary>
        internal readonly object value;
        private UserRoleIdentifier userRoleId;

        internal LiteralExpr(object value)
        {
            this.value = value;
        }

        /// <summary>
        /// Drops the first and last character of the token text, so a token "'abc'" yields abc.
        /// Callers must first check that value is a text token, because the precondition rejects
        /// anything else.
        /// </summary>
        internal string GetText()
        {
            Validate.Precondition(value is ITextToken, "literal expression is not of type string");
            ITextToken token = (ITextToken) value;
            return token.Text.Substring(1, token.Text.Length - 2);
        }
        
        /// <summary>
        /// int and long both map to DataType.Integer but keep different attribute types (Integer
        /// and Long). Callers that need to tell them apart must look at the attribute type.
        /// </summary>
        internal override (DataType, IAttributeType) GetDataTypeAndAttributeType(IHasContext context)
        {
            switch (value)
            {
                case null:
                    return (DataType.Empty, null);

                case bool _:
                    return (DataType.Boolean, new BooleanAttributeType(null));

                case int _:
                    return (DataType.Integer, new IntegerAttributeType(null));
                    
                case long _:
                    return (DataType.Integer, new LongAttributeType(null));
            }

            if (value is double)
            {
                return (DataType.Decimal, new DecimalAttributeType(null));
            }

            if (value is ITextToken)
            {
                string text = GetText();
                if (RuntimeTokens.IsTokenExpression(text))
                {
                    // The success flag is discarded here. A token expression that fails to parse
                    // is reported by CheckForErrors.
                    RuntimeTokens.ParseTokenExpression(text, out _, out var dataType);
                    return (dataType, dataType.CreateAttributeType());
                }

                return (DataType.String, new StringAttributeType(null));
            }

            return (DataType.Unknown, null);
        }

        internal override List<OqlAstNode> GetChildren()
        {
            return new List<OqlAstNode>();
        }

        public override void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            // Cleared first, so running PostProcess again on a literal that no longer names a role
            // drops the earlier identifier.
            userRoleId = null;
            if (value is ITextToken token)
            {
                string text = GetText();
                if (RuntimeTokens.IsTokenExpression(text))
                {
                    Result<string> nameResult = RuntimeTokens.GetUserRoleName(text);
                    if (nameResult.Successful)
                    {
                        userRoleId = new UserRoleIdentifier(nameResult.Value);
                        // On a role rename, the token text is rewritten to the quoted user-role
                        // form with the new name, keeping the query source in step with the model.
                        userRoleId.Changed += () => token.Text = "'[%UserRole_" + userRoleId.Name + "%]'";
                    }
                }
            }
        }

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            if (userRoleId != null)
            {
                identifiers.Add(userRoleId);
            }
        }

        internal override void CheckForErrors(OqlQueryContext context, ErrorCollection errors)
        {
            if (value is ITextToken)
            {
                string text = GetText();
                // Only token expressions are parsed, so a plain string literal never raises an
                // error here. The parser's message is passed on untranslated.
                if (RuntimeTokens.IsTokenExpression(text) && !RuntimeTokens.ParseTokenExpression(text, out string error, out _))
                {
                    errors.LegacyAddError(Localizations.NotI18n(error), Range);
                }
            }
            // Resolving against the query context catches a role name that PostProcess recorded
            // but the project does not contain.
            if (userRoleId != null && userRoleId.Resolve(context) == null)
            {
                errors.LegacyAddError(Localizations.I18n("Unknown {0}.", Description.TypeAndName(userRoleId)), Range);
            }
        }


        /// <summary>
        /// A constant refers to no columns, so nothing is added.
        /// </summary>
        internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
        }


        // Overridden methods
        #region Overridden methods
        public override bool Equals(object obj)
        {
            return obj is LiteralExpr && Equals((LiteralExpr) obj);
        }
        
        protected bool Equals(LiteralExpr other)
        {
            // Text literals compare by inner text, so two separate tokens reading 'a' are equal.
            // All other values use object.Equals.
            if (value is ITextToken)
            {
                return other.value is ITextToken && GetText().Equals(other.GetText());
            }
            return Equals(value, other.value);
        }
            
        public override int GetHashCode()
        {
            // Hashes the inner text for tokens, matching how Equals compares them.
            return HashCode.Combine<object>(value is ITextToken ? GetText() : value);
        }

        #endregion
    }
}
