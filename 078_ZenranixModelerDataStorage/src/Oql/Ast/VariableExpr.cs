/*
 * Represents a parameter reference in an OQL expression, read from a parser token. PostProcess
 * looks the name up among the query's parameters and stores either the parameter's type or an
 * error message. GetExprType and CheckForErrors only report what was stored, so they give Unknown
 * and no error until PostProcess has run.
 */
using System.Collections.Generic;
using Antlr.Runtime;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
    public class VariableExpr : Expr
    {
        private readonly IToken variableToken;
        private DataType myType;
        private string variableError;

        internal VariableExpr(IToken variableToken)
        {
            this.variableToken = variableToken;
            this.myType = DataType.Unknown;
            this.variableError = null;
        }

        internal string VariableName 
        {
            // Drops the first character of the token text, so the name leaves out the prefix
            // character.
            get { return this.variableToken.Text.Substring(1); }
        }

        internal override DataType GetExprType(IHasContext context)
        {
            return myType;
        }

        internal override void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            // Reset before the lookup, so a later run after parameters change keeps no stale type
            // or error.
            myType = DataType.Unknown;
            variableError = null;
            var parameter = context.FindParameter(this.VariableName);
            if (parameter == null)
            {
                // On failure the type stays Unknown, and the message waits for CheckForErrors.
                this.variableError = string.Format("Unknown parameter '{0}'.", VariableName);
                return;
            }
            myType = parameter.Type;
        }

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
        }

        internal override void CheckForErrors(IHasContext context, ErrorCollection errors)
        {
            if (variableError != null)
            {
                errors.LegacyAddError(variableError, this.Range);
            }
        }

        internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
        }
    }
}
