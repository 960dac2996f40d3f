/*
 * Represents an IN predicate whose right side takes one of three forms: a subquery, a list of
 * constants, or a variable. Each pass handles Value through the base class and then uses the first
 * form that is present, in the order subquery, constants, variable. When there is no subquery and
 * no constants, Variable is dereferenced, so one of the three forms must be set. A variable must
 * have a range type, and Value must match that range's single-value type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Oql.Ast
{
    /**
     * Grammar:
     * in_expr
     *      : <value:scalar_expr> IN "(" <sub_query:union_query> ")
     *      | <value:scalar_expr> IN "(" ( <constants:scalar_expr> )? ")"
     *      | <value:scalar_expr> IN <variable:variable_expr>
     *      ;
     */
    public class InExpr : PredicateExpr
    {
        internal InExpr(Expr value, UnionQuery subQuery = null, VariableExpr variable = null, params Expr[] constants) : base(value)
        {
            SubQuery = subQuery;
            // A null params array becomes an empty list, so Count == 0 means the constants form is
            // not used.
            Constants = constants?.ToList() ?? new List<Expr>();
            Variable = variable;
        }

        internal UnionQuery SubQuery { get; init; }
        internal List<Expr> Constants { get; init; }
        internal VariableExpr Variable { get; init; }

        internal override List<OqlAstNode> GetChildren()
        {
            var children = base.GetChildren();
            // SubQuery and Variable are added even when null, so the list can contain null
            // entries.
            children.Add(SubQuery);
            children.AddRange(Constants);
            children.Add(Variable);
            return children;
        }

        public override void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            base.PostProcess(context, scope);
            if (SubQuery != null) SubQuery.PostProcess(context, scope);
            else if (Constants.Count > 0) foreach (Expr @const in Constants) @const.PostProcess(context, scope);
            else Variable.PostProcess(context, scope);
        }

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            base.CollectIdentifiers(identifiers);
            if (SubQuery != null) SubQuery.CollectIdentifiers(identifiers);
            else if (Constants.Count > 0) foreach (Expr @const in Constants) @const.CollectIdentifiers(identifiers);
            else Variable.CollectIdentifiers(identifiers);
        }

        internal override void CheckForErrors(OqlQueryContext context, ErrorCollection errors)
        {
            base.CheckForErrors(context, errors);
            if (SubQuery != null) SubQuery.CheckForErrors(context, errors);
            else if (Constants.Count > 0) foreach (Expr @const in Constants) @const.CheckForErrors(context, errors);
            else
            {
                // When the variable's type is unknown, the range and value checks are skipped and
                // only the variable's own errors are reported.
                if (Variable.GetExprType(context).IsKnown)
                {
                    // For example, with an IntegerRange variable, Value is checked against the
                    // type that ToSingle gives for IntegerRange.
                    if (!Variable.GetExprType(context).IsRange) errors.LegacyAddError("Variable should have a range type.", Variable.Range);
                    else CheckType(context, errors, Value, Variable.GetExprType(context).ToSingle());
                }

                Variable.CheckForErrors(context, errors);
            }
        }

        internal override PredicateExpr Clone(Expr value)
        {
            // Replaces Value and keeps the Not flag; the same SubQuery, Variable and constant
            // instances are shared, and only the constants list is new.
            return new InExpr(value, SubQuery, Variable, Constants.ToArray()) {Not = Not};
        }

        public override bool Equals(object obj)
        {
            return obj is InExpr other && Equals(other);
        }

        protected bool Equals(InExpr other)
        {
            return Not == other.Not && Equals(Value, other.Value) && Equals(SubQuery, other.SubQuery) && Constants.SequenceEqual(other.Constants) && Equals(Variable, other.Variable);
        }

        public override int GetHashCode()
        {
            // Folds the constants into one hash in order, so the hash depends on their contents
            // and order.
            int constantsHash = Constants.Aggregate(0, (hash, @const) => HashCode.Combine(hash, @const));
            return HashCode.Combine(Not, Value, SubQuery, constantsHash, Variable);
        }
    }
}
