using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Export.Util
{
    /// <summary>
    /// Helper methods for inspecting the expressions used in microflows.
    /// </summary>
    internal static partial class MicroflowExpressionExtensions
    {
        /// <summary>
        /// All the expressions appearing in the given document object.
        /// </summary>
        public static IEnumerable<TExpr> GetAllExpressions<TExpr>(this IDocumentObject obj) where TExpr : Expr
        {
            // Collected eagerly so the storage walk happens once, at call time, not when the
            // caller enumerates.
            var result = new List<TExpr>();

            foreach (var pointer in StorageUtil.GetPrimitiveProperties<MicroflowExpression>(obj))
            {
                // Primitive properties of this type may be unset; those are skipped rather than
                // walked.
                var me = pointer.Get();
                if (me == null)
                {
                    continue;
                }
                result.AddRange(me.GetAllExpressions<TExpr>());
            }

            return result;
        }

        /// <summary>
        /// All the expressions of the given type in the expression's tree, the root included, in
        /// pre-order.
        /// </summary>
        public static IEnumerable<TExpr> GetAllExpressions<TExpr>(this MicroflowExpression me) where TExpr : Expr
        {
            var result = new List<TExpr>();
            me.Expr?.ForEachExpr(expr =>
            {
                if (expr is TExpr typed)
                {
                    result.Add(typed);
                }
            });
            return result;
        }

        /// <summary>
        /// The names of local variables which could be returned as the result by the given microflow expression.
        /// </summary>
        public static IEnumerable<string> FindVariablesReturned(this MicroflowExpression me) => FindVariablesReturned(me.Expr);

        /// <summary>
        /// Only an unqualified variable counts: a member access such as $x/attr yields a different
        /// value, so it is not reported. An if-expression contributes both branches, since either
        /// could be the result; anything else returns nothing.
        /// </summary>
        private static IEnumerable<string> FindVariablesReturned(Expr expr)
        {
            if (expr is IfExpr ie)
            {
                // Names can repeat when both branches return the same variable; duplicates are
                // kept.
                return FindVariablesReturned(ie.ThenExpr).Concat(FindVariablesReturned(ie.ElseExpr));
            }
            if (expr is VariableExpr ve && ve.Member == null)
            {
                return new[] { ve.VariableName };
            }
            return new string[0];
        }

        /// <summary>
        /// Identifiers of attributes usedby this microflow expression.
        /// </summary>
        public static IEnumerable<AttributeIdentifier> FindReferencedAttributes(this MicroflowExpression me) =>
            EnumerableUtil.SelectNotNull(
                me.GetAllExpressions<VariableExpr>(),
                ve => (ve.Member as AttributeStep)?.Attribute?.Identifier);

        /// <summary>
        /// Identifiers of associations used by this microflow expression.
        /// </summary>
        public static IEnumerable<AssociationIdentifier> FindReferencedAssociations(this MicroflowExpression me) =>
            EnumerableUtil.SelectNotNull(
                me.GetAllExpressions<VariableExpr>(),
                ve => (ve.Member as AssociationStep)?.AssociationId);
    }
}
