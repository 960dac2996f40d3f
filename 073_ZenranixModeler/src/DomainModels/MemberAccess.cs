/*
 * Holds the access rights that one access rule grants on a single attribute or association. The
 * member's identifier is kept in one of two undo-aware fields, and MemberId returns whichever is
 * set, checking the attribute first. The AccessRights setter lowers ReadWrite to ReadOnly when the
 * member cannot be written. CheckWrite and Check report stored ReadWrite rights that the member's
 * capabilities refuse. Both stored identifiers are reported as usages.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    [UINameAttribute("Access")]
    [System.Diagnostics.DebuggerDisplay("MemberAccess for '{MemberId}'")]
    [ModelClass("DomainModels", "MemberAccess", SdkName = "DomainModels$MemberAccess")]
    public sealed class MemberAccess : DocumentObject<AccessRule>, IDescribable, IHasUsages
    {
        public const MemberAccessRights DEFAULT_ACCESS_RIGHTS = MemberAccessRights.None;

        private readonly UndoAware<AttributeIdentifier> _attributeId;
        private readonly UndoAware<AssociationIdentifier> _associationId;
        private readonly UndoAware<MemberAccessRights> _accessRights;

        public MemberAccess(AccessRule container, Identifier memberId) : this(container)
        {
            // The private constructor leaves both ids null, so the member id is assigned right
            // after it, through UndoManager.JustDo.
            UndoManager.JustDo(this, () => MemberId = memberId);
        }

        public INamedObject Member => IdentifierUtil.ResolveUntyped(MemberId, this);

        public Identifier MemberId
        {
            // If both fields are set, the attribute id wins. The cast gives both operands of ??
            // the same type.
            get { return AttributeIdStorage ?? (Identifier) AssociationIdStorage; }
            private set
            {
                // Only the matching field is written; the other keeps its current value.
                var attribute = value as AttributeIdentifier;
                var association = value as AssociationIdentifier;

                if (attribute != null)
                {
                    AttributeIdStorage = attribute;
                }
                else if (association != null)
                {
                    AssociationIdStorage = association;
                }
                else
                {
                    // null or any other Identifier subtype ends up here.
                    throw new ArgumentException("memberId must be either an AttributeIdentifier or an AssociationIdentifier");
                }
            }
        }

        public MemberAccessRights AccessRights
        {
            get { return AccessRightsStorage; }
            set
            {
                // For example, ReadWrite on an attribute whose CanWrite check fails is stored as
                // ReadOnly. Every other value is stored exactly as given.
                if (value == MemberAccessRights.ReadWrite && !CanWrite)
                {
                    value = MemberAccessRights.ReadOnly;
                }
                AccessRightsStorage = value;
            }
        }

        [CanBeNull]
        public IAttr GetAttribute()
        {
            var attributeIdentifier = MemberId as AttributeIdentifier;
            return attributeIdentifier == null ? null : attributeIdentifier.Resolve<IAttr>(this);
        }

        [CanBeNull]
        public IAssociation GetAssociation()
        {
            var associationIdentifier = MemberId as AssociationIdentifier;
            return associationIdentifier == null ? null : associationIdentifier.Resolve<IAssociation>(this);
        }

        internal void Check(IProblems problems)
        {
            var problem = CheckWrite();
            if (problem.HasValue)
            {
                problems.AddError(problem.Value).At(this);
            }
        }

        /// <summary>
        /// Only ReadWrite is checked. The attribute's own write capability is tested first. The
        /// association is tested from the side of the access rule's entity, and the first failure
        /// is returned with its message.
        /// </summary>
        public Option<ProblemDescription> CheckWrite()
        {
            if (AccessRights == MemberAccessRights.ReadWrite)
            {
                var attribute = Member as IAttr;
                if (attribute != null)
                {
                    var result = attribute.Capabilities.CanWrite;
                    if (result.Failed)
                    {
                        return ProblemDescriptions.CE6592__ATTRIBUTE_CANNOT_HAVE_WRITE_RIGHTS(attribute.Name, result.ErrorMessage);
                    }
                }

                var association = Member as IAssociation;
                if (association != null)
                {
                    var result = association.Capabilities.CanWriteFromTheSideOf(Container.UIContainer);
                    if (result.Failed)
                    {
                        return ProblemDescriptions.CE6593__ASSOCIATION_CANNOT_HAVE_WRITE_RIGHTS(association.Name, result.ErrorMessage);
                    }
                }
            }

            return Option.None;
        }

        /// <summary>
        /// When neither an attribute nor an association resolves, this returns true, so ReadWrite
        /// is kept.
        /// </summary>
        public bool CanWrite
        {
            get
            {
                var attribute = GetAttribute();
                if (attribute != null)
                {
                    return attribute.Capabilities.CanWrite.Successful;
                }
                var association = GetAssociation();
                return association == null || association.Capabilities.CanWriteFromTheSideOf(Container.UIContainer).Successful;
            }
        }

        LocalizableString IDescribable.GetCustomDescription(DescriptionType descriptionType)
        {
            // The name is read from the stored identifier rather than from the resolved member.
            var description = LocalizableDescription.Type(GetType());
            // Levels below Instance get only the type description. Higher levels append the
            // member name taken from the stored id.
            if (descriptionType < DescriptionType.Instance)
            {
                return description;
            }
            if (AttributeIdStorage != null)
            {
                return description.Concat(Localizations.I18n(" of attribute '{0}'", AttributeIdStorage.Name));
            }
            if (AssociationIdStorage != null)
            {
                return description.Concat(Localizations.I18n(" of association '{0}'", AssociationIdStorage.Name));
            }
            return description;
        }

        private MemberAccess(AccessRule container)
            : base(container)
        {
            this._attributeId = new UndoAware<AttributeIdentifier>(this, null);
            this._associationId = new UndoAware<AssociationIdentifier>(this, null);
            // A new entry starts with no rights.
            this._accessRights = new UndoAware<MemberAccessRights>(this, DEFAULT_ACCESS_RIGHTS);
        }

        [ModelProperty("Attribute", Type = RetentionType.Required, SdkName = "attribute", Optional = true)]
        private AttributeIdentifier AttributeIdStorage
        {
            get { return _attributeId.Value; }
            set { _attributeId.Value = value; }
        }

        [ModelProperty("Association", Type = RetentionType.Required, SdkName = "association", Optional = true)]
        private AssociationIdentifier AssociationIdStorage
        {
            get { return _associationId.Value; }
            set { _associationId.Value = value; }
        }

        [ModelProperty("AccessRights", Type = RetentionType.Required, SdkName = "accessRights")]
        private MemberAccessRights AccessRightsStorage
        {
            get { return _accessRights.Value; }
            set { _accessRights.Value = value; }
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // Both identifiers are passed on every call, including the one that is null.
            addUsage(this, AttributeIdStorage, "Attribute");
            addUsage(this, AssociationIdStorage, "Association");
        }
    }
}
