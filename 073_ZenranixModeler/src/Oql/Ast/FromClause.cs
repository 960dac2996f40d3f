/*
 * Represents a FROM clause: a first source element followed by an ordered list of joins.
 * Post-processing builds up a copied scope one source at a time, so each join is resolved against
 * the sources before it. AddToScope instead defines every source in the caller's scope. Error
 * checking reports repeated join aliases, then delegates to the element and to each join.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Oql.Ast
{
    public class FromClause : OqlAstNode
    {
        internal FromClause(FromElement element, List<JoinElement> joins = null)
        {
            Element = element;
            // A null join list becomes an empty one, so the loops below never see null.
            Joins = joins ?? new List<JoinElement>();
        }

        internal FromElement Element { get; }
        internal List<JoinElement> Joins { get; }

        internal override List<OqlAstNode> GetChildren()
        {
            List<OqlAstNode> children = new List<OqlAstNode> { Element };
            children.AddRange(Joins);
            return children;
        }

        internal void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            Element.PostProcess(context, scope);
            // Sources are defined on localScope, obtained from GetCopy, not on the scope passed
            // in.
            var localScope = scope.GetCopy();
            FromElement fromElement = Element;
            foreach (JoinElement joinElement in Joins)
            {
                // Before each join, the previous source is defined and the join gets its own copy.
                // For FROM A JOIN B JOIN C, B is processed with A defined and C with A and B. The
                // last join's source is never added here.
                fromElement.AddToScope(context, localScope);
                OqlScope joinScope = localScope.GetCopy();
                joinElement.PostProcess(context, joinScope);
                fromElement = joinElement.FromElement;
            }
        }

        internal void AddToScope(IHasContext context, OqlScope oqlScope)
        {
            Element.AddToScope(context, oqlScope);
            foreach (var join in Joins)
            {
                join.FromElement.AddToScope(context, oqlScope);
            }
        }

        internal void CollectIdentifiers(List<Identifier> identifiers)
        {
            Element.CollectIdentifiers(identifiers);
            foreach (JoinElement joinElement in Joins)
            {
                joinElement.CollectIdentifiers(identifiers);
            }
        }

        internal void CheckForErrors(OqlQueryContext context, ErrorCollection errors)
        {
            var identifiers = new List<string>();
            // The first element's alias seeds the list. A join alias that is non-null and already
            // present, by case-sensitive equality, is reported at its own range and not re-added.
            // For example, FROM A x JOIN B x flags the second x.
            identifiers.Add(Element.Alias);
            foreach (var join in Joins)
            {
                if (join.FromElement.Alias != null && identifiers.Contains(join.FromElement.Alias))
                {
                    errors.LegacyAddError(Localizations.I18n("Duplicate alias '{0}'.", join.FromElement.Alias),
                        join.FromElement.AliasRange);
                }
                else
                {
                    identifiers.Add(join.FromElement.Alias);
                }
            }

            Element.CheckForErrors(context, errors);
            foreach (JoinElement joinElement in Joins)
            {
                joinElement.CheckForErrors(context, errors);
            }
        }

        internal void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            // Only the joins are visited, so the first element contributes no columns here.
            foreach (JoinElement joinElement in Joins)
            {
                joinElement.CollectReferredColumns(columns, inAggregate);
            }
        }

        public override bool Equals(object obj)
        {
            return (obj is FromClause clause) && Equals(clause);
        }

        protected bool Equals(FromClause other)
        {
            return Equals(Element, other.Element) && Joins.SequenceEqual(other.Joins);
        }

        public override int GetHashCode()
        {
            // Folds each join's hash into the element's, seeding 0 for a null element, so join
            // order affects the hash just as it affects equality.
            return Joins.Aggregate(Element?.GetHashCode() ?? 0, (hash, join) => HashCode.Combine(hash, join));
        }
    }
}
