/*
 * Represents an OQL CAST of one operand expression to a named target type. The result type comes
 * only from the lowercased type token, while post-processing, identifier collection and column
 * collection pass straight through to the operand. Error checking applies rules to the operand's
 * type, then checks that the target name is recognised. Equality compares the operand and the
 * lowercased type name.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Oql.Ast
{
    public class CastExpr : Expr
    {
        internal readonly Expr expression;
        internal readonly ITextToken asDataType;
        /// <summary>
        /// Lowercased copy of the type token, so matching and equality ignore case: 'LONG', 'Long'
        /// and 'long' select the same branch and compare equal.
        /// </summary>
        private readonly string asDataTypeText;

        internal CastExpr(Expr expression, ITextToken asDataType)
        {
            this.expression = expression;
            this.asDataType = asDataType;
            asDataTypeText = asDataType.Text.ToLowerInvariant();
        }

        internal override (DataType, IAttributeType) GetDataTypeAndAttributeType(IHasContext context)
        {
            // Only these seven names are recognised, and anything else falls to Unknown, which
            // CheckForErrors reports. LONG shares DataType.Integer with INTEGER and differs only
            // by its LongAttributeType. FLOAT carries no attribute type.
            switch (asDataTypeText)
            {
                case "boolean":
                    return (DataType.Boolean, new BooleanAttributeType());
                case "integer":
                    return (DataType.Integer, new IntegerAttributeType());
                case "long":
                    return (DataType.Integer, new LongAttributeType());
                case "float":
                    return (DataType.Float, null);
                case "decimal":
                    return (DataType.Decimal, new DecimalAttributeType());
                case "string":
                    return (DataType.String, new StringAttributeType(null));
                case "datetime":
                    return (DataType.DateTime, new DateTimeAttributeType());
            }

            return (DataType.Unknown, null);
        }

        internal override List<OqlAstNode> GetChildren()
        {
            return new List<OqlAstNode>() { expression };
        }

        public override void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            expression.PostProcess(context, scope);
        }

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            expression.CollectIdentifiers(identifiers);
        }

        internal override void CheckForErrors(OqlQueryContext context, ErrorCollection errors)
        {
            var exprType = expression.GetExprType(context);
            // An unknown operand type is skipped here. Only a known type that is neither
            // primitive, object nor empty is rejected.
            if (exprType.IsKnown && !exprType.IsPrimitive && !exprType.IsObject && !exprType.IsEmpty)
            {
                errors.LegacyAddError("CAST expression must be a primitive, an object ID or NULL.", expression.Range);
            }

            // These branches are exclusive, so at most one target-specific message is added.
            // Object IDs cannot become DATETIME or INTEGER, and an empty operand cannot become
            // BOOLEAN.
            if (exprType.IsObject && asDataTypeText == "datetime")
            {
                errors.LegacyAddError("Cannot cast an object ID to DATETIME.", expression.Range);
            }
            else if (exprType.IsObject && asDataTypeText == "integer")
            {
                errors.LegacyAddError("Cannot cast an object ID to INTEGER. Did you mean LONG?", expression.Range);
            }
            else if (exprType.IsEmpty && asDataTypeText == "boolean")
            {
                errors.LegacyAddError("Cannot cast NULL to BOOLEAN.", expression.Range);
            }

            // The operand's own errors are collected after the cast-specific ones, so the cast
            // messages come first in the collection.
            expression.CheckForErrors(context, errors);

            // GetExprType on this node runs the switch above, so Unknown here means the type name
            // itself was not recognised. The error is placed on the type token, spanning its line,
            // column and text length.
            var expressionDataType = this.GetExprType(context);
            if (expressionDataType.IsUnknown)
            {
                errors.LegacyAddError(Localizations.I18n("Invalid cast data type '{0}'.", asDataType.Text), new TextRange(asDataType.Line, asDataType.Column, asDataType.Text.Length));
            }
        }

        internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            expression.CollectReferredColumns(columns, inAggregate);
        }

        public override bool Equals(object obj)
        {
            return (obj is CastExpr expr) && Equals(expr);
        }

        protected bool Equals(CastExpr other)
        {
            return Equals(expression, other.expression) && asDataTypeText == other.asDataTypeText;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(expression, asDataTypeText);
        }
    }
}
