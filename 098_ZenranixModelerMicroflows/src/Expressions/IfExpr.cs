/*
 * Represents a conditional expression node with a condition and two branches. Type checking checks
 * all three children first, then derives one result type from the two branch types. Object
 * branches resolve their entities through the project to pick the more general type, and list
 * branches must name the same entity.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
    public class IfExpr : Expr
    {
        internal IfExpr(Expr condition, Expr thenExpr, Expr elseExpr)
        {
            Condition = condition;
            ThenExpr = thenExpr;
            ElseExpr = elseExpr;
        }

        [PublicAPI]
        public Expr Condition { get; }

        [PublicAPI]
        public Expr ThenExpr { get; }

        [PublicAPI]
        public Expr ElseExpr { get; }

        /// <summary>
        /// Children are yielded in source order: condition, then-branch, else-branch.
        /// </summary>
        public override IEnumerable<Expr> GetChildren()
        {
            yield return Condition;
            yield return ThenExpr;
            yield return ElseExpr;
        }

        internal override void Postprocess(IMicroflowExpressionContext context)
        { }
        internal override void CollectIdentifiers(List<Identifier> identifiers)
        { }

        public override DataType Check(IMicroflowExpressionContext context, ErrorCollection errors)
        {
            // All three children are checked before any early return, so errors inside every
            // subexpression are collected in one pass.
            DataType conditionType = Condition.Check(context, errors);
            DataType thenExprType = ThenExpr.Check(context, errors);
            DataType elseExprType = ElseExpr.Check(context, errors);

            // If a child has already failed, Unknown is returned without reporting a follow-on
            // type error.
            if (conditionType.IsUnknown || thenExprType.IsUnknown || elseExprType.IsUnknown)
            {
                return DataType.Unknown;
            }

            if (!TypeChecker.CheckOperandType(errors, conditionType, Condition.Range, new[] { DataTypeKind.Boolean }))
            {
                return DataType.Unknown;
            }

            if (!TypeChecker.CheckCompatibleTypes(context, thenExprType, elseExprType, errors, Range))
            {
                return DataType.Unknown;
            }

            // An empty branch takes the other branch's type; for example, an empty then-branch
            // with an Object else-branch gives that Object type.
            if (thenExprType.IsEmpty)
            {
                return elseExprType;
            }

            if (elseExprType.IsEmpty)
            {
                return thenExprType;
            }

            if (thenExprType.Kind == DataTypeKind.Object)
            {
                IProject project = ((IHasContext)context).GetProject();
                IEntity thenEntity = project.Resolve<IEntity>(thenExprType.EntityId);
                IEntity elseEntity = project.Resolve<IEntity>(elseExprType.EntityId);
                // GeneralizationsIncludingSelf lists the then-entity and its ancestors. If the
                // else-entity is among them, it is the same or more general, so its type is
                // returned; otherwise the then-type is used.
                if (!thenEntity.GeneralizationsIncludingSelf().Contains(elseEntity))
                {
                    return thenExprType;
                }

                return elseExprType;
            }

            if (thenExprType.Kind == DataTypeKind.List)
            {
                IProject project = ((IHasContext)context).GetProject();
                IEntity thenEntity = project.Resolve<IEntity>(thenExprType.EntityId);
                IEntity elseEntity = project.Resolve<IEntity>(elseExprType.EntityId);
                // List branches need identical entities, so a list of a subtype and a list of its
                // supertype are rejected here.
                if (thenEntity != elseEntity)
                {
                    errors.LegacyAddError(Localizations.I18n("Incompatible expression types: {0}, {1}.", thenExprType, elseExprType), Range);
                    return DataType.Unknown;
                }

                return thenExprType;
            }

            // Numeric branches take whichever numeric type TypeChecker rates largest of the two.
            if (thenExprType.IsNumeric)
            {
                return TypeChecker.GetLargestNumericType(new[] { thenExprType, elseExprType });
            }

            return thenExprType;
        }

        public override string ToString()
        {
            return $"if({Condition}) {ThenExpr} else {ElseExpr}";
        }
    }
}
