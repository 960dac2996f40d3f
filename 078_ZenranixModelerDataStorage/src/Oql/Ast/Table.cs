/*
 * Represents a FROM-clause source given by a path that should end in an entity. AddToScope makes
 * the table reachable in the scope. Without an alias it goes in under its entity name, and each
 * association that GetAssociations returns goes in under its identifier, wrapped in a
 * MetaObjectAssociation. CheckForErrors reports paths that do not end in an entity and unaliased
 * names already defined at this level. GetColumns lists the entity's attributes that can be used
 * in OQL.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;
using Zenranix.Modeler.DataStorage.DataSets;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
    public class Table : FromElement
    {
        private readonly PathIdentifier path;

        internal Table(PathIdentifier path)
        {
            this.path = path;
        }

        internal PathIdentifier Path
        {
            get { return path; }
        }

        internal Identifier<IEntity> MetaObjectId
        {
            // Null unless the path has steps and its last step is a MetaObjectStep. The methods
            // below treat null as having no entity.
            get { return (path.Path != null && path.Path.LastStep is MetaObjectStep) ? ((MetaObjectStep)path.Path.LastStep).MetaObjectId : null; }
        }

        internal override void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            base.PostProcess(context, scope);
            path.PostProcess(context, scope);
        }

        internal override void AddToScope(IHasContext context, OqlScope oqlScope)
        {
            base.AddToScope(context, oqlScope);
            // Only an unaliased table is defined under its entity name, and only when that name is
            // known.
            if (this.Alias == null && this.MetaObjectId != null)
            {
                oqlScope.Define(this.MetaObjectId.ToString(), this);
            }

            // A path that does not end in an entity adds no associations; CheckForErrors reports it.
            var metaObject = this.MetaObjectId.Resolve(context);
            if (metaObject != null)
            {
                // Each association goes into the scope under its identifier text, paired with this
                // entity, so a lookup by that name yields both.
                foreach (var association in metaObject.GetAssociations(true, AssociationDirection.Both, AllowedAssociationType.All, false))
                {
                    oqlScope.Define(association.Identifier.ToString(), new MetaObjectAssociation(metaObject, association));
                }
            }
        }

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            path.CollectIdentifiers(identifiers);
        }

        internal override void CheckForErrors(IHasContext context, ErrorCollection errors)
        {
            // A null Path skips this error; only a path whose last step is not an entity step is
            // reported.
            if (path.Path != null && !(path.Path.LastStep is MetaObjectStep))
            {
                errors.LegacyAddError("The path '" + path.Text + "' does not resolve to an entity.", path.Range);
            }

            // Only an unaliased table is checked, since only it uses its entity name in the scope.
            // A name already defined at this level is reported with a request for an alias.
            if (this.Alias == null)
            {
                var metaObjectIdentifier = this.MetaObjectId;
                if (metaObjectIdentifier != null && this.Scope.IsDefinedAtThisLevel(metaObjectIdentifier.ToString()))
                {
                    errors.LegacyAddError("Table '" + metaObjectIdentifier + "' is already defined. Please use an alias.", path.Range);
                }
            }

            // The path's own checks run last, after the table-level errors.
            path.CheckForErrors(context, errors, true);
        }

        internal override List<OqlColumn> GetColumns(IHasContext context)
        {
            // Attributes are filtered by CanBeUsedInOql, and each is wrapped as an
            // AttributeColumn. An unresolved entity gives an empty list rather than null.
            var metaObject = this.MetaObjectId.Resolve(context);
            return metaObject != null ? metaObject.GetAttributes(true, true, true)
                .Where(attribute => attribute.Capabilities.CanBeUsedInOql)
                .Select(attribute => new AttributeColumn(attribute)).ToList<OqlColumn>() : new List<OqlColumn>();
        }
    }

    /// <summary>
    /// Pairs an entity with one of its associations; Table.AddToScope defines it in the scope under
    /// that association's name. Both fields are fixed at construction.
    /// </summary>
    internal class MetaObjectAssociation
    {
        private readonly IEntity metaObject;
        private readonly IAssociation association;

        public MetaObjectAssociation(IEntity metaObject, IAssociation association)
        {
            this.metaObject = metaObject;
            this.association = association;
        }

        public IEntity MetaObject
        {
            get { return metaObject; }
        }

        public IAssociation Association
        {
            get { return association; }
        }
    }
}
