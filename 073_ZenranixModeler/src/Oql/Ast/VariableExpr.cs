/*
 * Represents a reference to a data set parameter, written as a token whose first character is a
 * prefix in front of the name. Post-processing looks the name up in the context and records either
 * the parameter's type or an error message. The type pass returns the recorded type, and error
 * checking reports the recorded message. PostProcess must therefore run before the other two for
 * them to see a result; until then the type is Unknown and no error is reported.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Oql.Ast
{
    public class VariableExpr : Expr
    {
        internal readonly ITextToken variableToken;
        private DataType myType;
        private LocalizableString? variableError;

        internal VariableExpr(ITextToken variableToken)
        {
            this.variableToken = variableToken;
            myType = DataType.Unknown;
            variableError = null;
        }

        /// <summary>
        /// Drops the first character of the token, so a five-character token gives a four-character
        /// name.
        /// </summary>
        private string VariableName => this.variableToken.Text.Substring(1);

        internal override (DataType, IAttributeType) GetDataTypeAndAttributeType(IHasContext context)
        {
            // The attribute type is created on each call from the recorded data type, so an
            // unknown parameter yields the attribute type for Unknown.
            return (myType, myType.CreateAttributeType());
        }

        internal override List<OqlAstNode> GetChildren()
        {
            return new List<OqlAstNode>();
        }

        public override void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            // State is reset first, so running PostProcess again does not keep a type or error
            // from an earlier run.
            myType = DataType.Unknown;
            variableError = null;
            // The lookup uses the name without its prefix character.
            IDataSetParameter variable = context.FindParameter(VariableName);
            if (variable == null)
            {
                this.variableError = Localizations.I18n("Unknown parameter '{0}'.", VariableName);
            }
            else
            {
                this.myType = variable.Type;
            }
        }

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            // No Identifiers to return
        }

        internal override void CheckForErrors(OqlQueryContext context, ErrorCollection errors)
        {
            // Only a non-empty message is reported, at this expression's range.
            if (variableError is LocalizableString myError && !myError.IsEmpty)
            {
                errors.LegacyAddError(variableError.Value, Range);
            }
        }

        internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            // No columns to collect
        }

        #region Equals & HashCode

        public override bool Equals(object obj)
        {
            return obj is VariableExpr other && Equals(other);
        }

        protected bool Equals(VariableExpr other)
        {
            // Equality uses only the name, not the recorded type or error, so two references to
            // the same parameter are equal both before and after post-processing.
            return VariableName == other.VariableName;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(VariableName);
        }
        #endregion
    }
}
