/*
 * A web-service data member that publishes one entity attribute by holding the attribute's
 * identifier and resolving the attribute again on each access. Summary, description, filter/sort
 * flags and the enumeration-as-string flag are kept in UndoAware wrappers that the container-only
 * constructor creates with the DEFAULT_ constants. Check reports errors when the attribute is
 * missing from its entity, when a returned member is both optional and nillable, and when a
 * parameter member points to an attribute that cannot be written. System date-time attributes take
 * a separate path in Check and in DataType.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Theming;
using Eto.Drawing;


namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Sealed model class registered under the WebServices model, so a single concrete type
    /// represents a published attribute.
    /// </summary>
    [SelectableElement]
    [ModelClass("WebServices", "DataAttributeImpl", SdkName = "WebServices$DataAttribute")]
    public sealed class DataAttribute : DataMember, IDataAttribute, IHasPublicDocumentation, IDescribable, IHasUsages
    {
        public const string DEFAULT_SUMMARY = "";
        public const string DEFAULT_DESCRIPTION = "";
        public const bool DEFAULT_FILTERABLE = true;
        public const bool DEFAULT_SORTABLE = true;
        public const bool DEFAULT_ENUMERATION_AS_STRING = false;

        /// <summary>
        /// Unlike the other model values, the attribute identifier is held in a plain field rather
        /// than an UndoAware wrapper, and it starts as null.
        /// </summary>
        AttributeIdentifier attributeId = null;
        readonly UndoAware<string> _summary;
        readonly UndoAware<string> _description;
        readonly UndoAware<bool> _filterable;
        readonly UndoAware<bool> _sortable;
        readonly UndoAware<bool> _enumerationAsString;

        /// <summary>
        /// This property should be evaluated on the persitable attribute.
        /// </summary>
        public Result CanBeSortable => Attribute is { Container.Persistable: true } attr ? attr.Capabilities.IsSortable : Result.Success();

        /// <summary>
        /// This property should be evaluated on the persitable attribute.
        /// </summary>
        public Result CanBeFilterable => Attribute is { Container.Persistable: true } attr ? attr.Capabilities.IsFilterable : Result.Success();
        
        /// <summary>
        /// Chains to the container constructor first, so the UndoAware wrappers exist before
        /// AttributeId and ExposedName are set. A null identifier gives an empty exposed name;
        /// otherwise the exposed name starts as the attribute's own name.
        /// </summary>
        public DataAttribute(IDocumentObject container, AttributeIdentifier attributeId ) : this(container)
        {
            AttributeId = attributeId;
            ExposedName = AttributeId != null ? AttributeId.Name : string.Empty;
        }

        /// <summary>
        /// Returns a fixed text for the enum's default value. For any other value it formats the
        /// attribute name and the container's entity id.
        /// </summary>
        public LocalizableString GetCustomDescription(DescriptionType descriptionType)
        {
            switch (descriptionType)
            {
                case default(DescriptionType):
                    return (LocalizableString)"Published attribute";
                default:
                    // Throws if AttributeId is null or if the container does not implement
                    // IDataEntityBase.
                    return Localizations.I18n("Published attribute {0} from entity {1}", AttributeId.Name, ((IDataEntityBase)Container).EntityId);
            }
        }
        [CanBeNull]
        public IAttr Attribute
        {
            // Yields null when no identifier is set; otherwise resolves the identifier relative to
            // this element on every read, so callers must handle an unresolved (null) result.
            get
            {
                var attributeIdentifier = AttributeId;
                return attributeIdentifier == null ? null : IdentifierUtil.Resolve(attributeIdentifier, this);
            }
        }

        /// <summary>
        /// System date-time attributes report DateTime without being resolved; every other
        /// attribute takes its type from the resolved attribute, which may be null.
        /// </summary>
        public override DataType DataType => IsSystemDateTimeAttribute ? DataType.DateTime : DataType.FromAttribute(Attribute);

        public bool IsSystemDateTimeAttribute => AttrUtil.IsSystemDateTimeIdentifier(AttributeId);

        public override Identifier DataMemberId => AttributeId;
        /// <summary>
        /// Validation runs in three stages: attribute existence, optional/nillable conflict, and
        /// writability for parameters.
        /// </summary>
        public override void Check(IProblems problems)
        {
            // System date-time attributes are only checked against the entity's enabled system
            // attributes. The early return then skips the nillable and writability checks.
            if (IsSystemDateTimeAttribute)
            {
                var entity = ((IDataEntity)Container).Entity;
                if(entity != null && EntityUtil.GetSystemAttributes(entity).All(a => a.Name != AttributeId.Name))
                    problems.AddError(ProblemDescriptions.CE0204__ENTITY_DOES_NOT_HAVE_SYSTEM_ATTRIBUTE_ENABLED(entity.FullName, AttributeId.Name))
                        .At(this)
                        .At(entity);
                return;
            }
            else if (Container is IDataEntity { Entity: { } entity } )
            {
                // The existing attribute is matched by name only, so a renamed entity attribute
                // makes this member report CE0205.
                if (entity.GetAttributes(true,true,false).All(a => a.Name != AttributeId.Name))
                    problems.AddError(ProblemDescriptions.CE0205__ENTITY_DOES_NOT_HAVE_ATTRIBUTE(entity.FullName, AttributeId.Name))
                        .At(this)
                        .At(entity);
            }
            
            // The optional-plus-nillable combination is rejected only for members that are not
            // parameters, such as return structures.
            if (IsOptional && IsNillable && !IsParameter)
            {
                problems.AddError(ProblemDescriptions.CE0215__RETURN_ATTRIBUTE_CANNOT_BE_OPTIONAL_AND_NILLABLE_AT_SAME_TIME(AttributeId.Name)).At(Container);
            }

            // For a parameter whose attribute cannot be written, the failed Result's message
            // becomes part of the CE0216 error text.
            var topLevelMemberResult = CanWrite();
            if (!topLevelMemberResult.Successful)
            {
                problems
                    .AddError(ProblemDescriptions.CE0216__CANNOT_BE_PUBLISHED_AS_PART_OF_PARAMETER_AS_IT(Zenranix.Modeler.Utility.Description.TypeAndName(Attribute),(string)topLevelMemberResult.ErrorMessage))
                    .At(Container)
                    .At(Attribute);
            }
        }

        /// <summary>
        /// Only parameter members need writability. An unresolved attribute, or any non-parameter
        /// member, counts as success.
        /// </summary>
        private Result CanWrite()
        {
            if (IsParameter)
            {
                return Attribute?.Capabilities.CanWrite ?? Result.Success();
            }
            return Result.Success();
        }

        /// <summary>
        /// Any IDataAttribute matches when its DataMemberId equals this one's under the ==
        /// operator. This is how tree nodes locate existing members.
        /// </summary>
        public override bool Compare(IDataMember otherDataMember)
        {
            var otherDataAttribute = otherDataMember as IDataAttribute;
            if (otherDataAttribute == null)
            {
                return false;
            }
            return otherDataAttribute.DataMemberId == DataMemberId;
        }

        /// <summary>
        /// Reads AttributeId.Name directly, so it throws when no identifier is set. DisplayType is
        /// null when the attribute does not resolve.
        /// </summary>
        public override string DisplayName => AttributeId.Name;
        public override string DisplayType => Attribute?.Type.ToString();

        /// <summary>
        /// Each UndoAware wrapper is registered with this element as owner and seeded with its
        /// default; for example Filterable and Sortable start true.
        /// </summary>
        public DataAttribute(IDocumentObject container) : base(container)
        {
            _summary = new UndoAware<string>(this, DEFAULT_SUMMARY);
            _description = new UndoAware<string>(this, DEFAULT_DESCRIPTION);
            _filterable = new UndoAware<bool>(this, DEFAULT_FILTERABLE);
            _sortable = new UndoAware<bool>(this, DEFAULT_SORTABLE);
            _enumerationAsString = new UndoAware<bool>(this, DEFAULT_ENUMERATION_AS_STRING);
        }

        #region Model properties

        /// <summary>
        ///     the attribute this data item references.
        /// </summary>
        [ModelProperty("Attribute", RetentionType.KeepAndRecycle, SdkName = "attribute", Optional = true)]
        public AttributeIdentifier AttributeId
        {
            get { return attributeId; }
            set { attributeId = value; }
        }


        /// <summary>
        /// Exposed summary that describes the function of the element for documentation purposes
        /// </summary>
        [ModelProperty("Summary", RetentionType.Keep, SdkName = "summary")]
        public string Summary
        {
            get { return _summary.Value; }
            set { _summary.Value = value; }
        }

        /// <summary>
        /// Exposed description for documentation purposes
        /// </summary>
        [ModelProperty("Description", RetentionType.Keep, SdkName = "description")]
        public string Description
        {
            get { return _description.Value; }
            set { _description.Value = value; }
        }

        /// <summary>
        /// Whether the resource must expose attributes to filter
        /// </summary>
        [ModelProperty("Filterable", RetentionType.KeepAndRecycle, SdkName = "filterable")]
        public bool Filterable
        {
            get { return _filterable.Value; }
            set { _filterable.Value = value; }
        }

        /// <summary>
        /// Whether the attribute is sortable or not
        /// </summary>
        [ModelProperty("Sortable", RetentionType.KeepAndRecycle, SdkName = "sortable")]
        public bool Sortable
        {
            get { return _sortable.Value; }
            set { _sortable.Value = value; }
        }

        /// <summary>
        /// Whether the enumeration attribute should be shortened only to the value/string instead of membername + value + caption
        /// </summary>
        [ModelProperty("EnumerationAsString", RetentionType.KeepAndRecycle, SdkName = "enumerationAsString")]
        public bool EnumerationAsString
        {
            get { return _enumerationAsString.Value; }
            set { _enumerationAsString.Value = value; }
        }
        #endregion

        public override Image EtoImage
        {
            get
            {
                // Key attributes get the key icon; all others get the plain attribute icon.
                return IsKey? EtoIcons.KeyAttribute : EtoIcons.Attribute;
            }
        }

        public override string WarningMessage
        {
            get
            {
                // Returns a warning only for a hashed-string attribute on a user entity; in every
                // other case it returns an empty string.
                if (Attribute?.Type is HashedStringAttributeType && EntityUtil.IsUserEntity(Attribute.Container))
                {
                    return
                        "When exposing a password hash, there is a risk that someone does a brute-force attack to obtain the original plain-text password.\r\nThe risk is considerably less when you use a strong hashing algorithm ('BCrypt' or 'SSHA256', see app settings).";
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// These report the user-set flags, not CanBeSortable/CanBeFilterable, which report what
        /// the underlying attribute allows.
        /// </summary>
        public override bool IsSortable => Sortable;

        public override bool IsFilterable => Filterable;
        
        /// <summary>
        /// The explicit IDataMember implementations forward to the undo-aware public properties.
        /// </summary>
        string IDataMember.Summary => Summary;
        string IDataMember.Description => Description;
        
        #region Implementation of IHasUsages

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // Reports the referenced attribute identifier under the label "Attribute", so usage
            // searches find this member.
            addUsage(this, AttributeId, "Attribute");
        }

        #endregion
    }
}
