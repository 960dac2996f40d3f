/*
 * Holds the access right that one access rule grants on a single attribute or association of an
 * entity. The member is stored in one of two undo-tracked identifier fields, and MemberId reads
 * whichever is set, preferring the attribute. The AccessRights setter downgrades write rights the
 * member cannot take. CheckWrite checks the stored value again, so Check can report rights that
 * became invalid later. Descriptions and usages are built from the stored identifiers without
 * resolving them.
 */
using System;
using System.Diagnostics;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DomainModels
{
    [UINameAttribute("Access"), DebuggerDisplay("MemberAccess for '{MemberId}'"), ModelClass("DomainModels", "MemberAccess", SdkName = "DomainModels$MemberAccess")]
    public sealed class MemberAccess : DocumentObject<AccessRule>, IDescribable, IHasUsages
    {
        public MemberAccess(AccessRule container, Identifier memberId)
            : this(container)
        {
            // The private constructor creates the storage fields first, and the member is then
            // assigned through UndoManager.JustDo. A null identifier, or one of another type,
            // makes the setter throw ArgumentException.
            UndoManager.JustDo(this, () => MemberId = memberId);
        }

        public INamedObject Member => MemberId.ResolveUntyped(this);

        public Identifier MemberId
        {
            get
            {
                // The cast gives both sides of ?? the Identifier type. The result is null when
                // neither field is set.
                return AttributeIdStorage ?? (Identifier) AssociationIdStorage;
            }
            private set
            {
                // Setter set the id, if only one has a value which is thus 'used'
                var attr = value as AttributeIdentifier;
                var assoc = value as AssociationIdentifier;
                // A null value matches neither type and falls through to the exception. Setting
                // one kind does not clear the other field.
                if (attr != null)
                    AttributeIdStorage = attr;
                else if (assoc != null)
                    AssociationIdStorage = assoc;
                else
                    throw new ArgumentException("memberId must be either an AttributeIdentifier or an AssociationIdentifier");
            }
        }

        public MemberAccessRights AccessRights
        {
            get { return AccessRightsStorage; }
            set
            {
                // Example: ReadWrite on an attribute whose CanWrite capability fails is stored as
                // ReadOnly, while None and ReadOnly pass unchanged.
                if (value == MemberAccessRights.ReadWrite && !CanWrite)
                    value = MemberAccessRights.ReadOnly;
                AccessRightsStorage = value;
            }
        }

        [CanBeNull]
        public IAttr GetAttribute()
        {
            return (MemberId as AttributeIdentifier)?.Resolve(this);
        }

        [CanBeNull]
        public IAssociation GetAssociation()
        {
            return (MemberId as AssociationIdentifier)?.Resolve(this);
        }

        internal void Check(IProblems problems)
        {
            // Adds an error located at this object only when CheckWrite returns a problem.
            CheckWrite().Do(p => problems.AddError(p).At(this));
        }

        public Option<ProblemDescription> CheckWrite()
        {
            // CanWrite is consulted only when rights are set, so a stored ReadWrite can outlive a
            // capability that later fails. This branch checks it again and returns the matching
            // problem with the capability's error message.
            if (AccessRights == MemberAccessRights.ReadWrite)
            {
                var attr = Member as IAttr;
                if (attr != null)
                {
                    Result result = attr.Capabilities.CanWrite;
                    if (result.Failed)
                        return ProblemDescriptions.CE6592__ATTRIBUTE_CANNOT_HAVE_WRITE_RIGHTS(attr.Name, result.ErrorMessage);
                }
                var assoc = Member as IAssociation;
                if (assoc != null)
                {
                    Result result = assoc.Capabilities.CanWrite;
                    if (result.Failed)
                        return ProblemDescriptions.CE6593__ASSOCIATION_CANNOT_HAVE_WRITE_RIGHTS(assoc.Name, result.ErrorMessage);
                }
            }
            // Also reached when the rights are not ReadWrite or the member no longer resolves.
            return Option.None;
        }

        public bool CanWrite
        {
            get
            {
                // An unresolved member counts as writable, so the AccessRights setter keeps
                // ReadWrite in that case.
                var attr = GetAttribute();
                if (attr != null)
                    return attr.Capabilities.CanWrite.Successful;

                var assoc = GetAssociation();
                if (assoc != null)
                    return assoc.Capabilities.CanWrite.Successful;

                return true; // This couldn't happen, unless Member is deleted
            }
        }

        string IDescribable.GetCustomDescription(DescriptionType descriptionType)
        {
            var sb = new System.Text.StringBuilder();
            sb.Append(Description.Type(GetType()));
            // Member names are appended only for description types ordered at or after
            // SentenceFragmentOneless, using the stored identifier's Name rather than the resolved
            // member.
            if (descriptionType >= DescriptionType.SentenceFragmentOneless)
            {
                if (AttributeIdStorage != null)
                    sb.Append(" of attribute '" + AttributeIdStorage.Name + "'");
                else if (AssociationIdStorage != null)
                    sb.Append(" of association '" + AssociationIdStorage.Name + "'");
            }
            return sb.ToString();
        }

        // Exactly one of the following is used. Property name is MemberId, this is Storage only.
        [ModelProperty("Attribute", RetentionType.Set, SdkName = "attribute", Optional = true)]
        private AttributeIdentifier AttributeIdStorage
        {
            get { return _attributeId.Value; }
            set { _attributeId.Value = value; }
        }
        private readonly UndoAware<AttributeIdentifier> _attributeId;

        [ModelProperty("Association", RetentionType.Set, SdkName = "association", Optional = true)]
        private AssociationIdentifier AssociationIdStorage
        {
            get { return _associationId.Value; }
            set { _associationId.Value = value; }
        }
        private readonly UndoAware<AssociationIdentifier> _associationId;

        [ModelProperty("AccessRights", RetentionType.Set, SdkName = "accessRights")]
        private MemberAccessRights AccessRightsStorage
        {
            get { return _accessRights.Value; }
            set { _accessRights.Value = value; }
        }

        public const MemberAccessRights DEFAULT_ACCESS_RIGHTS = MemberAccessRights.None;
        private readonly UndoAware<MemberAccessRights> _accessRights;

        private MemberAccess(AccessRule container)
            : base(container)
        {
            _attributeId = new UndoAware<AttributeIdentifier>(this);
            _associationId = new UndoAware<AssociationIdentifier>(this);
            // Rights default to None, and both identifier fields stay empty until MemberId is set.
            _accessRights = new UndoAware<MemberAccessRights>(this, DEFAULT_ACCESS_RIGHTS);
        }

        public void CollectUsages(UsagesInfo usages)
        {
            // Both identifiers are registered even though only one is set, and each usage is
            // marked as not relevant to the user.
            usages.AddUsage(this, AttributeIdStorage, "Attribute").RelevantToUser(false);
            usages.AddUsage(this, AssociationIdStorage, "Association").RelevantToUser(false);
        }
    }
}
