/*
 * Models a two-operand OQL operator node covering logical, comparison, string concatenation and
 * arithmetic operators. The operator text is normalised at construction. That same operator string
 * then drives both type inference and validation through matching switch statements. Traversal
 * methods (post-processing, identifier and column collection, error checking) visit the left
 * operand before the right. Equality and hashing cover the operator and both operands, so
 * structurally identical expressions compare equal.
 */
using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility.Expressions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Oql.Ast;

[ExcludeFromCodeCoverage]
public class BinaryExpr : Expr
{
    internal BinaryExpr(string op, Expr lhs, Expr rhs) : base()
    {
        // Lower-casing lets operators written as AND or Or reach the lowercase switch cases. It
        // also makes equality ignore their case.
        op = op.ToLowerInvariant();

        Op = op;
        Lhs = lhs;
        Rhs = rhs;
    }

    internal string Op { get; }
    internal Expr Lhs { get; }
    internal Expr Rhs { get; }

    internal override (DataType, IAttributeType) GetDataTypeAndAttributeType(IHasContext context)
    {
        (DataType lhsType, IAttributeType? lhsAttributeType) = Lhs.GetDataTypeAndAttributeType(context);
        (DataType rhsType, IAttributeType? rhsAttributeType) = Rhs.GetDataTypeAndAttributeType(context);

        // Both operand types are evaluated up front, even for Boolean operators, whose result does
        // not depend on them.
        switch (Op)
        {
            // Boolean operators
            case "or":
            case "and":
            case "=":
            case "!=":
            case ">":
            case "<":
            case ">=":
            case "<=":
                return (DataType.Boolean, new BooleanAttributeType());
            case "+":
                // Either side being String makes this concatenation, so 'n' + 1 yields String.
                // Otherwise the two numeric types are unified, as for the other arithmetic
                // operators.
                if (lhsType.Kind == DataTypeKind.String || rhsType.Kind == DataTypeKind.String)
                {
                    return (DataType.String, new StringAttributeType());
                }

                return DataTypeHelper.UnifyNumericTypes([(lhsType, lhsAttributeType), (rhsType, rhsAttributeType)]);
            case "-":
            case "*":
            case "^":
            case ":":
            case "%":
                return DataTypeHelper.UnifyNumericTypes([(lhsType, lhsAttributeType), (rhsType, rhsAttributeType)]);
            default:
                // An operator outside these cases cannot be typed, so inference throws instead of
                // returning a type.
                throw new InvalidOperationException($"Invalid operator '{Op}'.");
        }
    }

    internal override List<OqlAstNode> GetChildren()
    => [Lhs, Rhs];

    public override void PostProcess(OqlQueryContext context, OqlScope scope)
    {
        Lhs.PostProcess(context, scope);
        Rhs.PostProcess(context, scope);
    }

    internal override void CollectIdentifiers(List<Identifier> identifiers)
    {
        Lhs.CollectIdentifiers(identifiers);
        Rhs.CollectIdentifiers(identifiers);
    }

    internal override void CheckForErrors(OqlQueryContext context, ErrorCollection errors)
    {
        // Operator-specific operand checks run first. The operands' own subtree checks always run
        // afterwards, even for an unrecognised operator.
        switch (Op)
        {
            case "or":
            case "and":
                CheckType(context, errors, Lhs, DataTypeKind.Boolean);
                CheckType(context, errors, Rhs, DataTypeKind.Boolean);
                break;
            case "=":
            case "!=":
                // A string literal compared to a Boolean or enumeration is validated by its value
                // instead of by type compatibility, since its own type is String.
                if (!CheckBoolOrEnum(context, errors))
                {
                    CheckCompatibleTypes(context, errors, Lhs, Rhs, Range);
                }
                break;
            case ">":
            case "<":
            case ">=":
            case "<=":
                // Ordering comparisons also accept String and DateTime. Both sides must also be
                // compatible with each other.
                CheckType(context, errors, Lhs, DataTypeKind.Integer, DataTypeKind.Float, DataTypeKind.Decimal, DataTypeKind.String, DataTypeKind.DateTime);
                CheckType(context, errors, Rhs, DataTypeKind.Integer, DataTypeKind.Float, DataTypeKind.Decimal, DataTypeKind.String, DataTypeKind.DateTime);
                CheckCompatibleTypes(context, errors, Lhs, Rhs, Range);
                break;
            case "+":
                // Unlike comparisons, + does not require matching operand types, so mixing a
                // String and a number passes here.
                CheckType(context, errors, Lhs, DataTypeKind.Integer, DataTypeKind.Float, DataTypeKind.Decimal, DataTypeKind.String);
                CheckType(context, errors, Rhs, DataTypeKind.Integer, DataTypeKind.Float, DataTypeKind.Decimal, DataTypeKind.String);
                break;
            case "-":
            case "*":
            case ":":
            case "%":
            case "^":
                CheckType(context, errors, Lhs, DataTypeKind.Integer, DataTypeKind.Float, DataTypeKind.Decimal);
                CheckType(context, errors, Rhs, DataTypeKind.Integer, DataTypeKind.Float, DataTypeKind.Decimal);
                break;
            default:
                break;
        }

        Lhs.CheckForErrors(context, errors);
        Rhs.CheckForErrors(context, errors);
    }

    /// <summary>
    /// Returns true when it has handled the equality check itself, which happens when the right
    /// operand is a string literal and the left is Boolean or an enumeration. For example, Flag =
    /// 'yes' with Flag Boolean reports an invalid Boolean value. Only the right side is examined,
    /// so a literal on the left falls back to CheckCompatibleTypes.
    /// </summary>
    private bool CheckBoolOrEnum(IHasContext context, ErrorCollection errors)
    {
        DataType lhsType = Lhs.GetExprType(context);
        DataType rhsType = Rhs.GetExprType(context);

        if (Rhs is LiteralExpr stringLiteral && rhsType.Kind == DataTypeKind.String)
        {
            string enumValue = stringLiteral.GetText();

            if (lhsType.IsBoolean)
            {
                // The comparison ignores case, so 'TRUE' and 'False' are accepted.
                if (enumValue.ToLowerInvariant() != "true" && enumValue.ToLowerInvariant() != "false")
                {
                    errors.LegacyAddError(Localizations.I18n("'{0}' is not a valid Boolean value.", enumValue), Range);
                }

                return true;
            }
            else if (lhsType.IsEnumeration)
            {
                IEnumeration? enumeration = IdentifierUtil.Resolve<IEnumeration>(lhsType.EnumerationId, context);

                // If the enumeration cannot be resolved, no error is added, yet true is still
                // returned, so the type-compatibility check is skipped.
                if (enumeration != null && enumeration.FindValue(enumValue) is null)
                {
                    errors.LegacyAddError(Localizations.I18n("'{0}' is not a valid enumeration value for {1}.", enumValue, lhsType), Range);
                }

                return true;
            }
        }

        return false;
    }

    internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
    {
        Lhs.CollectReferredColumns(columns, inAggregate);
        Rhs.CollectReferredColumns(columns, inAggregate);
    }
    public override bool Equals(object? obj)
    => (obj is BinaryExpr binaryExpr) && Equals(binaryExpr);

    protected bool Equals(BinaryExpr other)
    => Op == other.Op && Equals(Lhs, other.Lhs) && Equals(Rhs, other.Rhs);

    public override int GetHashCode()
    => HashCode.Combine(Op, Lhs, Rhs);

    private static readonly string[] allowedOps = ["or", "and", "=", "!=", ">", "<", ">=", "<=", "+", "-", "*", ":", "%", "^"];
}
