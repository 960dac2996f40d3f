/*
 * Represents a JOIN of a from element with an optional ON condition. PostProcess resolves the
 * joined element in the given scope, but resolves the condition in a copy of that scope with the
 * joined element added, so the condition can see the joined element. CheckForErrors checks both
 * parts and requires ON unless the joined element is a table that uses an association. For LEFT
 * and RIGHT joins, when the running build's major version is 10 or higher, it also rejects column
 * paths in the condition that contain an association step.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Oql.Ast
{
    /**
     * Grammar:
     * join_element
     *      : [type:<inner_type:INNER>|<outer_type:OUTER>|<left_type:LEFT>|<right_type:RIGHT>] JOIN <from_element:from_element> (ON <condition:bool_expr>)?
     *      ;
     */
    public class JoinElement : OqlAstNode
    {
        internal readonly JoinType type;

        internal JoinElement(JoinType type, FromElement fromElement, Expr condition = null)
        {
            this.type = type;
            FromElement = fromElement;
            Condition = condition;
        }

        internal FromElement FromElement { get; }
        
        internal Expr Condition { get; init; }

        internal override List<OqlAstNode> GetChildren()
        {
            if (Condition == null) return new List<OqlAstNode> {FromElement};
            return new List<OqlAstNode> {FromElement, Condition};
        }

        internal void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            FromElement.PostProcess(context, scope);
            if (Condition != null)
            {
                // The copy keeps the added element from leaking into the scope passed in by the
                // caller.
                OqlScope scope2 = scope.GetCopy();
                FromElement.AddToScope(context, scope2);
                Condition.PostProcess(context, scope2);
            }
        }

        internal void CollectIdentifiers(List<Identifier> identifiers)
        {
            FromElement.CollectIdentifiers(identifiers);
            Condition?.CollectIdentifiers(identifiers);
        }

        internal void CheckForErrors(OqlQueryContext context, ErrorCollection errors)
        {
            FromElement.CheckForErrors(context, errors);

            if (Condition != null)
            {
                Condition.CheckForErrors(context, errors);

                var currentVersion = Zenranix.Modeler.Utility.Versioning.VersionUtil.GetNumericVersion(Zenranix.Modeler.Utility.Versioning.ModelerVersion.GetVersionWithBuildNumber());

                var isModelVersion10OrGreater = currentVersion.Major >= 10;
                // Only Left and Right joins get the path check; every other join type skips it.
                var isValidJoinType = type switch
                {
                    JoinType.Left => true,
                    JoinType.Right => true,
                    _ => false
                };

                if (isModelVersion10OrGreater && isValidJoinType)
                    CheckShortAttributesOnly(Condition, errors);
            }
            

            // A Table that makes use of an association may omit ON; any other from element without
            // a condition is reported.
            if ((FromElement is not Table table || !table.MakesUseOfAssociation()) && Condition == null)
                errors.AddError(ProblemDescriptions.CE6776__OQL_JOIN_REQUIRES_ON, Range);
        }

        internal void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            // Only the condition's columns are collected; the joined element adds none here.
            Condition?.CollectReferredColumns(columns, inAggregate);
        }

        /// <summary>
        /// Recursive walk: ColumnExpr nodes are checked and not descended into, and all other nodes
        /// descend into their non-null children.
        /// </summary>
        private static void CheckShortAttributesOnly(OqlAstNode node, ErrorCollection errors)
        {
            switch (node)
            {
                case ColumnExpr x:
                    if(!IsAllowed(x.Path.Path))
                        errors.AddError(ProblemDescriptions.CE6056__PROHIBITED_PATH_IN_OUTER_JOIN(x.Path.Text), x.Range);
                    break;

                default:
                    foreach (OqlAstNode child in node.GetChildren().WhereNotNull())
                    {
                        CheckShortAttributesOnly(child, errors);
                    }
                    break;
            }
        }
        
        /// <summary>
        /// Follows the chain through NextStep and returns false as soon as any step is an
        /// AssociationStep, or true at the end of the chain. A path with no association step is
        /// allowed; a path with one anywhere is rejected.
        /// </summary>
        private static bool IsAllowed(OqlPathStep step)
        {
            if(step == null)
                return true;
            
            return step switch
            {
                AssociationStep _ => false,
                _ => IsAllowed(step.NextStep)
            };

        }
        
        public override bool Equals(object obj)
        {
            return obj is JoinElement other && Equals(other);
        }

        protected bool Equals(JoinElement other)
        {
            return type == other.type && Equals(FromElement, other.FromElement) && Equals(Condition, other.Condition);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(type, FromElement, Condition);
        }
    }
}
