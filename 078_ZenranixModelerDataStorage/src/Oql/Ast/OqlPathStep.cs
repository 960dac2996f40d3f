/*
 * Models a dotted path in an OQL query as a singly linked chain of steps. A path can start at a
 * table alias or an entity, go through associations, and end at an attribute, a column or an
 * all-columns marker. TableAliasStep, AssociationStep and MetaObjectStep hold a next step, and
 * every other step ends the chain and discards any value given to its NextStep setter. A path's
 * type and identifiers come from recursing along the chain, so the type is that of its last step.
 * Steps tied to model elements rewrite their tokens when those elements are renamed.
 */
using Antlr.Runtime;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
    internal abstract class OqlPathStep
    {
        internal abstract OqlPathStep NextStep
        {
            get;
            set;
        }
        internal abstract OqlPathStep LastStep
        {
            get;
        }
        /// <summary>
        /// Gives the type of the path from this step onward, not of this step alone, for steps that
        /// link onward.
        /// </summary>
        internal abstract DataType GetStepType(IHasContext context);
        /// <summary>
        /// Adds the model identifiers the path uses, in path order.
        /// </summary>
        internal abstract void CollectIdentifiers(List<Identifier> identifiers);
    }
    internal class ColumnStep : OqlPathStep
    {
        private readonly DataType type;

        internal override OqlPathStep NextStep
        {
            get
            {
                return null;
            }
            // Setting a next step after a column step is ignored; the chain ends here.
            set
            {
            }
        }
        internal override OqlPathStep LastStep
        {
            get
            {
                return this;
            }
        }
        /// <summary>
        /// The type is fixed when the step is made, for example from a sub-query column's declared
        /// type.
        /// </summary>
        internal ColumnStep(DataType type)
        {
            this.type = type;
        }
        internal override DataType GetStepType(IHasContext context)
        {
            return this.type;
        }
        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
        }
    }
    internal class ColumnAliasStep : OqlPathStep
    {
        /// <summary>
        /// The select column this alias points at; the alias step has no type of its own.
        /// </summary>
        private readonly SelectColumn selectColumn;

        internal override OqlPathStep NextStep
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        internal override OqlPathStep LastStep
        {
            get
            {
                return this;
            }
        }
        internal ColumnAliasStep(SelectColumn selectColumn)
        {
            this.selectColumn = selectColumn;
        }
        internal override DataType GetStepType(IHasContext context)
        {
            // Evaluated on each call from the select column's expression, so it follows changes to
            // that expression.
            return this.selectColumn.Expression.GetExprType(context);
        }
        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
        }
    }
    internal class TableAliasStep : OqlPathStep
    {
        private FromElement fromElement;
        /// <summary>
        /// The following step, or null while the path ends at the alias.
        /// </summary>
        private OqlPathStep step;

        internal override OqlPathStep NextStep
        {
            get
            {
                return this.step;
            }
            set
            {
                this.step = value;
            }
        }
        internal override OqlPathStep LastStep
        {
            get
            {
                // Recurses to the chain's end: for alias, then association, then attribute, this
                // returns the attribute step.
                if (this.step != null)
                {
                    return this.step.LastStep;
                }
                return this;
            }
        }
        internal TableAliasStep(FromElement fromElement)
        {
            this.fromElement = fromElement;
            this.step = null;
        }
        internal override DataType GetStepType(IHasContext context)
        {
            if (this.step != null)
            {
                return this.step.GetStepType(context);
            }
            // A bare alias with nothing after it has no known type here.
            return DataType.Unknown;
        }
        /// <summary>
        /// The alias itself adds no identifier; only the steps after it do.
        /// </summary>
        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            if (this.step != null)
            {
                this.step.CollectIdentifiers(identifiers);
            }
        }
    }
    internal class IdStep : OqlPathStep
    {
        private readonly EntityIdentifier metaObjectId;

        internal override OqlPathStep NextStep
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        internal override OqlPathStep LastStep
        {
            get
            {
                return this;
            }
        }
        internal IdStep(EntityIdentifier metaObjectId)
        {
            this.metaObjectId = metaObjectId;
        }
        internal override DataType GetStepType(IHasContext context)
        {
            // Always the object type of the stored entity.
            return DataType.Object(this.metaObjectId);
        }
        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
        }
    }
    internal class AttributeStep : OqlPathStep
    {
        private readonly IToken attributeNameToken;
        private readonly AttributeIdentifier attributeId;
        private readonly DataType myType;

        internal AttributeIdentifier AttributeId
        {
            get
            {
                return this.attributeId;
            }
        }
        internal override OqlPathStep NextStep
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        internal override OqlPathStep LastStep
        {
            get
            {
                return this;
            }
        }
        internal AttributeStep(IToken attributeNameToken, IAttr attribute)
        {
            this.attributeNameToken = attributeNameToken;
            // Only the identifier and the type are kept; the attribute object is not referenced
            // after construction.
            this.attributeId = attribute.Identifier;
            this.attributeId.Changed += delegate
            {
                // On rename, the token text is set to the new name passed through
                // PathIdentifier.ValidName, so the query text follows the rename.
                this.attributeNameToken.Text = PathIdentifier.ValidName(this.attributeId.Name);
            };
            // Computed once here, so this step does not see a later change to the attribute's
            // type.
            this.myType = DataType.FromAttribute(attribute);
        }
        internal override DataType GetStepType(IHasContext context)
        {
            return this.myType;
        }
        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            // Adds its own identifier only, since as a chain end nothing follows it.
            identifiers.Add(this.attributeId);
        }
    }
    internal class AssociationStep : OqlPathStep
    {
        private readonly IToken moduleNameToken;
        private readonly IToken assocationNameToken;
        private readonly AssociationIdentifier assocationId;
        private OqlPathStep step;
        private readonly DataType myType;

        internal override OqlPathStep NextStep
        {
            get
            {
                return this.step;
            }
            set
            {
                this.step = value;
            }
        }
        internal override OqlPathStep LastStep
        {
            get
            {
                if (this.step != null)
                {
                    return this.step.LastStep;
                }
                return this;
            }
        }
        internal AssociationStep(IToken moduleNameToken, IToken assocationNameToken, IEntity contextObject, IAssociation association)
        {
            this.moduleNameToken = moduleNameToken;
            this.assocationNameToken = assocationNameToken;
            this.assocationId = association.Identifier;
            // A rename rewrites both tokens: the module token from the parent identifier's name
            // and the association token from the association's name.
            this.assocationId.Changed += delegate
            {
                this.moduleNameToken.Text = PathIdentifier.ValidName(this.assocationId.ParentId.Name);
                this.assocationNameToken.Text = PathIdentifier.ValidName(this.assocationId.Name);
            };
            this.step = null;
            // The step's own type is the entity on the other end of the association as seen from
            // contextObject. If OtherSide gives null, the type is Unknown.
            IEntity iEntity = association.OtherSide(contextObject);
            if (iEntity == null)
            {
                this.myType = DataType.Unknown;
                return;
            }
            this.myType = DataType.Object(iEntity);
        }
        internal override DataType GetStepType(IHasContext context)
        {
            if (this.step != null)
            {
                // A following step decides the type, so an association followed by an attribute
                // step yields the attribute's type rather than the associated entity.
                return this.step.GetStepType(context);
            }
            return this.myType;
        }
        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            // The association's identifier is added before those of later steps, which keeps path
            // order.
            identifiers.Add(this.assocationId);
            if (this.step != null)
            {
                this.step.CollectIdentifiers(identifiers);
            }
        }
    }
    internal class MetaObjectStep : OqlPathStep
    {
        private readonly IToken moduleNameToken;
        private readonly IToken metaObjectNameToken;
        private readonly EntityIdentifier metaObjectId;
        /// <summary>
        /// Passed in by the creator and only exposed; this class does not act on it.
        /// </summary>
        private readonly bool wasFoundInScope;
        private OqlPathStep step;

        internal Identifier<IEntity> MetaObjectId
        {
            get
            {
                return this.metaObjectId;
            }
        }
        internal bool WasFoundInScope
        {
            get
            {
                return this.wasFoundInScope;
            }
        }
        internal override OqlPathStep NextStep
        {
            get
            {
                return this.step;
            }
            set
            {
                this.step = value;
            }
        }
        internal override OqlPathStep LastStep
        {
            get
            {
                if (this.step != null)
                {
                    return this.step.LastStep;
                }
                return this;
            }
        }
        internal MetaObjectStep(IToken moduleNameToken, IToken metaObjectNameToken, IEntity metaObject, bool wasFoundInScope)
        {
            this.moduleNameToken = moduleNameToken;
            this.metaObjectNameToken = metaObjectNameToken;
            this.metaObjectId = metaObject.Identifier;
            this.metaObjectId.Changed += delegate
            {
                // The module name is read from the captured entity at the time of the rename, not
                // from the identifier.
                this.moduleNameToken.Text = PathIdentifier.ValidName(metaObject.GetModule().Identifier.Name);
                this.metaObjectNameToken.Text = PathIdentifier.ValidName(this.metaObjectId.Name);
            };
            this.wasFoundInScope = wasFoundInScope;
            this.step = null;
        }
        internal override DataType GetStepType(IHasContext context)
        {
            if (this.step != null)
            {
                return this.step.GetStepType(context);
            }
            // Without a following step, the path denotes the entity itself.
            return DataType.Object(this.metaObjectId);
        }
        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            identifiers.Add(this.metaObjectId);
            if (this.step != null)
            {
                this.step.CollectIdentifiers(identifiers);
            }
        }
    }
    internal class AllColumnsStep : OqlPathStep
    {
        internal override OqlPathStep NextStep
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        internal override OqlPathStep LastStep
        {
            get
            {
                return this;
            }
        }
        internal AllColumnsStep()
        {
        }
        internal override DataType GetStepType(IHasContext context)
        {
            // Has no single type; always Unknown.
            return DataType.Unknown;
        }
        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
        }
    }
}
