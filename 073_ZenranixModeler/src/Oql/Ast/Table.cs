/*
 * Represents a FROM element that names an entity through a path, and makes that entity and its
 * associations addressable in the query scope. After the path is post-processed, its last resolved
 * step decides which entity the table stands for. Adding to scope registers the table under its
 * entity name when it has no alias, and registers an AssociationTable under each association's
 * name. Error checking reports a path that does not end at an entity and an unaliased entity name
 * that is already defined at the table's scope level. The columns are the entity's attributes
 * followed by an id column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Oql.Ast
{
    public class Table : FromElement
    {
        internal readonly PathIdentifier path;

        internal Table(PathIdentifier path)
        {
            this.path = path;
        }

        /// <summary>
        /// Null until the path is resolved, and null when the last step is any kind other than an
        /// entity step.
        /// </summary>
        public EntityIdentifier EntityId => path.Path?.LastStep is EntityStep entityStep ? entityStep.EntityId : null;

        internal override void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            base.PostProcess(context, scope);
            path.PostProcess(context, scope);
        }

        internal override void AddToScope(IHasContext context, OqlScope oqlScope)
        {
            base.AddToScope(context, oqlScope);
            // An aliased table is not registered under its entity name here.
            if (Alias == null && EntityId != null)
            {
                oqlScope.Define(EntityId.ToString(), this);
            }
            // Associations are registered whether or not the table has an alias. An entity that
            // does not resolve adds no associations.
            var entity = IdentifierUtil.Resolve<IEntity>(EntityId, context);
            if (entity != null)
            {
                // AssociationDirection.Both takes associations in either direction relative to the
                // entity; each one is defined under its identifier's text.
                foreach (var association in entity.GetAssociations(true, AssociationDirection.Both, AllowedAssociationType.All, true, false))
                {
                    oqlScope.Define(association.Identifier.ToString(), new AssociationTable(entity, association));
                }
            }
        }

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            path.CollectIdentifiers(identifiers);
        }

        internal override void CheckForErrors(OqlQueryContext context, ErrorCollection errors)
        {
            base.CheckForErrors(context, errors);
            if (path.Path != null && !(path.Path.LastStep is EntityStep))
            {
                errors.LegacyAddError(Localizations.I18n("The path '{0}' does not resolve to an entity.", path.Text), path.Range);
            }

            // Scope comes from the base class. An unaliased table whose entity name is already
            // defined at that level is reported, while giving the table an alias skips this check
            // entirely.
            if (Alias == null && EntityId != null && Scope.IsDefinedAtThisLevel(EntityId.ToString()))
            {
                errors.LegacyAddError(Localizations.I18n("Table '{0}' is already defined. Please use an alias.", EntityId), path.Range);
            }

            // The path's own checks run after the table-level ones, with the extra flag set, as
            // SelectColumn does for column references.
            path.CheckForErrors(context, errors, true);
        }

        /// <summary>
        /// Returns the attributes, including inherited and system ones (as PathIdentifier resolves them), followed by one id column.
        /// An entity that does not resolve gives no columns instead of null.
        /// </summary>
        public override IEnumerable<OqlColumn> GetColumns(IHasContext context)
        {
            IEntity entity = IdentifierUtil.Resolve<IEntity>(EntityId, context);
            // For example, if the entity call returns two attributes, the result has three
            // columns, with the id third; the id column always comes last.
            return entity?.GetAttributes(includeInherited: true, includeSelf: true, includeSystem: true)
                .Select(attribute => (OqlColumn)new AttributeColumn(attribute))
                .Concat(new[] { new IdColumn(entity) })
                ?? Enumerable.Empty<OqlColumn>();
        }

        /// <summary>
        /// True when the resolved path's first step is an association step, or the step right after
        /// it is. A path that is not yet resolved gives false.
        /// </summary>
        public bool MakesUseOfAssociation() => path is { Path: AssociationStep or { NextStep: AssociationStep } };

        #region Equals & HashCode

        public override bool Equals(object obj)
        {
            return obj is Table other && Equals(other);
        }

        protected bool Equals(Table other)
        {
            return Equals(path, other.path);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(path);
        }

        #endregion
    }
}
