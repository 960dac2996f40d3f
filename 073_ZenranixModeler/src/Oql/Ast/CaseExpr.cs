/*
 * Models a CASE expression with an optional switch operand, an ordered list of WHEN/THEN clauses
 * and an optional ELSE. Without a switch operand, each WHEN is validated as a Boolean condition.
 * With one, each WHEN must match the switch operand's type. The result type comes from the first
 * THEN and is widened across all branches when numeric. Traversals visit the switch, then each
 * clause's WHEN and THEN in order, then ELSE; clauses can also be appended after construction
 * through AddWhen.
 */
using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Oql.Ast;

[ExcludeFromCodeCoverage]
public class CaseExpr : Expr
{
    internal Expr? SwitchExpr { get; init; }
    internal List<WhenClause> Whens { get; }
    internal Expr? ElseExpr { get; init; }

    /// <summary>
    /// All parameters are optional, and a null clause array yields an empty list. Typing and
    /// checking later read Whens[0], so at least one clause must exist before they run.
    /// </summary>
    internal CaseExpr(Expr? switchExpr = null, (Expr WhenExpr, Expr ThenExpr)[]? whenExprs = null, Expr? elseExpr = null)
    {
        SwitchExpr = switchExpr;
        Whens = whenExprs?.Select(w => new WhenClause(w.WhenExpr, w.ThenExpr)).ToList() ?? [];
        ElseExpr = elseExpr;
    }

    internal override (DataType, IAttributeType?) GetDataTypeAndAttributeType(IHasContext context)
    {
        //NB: all ThenExprs have compatible types. If one is Decimal, then Float and Integers are also Decimals. If Floats and Integers both exist, Floats are dominant.
        // So we look at all of them to see what our return value will be.
        (DataType dataType, IAttributeType? attributeType) = Whens[0].ThenExpr.GetDataTypeAndAttributeType(context);

        // All branches, ELSE included, are unified only when the first THEN is numeric. Otherwise
        // the first THEN's type is returned and the other branches are not consulted.
        if (dataType.IsNumeric)
        {
            var types = Whens.Select(w => w.ThenExpr.GetDataTypeAndAttributeType(context)).ToList();
            if (ElseExpr != null)
            {
                types.Add(ElseExpr.GetDataTypeAndAttributeType(context));
            }
            return DataTypeHelper.UnifyNumericTypes(types);
        }

        return (dataType, attributeType);
    }

    internal void AddWhen(Expr whenExpr, Expr thenExpr)
    => Whens.Add(new WhenClause(whenExpr, thenExpr));

    internal override List<OqlAstNode> GetChildren()
    => [SwitchExpr!, ElseExpr!, .. Whens];

    public override void PostProcess(OqlQueryContext context, OqlScope scope)
    {
        SwitchExpr?.PostProcess(context, scope);

        foreach (WhenClause whenStatement in Whens)
        {
            whenStatement.WhenExpr.PostProcess(context, scope);
            whenStatement.ThenExpr.PostProcess(context, scope);
        }

        ElseExpr?.PostProcess(context, scope);
    }

    internal override void CollectIdentifiers(List<Identifier> identifiers)
    {
        SwitchExpr?.CollectIdentifiers(identifiers);

        foreach (WhenClause whenStatement in Whens)
        {
            whenStatement.WhenExpr.CollectIdentifiers(identifiers);
            whenStatement.ThenExpr.CollectIdentifiers(identifiers);
        }

        ElseExpr?.CollectIdentifiers(identifiers);
    }

    internal override void CheckForErrors(OqlQueryContext context, ErrorCollection errors)
    {
        // With no switch operand the WHEN parts act as conditions, so the expected type defaults
        // to Boolean.
        DataType switchType = SwitchExpr?.GetExprType(context) ?? DataType.Boolean;

        // A known non-primitive switch type reports one error and skips the per-WHEN checks. An
        // unknown type is let through to them.
        if (switchType.IsKnown && !switchType.IsPrimitive)
        {
            TextRange range = SwitchExpr?.Range ?? new(0, 0, 0);

            errors.LegacyAddError("CASE expression must be of a primitive type.", range);
        }
        else
        {
            foreach (WhenClause whenStatement in Whens)
            {
                // A string literal WHEN against a Boolean or enumeration switch is validated by
                // its value. Any other WHEN must have the switch type.
                if (!CheckBoolOrEnum(context, errors, whenStatement.WhenExpr, switchType))
                {
                    CheckType(context, errors, whenStatement.WhenExpr, switchType);
                }
            }
        }

        DataType thenAndElseType = Whens[0].ThenExpr.GetExprType(context);

        // Object-typed results are accepted for THEN, unlike for the switch operand.
        if (thenAndElseType.IsKnown && !thenAndElseType.IsPrimitive && !thenAndElseType.IsObject)
        {
            errors.LegacyAddError("THEN expression must be of a primitive type.", Whens[0].ThenExpr.Range);
        }
        else
        {
            foreach (WhenClause whenStatement in Whens)
            {
                // Every THEN, the first included, is compared with the first THEN, and each
                // mismatch gets its own error at that branch's range.
                if (!CheckCompatibleTypes(context, Whens[0].ThenExpr, whenStatement.ThenExpr))
                {
                    errors.LegacyAddError(Localizations.I18n("Incompatible types in THEN expressions: {0}, {1}.", thenAndElseType, whenStatement.ThenExpr.GetExprType(context)), whenStatement.ThenExpr.Range);
                }
            }

            if (ElseExpr != null && !CheckCompatibleTypes(context, Whens[0].ThenExpr, ElseExpr))
            {
                errors.LegacyAddError(Localizations.I18n("Incompatible types in THEN and ELSE expressions: {0}, {1}.", thenAndElseType, ElseExpr.GetExprType(context)), ElseExpr.Range);
            }
        }

        // Child subtrees are checked after the CASE-level rules, in the same order as the other
        // traversals.
        SwitchExpr?.CheckForErrors(context, errors);

        foreach (WhenClause whenExpr in Whens)
        {
            whenExpr.WhenExpr.CheckForErrors(context, errors);
            whenExpr.ThenExpr.CheckForErrors(context, errors);
        }

        ElseExpr?.CheckForErrors(context, errors);
    }

    /// <summary>
    /// Applies the same literal-by-value rule as in BinaryExpr, but to a WHEN operand against the
    /// expected WHEN type, with errors reported on the whole CASE range. Returns true when the
    /// literal was handled and false to fall back to a type check.
    /// </summary>
    private bool CheckBoolOrEnum(IHasContext context, ErrorCollection errors, Expr whenExpr, DataType whenType)
    {
        if (whenExpr is LiteralExpr && whenExpr.GetExprType(context).Kind == DataTypeKind.String)
        {
            string enumValue = ((LiteralExpr)whenExpr).GetText();

            if (whenType.IsBoolean)
            {
                if (enumValue.ToLowerInvariant() != "true" && enumValue.ToLowerInvariant() != "false")
                {
                    errors.LegacyAddError(Localizations.I18n("'{0}' is not a valid Boolean value.", enumValue), Range);
                }

                return true;
            }
            else if (whenType.IsEnumeration)
            {
                // An unresolved enumeration adds no error but still counts as handled.
                IEnumeration? enumeration = IdentifierUtil.Resolve<IEnumeration>(whenType.EnumerationId, context);

                if (enumeration != null && enumeration.FindValue(enumValue) is null)
                {
                    errors.LegacyAddError(Localizations.I18n("'{0}' is not a valid enumeration value for {1}.", enumValue, whenType), Range);
                }

                return true;
            }
        }

        return false;
    }

    internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
    {
        SwitchExpr?.CollectReferredColumns(columns, inAggregate);

        foreach (WhenClause whenExpr in Whens)
        {
            whenExpr.WhenExpr.CollectReferredColumns(columns, inAggregate);
            whenExpr.ThenExpr.CollectReferredColumns(columns, inAggregate);
        }

        ElseExpr?.CollectReferredColumns(columns, inAggregate);
    }

    public override bool Equals(object? obj)
    => (obj is CaseExpr caseExpr) && Equals(caseExpr);

    /// <summary>
    /// Clause order matters, because WHEN lists are compared element by element with SequenceEqual.
    /// </summary>
    protected bool Equals(CaseExpr other)
    => Equals(SwitchExpr, other.SwitchExpr) && Whens.SequenceEqual(other.Whens) && Equals(ElseExpr, other.ElseExpr);

    /// <summary>
    /// Clause hashes are folded in order, which keeps the hash consistent with the order-sensitive
    /// equality.
    /// </summary>
    public override int GetHashCode()
    => HashCode.Combine(SwitchExpr, Whens.Aggregate(0, (hash, when) => HashCode.Combine(hash, when)), ElseExpr);

    [ExcludeFromCodeCoverage]
    internal class WhenClause(Expr whenExpr, Expr thenExpr) : OqlAstNode
    {
        public Expr WhenExpr { get; } = whenExpr;
        public Expr ThenExpr { get; } = thenExpr;

        internal override List<OqlAstNode>? GetChildren()
        => [WhenExpr, ThenExpr];

        public override bool Equals(object? obj)
        => (obj is WhenClause whenClause) && Equals(whenClause);

        protected bool Equals(WhenClause other)
        => Equals(WhenExpr, other.WhenExpr) && Equals(ThenExpr, other.ThenExpr);

        public override int GetHashCode()
        => HashCode.Combine(WhenExpr, ThenExpr);
    }
}
