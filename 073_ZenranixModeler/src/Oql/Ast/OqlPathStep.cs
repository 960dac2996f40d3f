/*
 * Models a resolved OQL path as a chain of steps linked through NextStep. Entity, association and
 * table-alias steps can hold a next step; all other steps are terminal and ignore any attempt to
 * set one. Type lookup and identifier collection walk forward along the chain, so a path's type is
 * that of its final step. Steps that carry identifiers subscribe to rename events, which rewrite
 * the matching tokens in the query text.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;


namespace Zenranix.Modeler.Oql.Ast
{
    /// <summary>
    /// LastStep follows NextStep to the end of the chain. For a chain of EntityStep,
    /// AssociationStep then AttributeStep, LastStep returns the AttributeStep, and calling
    /// GetDataTypeAndAttributeType on the EntityStep yields the attribute's types.
    /// </summary>
    public abstract class OqlPathStep
    {
        internal abstract OqlPathStep NextStep { get; set; }

        internal abstract OqlPathStep LastStep { get; }

        internal abstract (DataType DataType, IAttributeType AttributeType) GetDataTypeAndAttributeType(IHasContext context);

        internal abstract void CollectIdentifiers(List<Identifier> identifiers);
    }


    /// <summary>
    /// Terminal step whose data type and attribute type are fixed at construction. It contributes
    /// no identifiers.
    /// </summary>
    class ColumnStep : OqlPathStep
    {
        private readonly DataType type;
        private readonly IAttributeType attributeType;

        internal ColumnStep(DataType type, IAttributeType attributeType)
        {
            this.type = type;
            this.attributeType = attributeType;
        }

        internal override OqlPathStep NextStep
        {
            get => null;
            // Setting is a no-op, so nothing can be chained after this step.
            set { }
        }

        internal override OqlPathStep LastStep => this;

        internal override (DataType DataType, IAttributeType AttributeType) GetDataTypeAndAttributeType(IHasContext context) => (type, attributeType);

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
        }
    }


    /// <summary>
    /// Terminal step that points at a select column. Its type is computed on each call from that
    /// column's expression, so it reflects the expression's current state.
    /// </summary>
    class ColumnAliasStep : OqlPathStep
    {
        internal SelectColumn SelectColumn { get; }

        internal ColumnAliasStep(SelectColumn selectColumn)
        {
            this.SelectColumn = selectColumn;
        }

        internal override OqlPathStep NextStep
        {
            get => null;
            set { }
        }

        internal override OqlPathStep LastStep => this;

        internal override (DataType DataType, IAttributeType AttributeType) GetDataTypeAndAttributeType(IHasContext context) =>
            this.SelectColumn.Expression.GetDataTypeAndAttributeType(context);

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
        }
    }


    /// <summary>
    /// Step for a FROM element reached by its alias. The alias contributes no identifier of its
    /// own; only the steps after it do.
    /// </summary>
    class TableAliasStep : OqlPathStep
    {
        private FromElement fromElement;
        private OqlPathStep step;

        internal TableAliasStep(FromElement fromElement)
        {
            this.fromElement = fromElement;
            this.step = null;
        }

        internal override OqlPathStep NextStep
        {
            get => step;
            set => step = value;
        }

        internal override OqlPathStep LastStep
        {
            get
            {
                if (step != null)
                {
                    return step.LastStep;
                }
                return this;
            }
        }

        /// <summary>
        /// With no next step, the type is Unknown and the attribute type is null.
        /// </summary>
        internal override (DataType DataType, IAttributeType AttributeType) GetDataTypeAndAttributeType(IHasContext context) => step?.GetDataTypeAndAttributeType(context) ?? (DataType.Unknown, null);

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            step?.CollectIdentifiers(identifiers);
        }
    }


    /// <summary>
    /// Terminal step for an entity's ID column. Its type is an object reference to the entity.
    /// </summary>
    class IdStep : OqlPathStep
    {
        private readonly EntityIdentifier entityId;

        internal IdStep(EntityIdentifier entityId)
        {
            this.entityId = entityId;
        }

        internal override OqlPathStep NextStep
        {
            get => null;
            set { }
        }

        internal override OqlPathStep LastStep => this;
        
        internal override (DataType DataType, IAttributeType AttributeType) GetDataTypeAndAttributeType(IHasContext context) => (DataType.Object(entityId), null);

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
        }

        /// <summary>
        /// Returns false only when the entity resolves and lacks the ID capability. A null
        /// identifier or an entity that does not resolve counts as valid.
        /// </summary>
        internal bool IsValid(IHasContext context)
        {
            return entityId?.Resolve(context)?.Capabilities.HasID ?? true;
        }
    }


    /// <summary>
    /// Terminal step for an attribute. Its data type and attribute type are captured once, from the
    /// attribute, at construction.
    /// </summary>
    class AttributeStep : OqlPathStep
    {
        private readonly DataType myType;
        private readonly IAttributeType attributeType;

        internal AttributeStep(ITextToken attributeNameToken, IAttr attribute)
        {
            this.AttributeId = attribute.Identifier;
            // On an attribute rename, the attribute name token is rewritten to the new name.
            this.AttributeId.Changed += () => PathIdentifier.RenameIdentifier(attributeNameToken, this.AttributeId.Name);
            this.myType = DataType.FromAttribute(attribute);
            this.attributeType = attribute.Type;
        }

        internal AttributeIdentifier AttributeId { get; }

        internal override OqlPathStep NextStep
        {
            get => null;
            set { }
        }

        internal override OqlPathStep LastStep => this;
        
        internal override (DataType DataType, IAttributeType AttributeType) GetDataTypeAndAttributeType(IHasContext context) => (myType, attributeType);

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            identifiers.Add(this.AttributeId);
        }
    }


    class AssociationStep : OqlPathStep
    {
        private OqlPathStep step;
        private readonly DataType myType;

        internal AssociationStep(ITextToken moduleNameToken, ITextToken associationNameToken, IEntity contextObject, IAssociation association)
        {
            this.AssociationId = association.Identifier;
            // On an association rename, both tokens are rewritten: the module token from the
            // parent identifier's name, and the association token from the association's name.
            this.AssociationId.Changed += () =>
            {
                PathIdentifier.RenameIdentifier(moduleNameToken, this.AssociationId.ParentId.Name);
                PathIdentifier.RenameIdentifier(associationNameToken, this.AssociationId.Name);
            };
            this.step = null;
            // The type is the entity on the far side from contextObject. If OtherSide returns
            // null, the type is Unknown.
            var otherEnd = association.OtherSide(contextObject);
            this.myType = otherEnd == null ? DataType.Unknown : DataType.Object(otherEnd);
        }

        internal AssociationIdentifier AssociationId { get; }

        internal override OqlPathStep NextStep
        {
            get => step;
            set => step = value;
        }

        internal override OqlPathStep LastStep
        {
            get
            {
                if (step != null)
                {
                    return step.LastStep;
                }
                return this;
            }
        }
        
        /// <summary>
        /// If a next step exists, it decides the type; otherwise the path ends at the associated
        /// object.
        /// </summary>
        internal override (DataType DataType, IAttributeType AttributeType) GetDataTypeAndAttributeType(IHasContext context) => step?.GetDataTypeAndAttributeType(context) ?? (myType, null);

        /// <summary>
        /// Adds its own identifier before the rest of the chain's, so identifiers come out in path
        /// order.
        /// </summary>
        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            identifiers.Add(this.AssociationId);
            step?.CollectIdentifiers(identifiers);
        }
    }
    

    /// <summary>
    /// Step for an entity named in a path. WasFoundInScope keeps the flag passed by the caller at
    /// construction.
    /// </summary>
    class EntityStep : OqlPathStep
    {
        private OqlPathStep step;
        internal EntityStep(ITextToken moduleNameToken, ITextToken entityNameToken, IEntity entity, bool wasFoundInScope)
        {
            this.EntityId = entity.Identifier;
            // Rename handling matches associations: the module token is rewritten from the parent
            // identifier's name and the entity token from the entity's name.
            this.EntityId.Changed += () =>
            {
                PathIdentifier.RenameIdentifier(moduleNameToken, this.EntityId.ParentId.Name);
                PathIdentifier.RenameIdentifier(entityNameToken, this.EntityId.Name);
            };
            this.WasFoundInScope = wasFoundInScope;
            this.step = null;
        }

        internal EntityIdentifier EntityId { get; }

        internal bool WasFoundInScope { get; }

        internal override OqlPathStep NextStep
        {
            get => step;
            set => step = value;
        }

        internal override OqlPathStep LastStep
        {
            get
            {
                if (step != null)
                {
                    return step.LastStep;
                }
                return this;
            }
        }
        
        /// <summary>
        /// Without a next step, the path denotes an object of this entity.
        /// </summary>
        internal override (DataType DataType, IAttributeType AttributeType) GetDataTypeAndAttributeType(IHasContext context) => step?.GetDataTypeAndAttributeType(context) ?? (DataType.Object(EntityId), null);

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            identifiers.Add(this.EntityId);
            step?.CollectIdentifiers(identifiers);
        }
    }
    

    /// <summary>
    /// Terminal step for selecting all columns. It has no single type, so it reports Unknown.
    /// </summary>
    class AllColumnsStep : OqlPathStep
    {
        internal override OqlPathStep NextStep
        {
            get => null;
            set { }
        }

        internal override OqlPathStep LastStep => this;
        
        internal override (DataType DataType, IAttributeType AttributeType) GetDataTypeAndAttributeType(IHasContext context) => (DataType.Unknown, null);

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
        }
    }
}
