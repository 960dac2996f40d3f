/*
 * Represents one member assignment inside a change or create action: it names either an attribute
 * or an association of the container's entity, plus an operation type and a value expression.
 * Whether AttributeId is set decides which branch MemberType, GetMemberProblem,
 * GetMicroflowExpressionContext and Postprocess take. Check runs GetMemberProblem first and stops
 * at a member problem before it looks at Type and Value. All four stored properties live in
 * UndoAware holders, so edits go through the undo system. CollectInvariantViolations reports when
 * neither or both identifiers are set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Structures;

namespace Zenranix.Modeler.Microflows.Actions
{
    /// <summary>
    /// Element of ChangeAction.
    /// </summary>
    [ModelClass("Microflows", "ChangeActionItem", SdkName = "Microflows$MemberChange")]
    [UINameAttribute("Change")]
    public sealed class ChangeActionItem : DocumentObject<ChangeItemsAction>, IPostprocess, IHasInvariants, IDescribable, IHasUsages
    {
        /// <summary>
        /// Used as the initial Type in the constructor; Check rejects any other type unless the
        /// member is a reference-set association.
        /// </summary>
        public const ChangeActionItemType DEFAULT_TYPE = ChangeActionItemType.Set;

        #region Helper members

        /// <summary>
        /// The getter resolves AttributeId in this item's context on every read; the setter keeps
        /// only the identifier, not the attribute object.
        /// </summary>
        public IAttr Attribute
        {
            get => IdentifierUtil.Resolve(AttributeId, this);
            set => AttributeId = value.Apply(_ => _.Identifier);
        }

        public IAssociation Association
        {
            get => IdentifierUtil.Resolve(AssociationId, this);
            set => AssociationId = value.Apply(_ => _.Identifier);
        }

        /// <summary>
        /// Uses the attribute name when AttributeId is set, otherwise falls back to the association
        /// identifier's text.
        /// </summary>
        public string MemberAsString => AttributeId != null ? AttributeId.Name : AssociationId.ToString();

        /// <summary>
        /// Gives an empty string when the member can't be resolved or the other side can't be
        /// found; otherwise the attribute's type text, or the identifier of the entity on the far
        /// side of the association.
        /// </summary>
        public string MemberType
        {
            get
            {
                var memberType = "";
                if (AttributeId != null)
                {
                    var attribute = IdentifierUtil.Resolve(AttributeId, this);
                    if (attribute != null)
                    {
                        memberType = attribute.Type.ToString();
                    }
                }
                else
                {
                    var otherEnd = GetOtherSideEntity(Association);
                    if (otherEnd != null)
                    {
                        memberType = otherEnd.Identifier.ToString();
                    }
                }

                return memberType;
            }
        }

        /// <summary>
        /// Builds the data types a value expression may produce for the given member, which is
        /// passed in rather than read from the stored identifiers. An attribute adds one type; an
        /// association adds the Id type of the other-side entity, plus an IdList type for reference
        /// sets. For example, a reference set from Customer to Order gives [Id(Order),
        /// IdList(Order)]. With a null attribute or an unknown other side, the list stays empty.
        /// </summary>
        public IMicroflowExpressionContext GetMicroflowExpressionContext(IAttr attr, IAssociation assoc, bool useAttr)
        {
            var dataTypeList = new List<DataType>();
            if (useAttr)
            {
                if (attr != null)
                {
                    dataTypeList.Add(DataType.FromAttribute(attr));
                }
            }
            else
            {
                var otherEnd = GetOtherSideEntity(assoc);
                if (otherEnd != null)
                {
                    dataTypeList.Add(DataType.Id(otherEnd));
                    if (assoc.Type == AssociationType.ReferenceSet)
                    {
                        dataTypeList.Add(DataType.IdList(otherEnd));
                    }
                }
            }
            return Container.CreateExpressionContext(dataTypeList.ToArray());
        }

        [CanBeNull]
        private IEntity GetOtherSideEntity(IAssociation assoc)
        {
            if (assoc == null)
            {
                return null;
            }

            var entity = Container.Entity;
            if (entity == null)
            {
                return null;
            }

            return assoc.OtherSide(entity);
        }

        /// <summary>Returns error cause if Attribute or Association is invalid for current Change action, otherwise null.</summary>
        public Option<ProblemDescription> GetMemberProblem()
        {
            // The entity may be null; the membership checks below are then skipped and only
            // resolution and capability checks apply.
            var entity = Container.Entity;
            if (AttributeId != null)
            {
                var attr = IdentifierUtil.Resolve(AttributeId, this);
                if (attr == null)
                {
                    return ProblemDescriptions.CE0850__UNKNOWN_DESCRIPTION(Description.TypeAndName(AttributeId, true, true));
                }

                // Membership is tested by object identity against the entity's attribute list, so
                // an attribute that resolves but isn't one of these objects is reported as not
                // contained.
                if (entity != null && entity.GetAttributes(true, true, false).All(a => !ReferenceEquals(a, attr)))
                {
                    return ProblemDescriptions.CE0226__DOES_NOT_CONTAIN(Description.TypeAndName(entity, false, true), Description.TypeAndName(attr, true, true));
                }

                var writeCap = attr.Capabilities.CanWrite;
                if (!writeCap.Successful)
                {
                    return ProblemDescriptions.CE0852__DESCRIPTION_CANNOT_BE_CHANGED(Description.TypeAndName(attr, false, true), writeCap.ErrorMessage);
                }

                // The binary check comes after the write check, so a binary attribute that also
                // can't be written reports CE0852, not CE0797.
                if (attr.Type is BinaryAttributeType)
                {
                    return ProblemDescriptions.CE0797__ATTRIBUTES_OF_TYPE_BINARY_CANNOT_BE_CHANGED;
                }
            }
            else
            {
                // With no AttributeId the member is treated as an association.
                var assoc = IdentifierUtil.Resolve(AssociationId, this);
                if (assoc == null)
                {
                    return ProblemDescriptions.CE1050__UNKNOWN_ASSOCIATION(Description.TypeAndName(AssociationId, true, true));
                }

                if (entity != null && !entity.IsOwnerOf(assoc, true))
                {
                    return ProblemDescriptions.CE0854__DESCRIPTION_NOT_REACHABLE_FROM_DESCRIPTION(Description.TypeAndName(assoc, false, true), Description.TypeAndName(entity, true, true));
                }

                // Write permission for an association depends on which side it is written from, so
                // the container's entity is passed in.
                var writeCap = assoc.Capabilities.CanWriteFromTheSideOf(entity);
                if (!writeCap.Successful)
                {
                    return ProblemDescriptions.CE1060__ASSOCIATION_CANNOT_BE_CHANGED(Description.TypeAndName(assoc, false, true), writeCap.ErrorMessage);
                }
            }
            return Option<ProblemDescription>.None;
        }

        /// <summary>
        /// Rename variable (performed from an undo operation).
        /// </summary>
        internal void RenameVariable(string oldName, string newName)
        {
            // The rename is wrapped in UndoManager.Do so it forms one undoable step; a null Value
            // stays null.
            UndoManager.Do(
                this,
                Localizations.I18n("rename variable '{0}' to '{1}'", oldName, newName),
                () => Value = Value?.RenameVariable(oldName, newName)
            );
        }

        internal List<string> GetUsedVariables()
        {
            // Returns a new list each call, empty when there is no value expression.
            var variables = new List<string>();
            if (Value != null)
            {
                variables.AddRange(Value.GetReferredVariables());
            }

            return variables;
        }

        #endregion

        /// <summary>
        /// All four undo-aware holders are created here, before any property is read.
        /// </summary>
        private ChangeActionItem(ChangeItemsAction container, AttributeIdentifier attributeId, AssociationIdentifier associationId) : base(container)
        {
            _attributeId = new UndoAware<AttributeIdentifier>(this, attributeId, false);
            _associationId = new UndoAware<AssociationIdentifier>(this, associationId, false);
            _type = new UndoAware<ChangeActionItemType>(this, DEFAULT_TYPE, false);
            _value = new UndoAware<MicroflowExpression>(this, null, false);
        }

        [UsedImplicitly]
        public ChangeActionItem(ChangeItemsAction container) : this(container, null, null)
        {
        }

        #region Properties

        private readonly UndoAware<AttributeIdentifier> _attributeId;
        [ModelProperty("Attribute", RetentionType.Saved, Optional = true, SdkName = "attribute")]
        public AttributeIdentifier AttributeId
        {
            get => _attributeId.Value;
            set => _attributeId.Value = value;
        }

        private readonly UndoAware<AssociationIdentifier> _associationId;
        [ModelProperty("Association", RetentionType.Saved, Optional = true, SdkName = "association")]
        public AssociationIdentifier AssociationId
        {
            get => _associationId.Value;
            set => _associationId.Value = value;
        }

        private readonly UndoAware<ChangeActionItemType> _type;
        [ModelProperty("Type", RetentionType.Saved, SdkName = "type")]
        public ChangeActionItemType Type
        {
            get => _type.Value;
            set => _type.Value = value;
        }

        private readonly UndoAware<MicroflowExpression> _value;
        [ModelProperty("Value", RetentionType.Saved, Optional = true, SdkName = "value")]
        public MicroflowExpression Value
        {
            get => _value.Value;
            set => _value.Value = value;
        }
        #endregion

        #region IDocumentObject implementation

        public void Postprocess()
        {
            // The attribute branch of the context is chosen whenever AttributeId is set; otherwise
            // the association branch is used.
            Value?.PostProcess(GetMicroflowExpressionContext(Attribute, Association, AttributeId != null));
        }

        public void Check(IProblems problems)
        {
            var memberCaption = "Member '" + MemberAsString + "'";
            // A member problem ends the check early, so Type and Value errors are only reported
            // for a valid member.
            var problem = GetMemberProblem();
            if (problem.HasValue)
            {
                problems.AddError(problem.Value).At(this, memberCaption);
                return;
            }

            // A non-Set type is an error unless the member is an association resolving to a
            // reference set; for example, an attribute member with a type other than Set yields
            // CE0033 with that type's text.
            if (!(AssociationId != null && AssociationId.Resolve(this).Type == AssociationType.ReferenceSet) && Type != ChangeActionItemType.Set)
            {
                problems.AddError(ProblemDescriptions.CE0033__TYPE_PROPERTY_OF_THIS_MEMBER_CANNOT_BE(Type.ToString())).At(this, memberCaption);
            }

            // A missing value is an error; a present value checks itself against this item under
            // the same member caption.
            if (Value == null)
            {
                problems.AddError(ProblemDescriptions.CE0034__VALUE_PROPERTY_REQUIRED_FOR_THIS_MEMBER).At(this, memberCaption);
            }
            else
            {
                Value.Check(this, problems, memberCaption);
            }
        }

        #endregion

        #region IHasInvariants implementation

        public void CollectInvariantViolations(IList<string> messages)
        {
            // The two checks together require exactly one of the two identifiers to be set.
            if (AttributeId == null && AssociationId == null)
            {
                messages.Add("it specifies neither an attribute nor an association");
            }

            if (AttributeId != null && AssociationId != null)
            {
                messages.Add("it specifies both an attribute and an association");
            }
        }

        #endregion

        #region IDescribable implementation

        LocalizableString IDescribable.GetCustomDescription(DescriptionType descriptionType)
        {
            // Normal descriptions give only the type; other description types add the attribute
            // name, else the association name, else nothing.
            var typeDescription = LocalizableDescription.Type(GetType());
            return
                descriptionType == DescriptionType.Normal
                ? typeDescription
                : AttributeId != null
                ? typeDescription.Concat(Localizations.I18n(" attribute '{0}'", AttributeId.Name))
                : AssociationId != null
                ? typeDescription.Concat(Localizations.I18n(" association '{0}'", AssociationId.Name))
                : typeDescription;
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // Both identifiers are passed to the callback on every call, whichever one is set; the
            // value's usages follow under "Value".
            addUsage(this, AttributeId, "Attribute", null, null, true, false);
            addUsage(this, AssociationId, "Association", null, null, true, false);
            Value?.CollectUsages(addUsage, this, "Value", null);
        }
        #endregion
    }
}
