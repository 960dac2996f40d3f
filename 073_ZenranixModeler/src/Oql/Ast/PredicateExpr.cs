/*
 * Base for the OQL predicates in the grammar sketch below, such as comparisons, LIKE, IN, IS NULL
 * and BETWEEN. They share a left operand Value and an optional NOT. The result type is always
 * Boolean. Post-processing, identifier collection, error checking and referred-column collection
 * at this level touch only Value.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Oql.Ast;

/*
 * list_operation:
 *     comparison_expr
 *   | null_expr
 *   | between_expr;
 * 
 * comparison_expr:
 *     additive_expr ('!=' | '<>' | '=' | '>' | '>=' | '<' | '<=') additive_expr
 *   | additive_expr NOT? LIKE additive_expr
 *   | additive_expr NOT? IN '(' (simple_select_sql | expr_list) ')';
 * 
 * null_expr: additive_expr IS NOT? NULL;
 * 
 * between_expr: additive_expr NOT? BETWEEN additive_expr AND additive_expr;
 */
/// <summary>
/// Represents a list expression.
/// </summary>
public abstract class PredicateExpr : Expr {
    internal PredicateExpr(Expr value) {
        Value = value;
        // NOT is off unless a creator sets it through the init accessor in an object initializer.
        Not = false;
    }

    internal Expr Value { get; }
    internal bool Not { get; init; }
    internal override (DataType, IAttributeType) GetDataTypeAndAttributeType(IHasContext context) => (DataType.Boolean, new BooleanAttributeType(null));

    internal override List<OqlAstNode> GetChildren() {
        return new List<OqlAstNode> {Value};
    }

    public override void PostProcess(OqlQueryContext context, OqlScope scope) {
        Value.PostProcess(context, scope);
    }

    internal override void CollectIdentifiers(List<Identifier> identifiers) {
        Value.CollectIdentifiers(identifiers);
    }

    internal override void CheckForErrors(OqlQueryContext context, ErrorCollection errors) {
        Value.CheckForErrors(context, errors);
    }
    internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate) {
        Value.CollectReferredColumns(columns, inAggregate);
    }

    /// <summary>
    /// Subclasses implement this to produce a PredicateExpr from a different operand expression.
    /// </summary>
    internal abstract PredicateExpr Clone(Expr value);
}
