/*
 * Models one entity attribute published through an OData service, holding its publish settings
 * (key membership, nullability, sorting, filtering, enum and Guid exposure) in undo-aware fields.
 * Most derived members resolve AttributeId to the live attribute on each access and tolerate a
 * null result. Check validates the settings against the owning entity, the resolved attribute and
 * the containing PublishedODataService, and can offer a task that publishes a missing enumeration.
 * Display, icon, warning, description and usage members feed the modeler's user interface and
 * reference tracking.
 */
using Eto.Drawing;
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
	[SelectableElement]
	[ModelClass("ODataPublish", "PublishedAttribute", IndependentProperties = true, SdkName = "ODataPublish$PublishedAttribute")]
	public sealed class PublishedAttribute : PublishedMember, ICheckable, IDescribable, IHasUsages
	{
		/// <summary>
		/// Initial values for the single-argument constructor; the attribute-taking constructor
		/// then overwrites Sortable and Filterable.
		/// </summary>
		public const bool DEFAULT_CAN_BE_EMPTY = false;
		public const bool DEFAULT_IS_PART_OF_KEY = false;
		public const bool DEFAULT_FILTERABLE = true;
		public const bool DEFAULT_SORTABLE = true;
		public const bool DEFAULT_ENUMERATION_AS_STRING = false;
		public const bool DEFAULT_STRING_AS_GUID = false;

		private readonly UndoAware<AttributeIdentifier> _attributeId;
		private readonly UndoAware<bool> _canBeEmpty;
		private readonly UndoAware<bool> _isPartOfKey;
		private readonly UndoAware<bool> _filterable;
		private readonly UndoAware<bool> _sortable;
		private readonly UndoAware<bool> _enumerationAsString;
		private readonly UndoAware<bool> _stringAsGuid;

		public PublishedAttribute(EntityType container, AttributeIdentifier attributeId) : this(container)
		{
			AttributeId = attributeId;
			ExposedName = attributeId != null ? attributeId.Name : string.Empty;

			// Sorting and filtering start from the attribute's own capabilities only when the
			// attribute resolves and its entity is persistable; an unresolved or non-persistable
			// attribute starts with both off, unlike DEFAULT_SORTABLE and DEFAULT_FILTERABLE.
			if (Attribute?.Container.Persistable == true)
			{
				Sortable = Attribute.Capabilities.IsSortable.Successful;
				Filterable = Attribute.Capabilities.IsFilterable.Successful;
			}
			else
			{
				Sortable = false;
				Filterable = false;
			}
		}

		public PublishedAttribute(EntityType container) : base(container)
		{
			// Every setting starts at its DEFAULT_ constant, with no attribute selected.
			_attributeId = new UndoAware<AttributeIdentifier>(this, null, false);
			_canBeEmpty = new UndoAware<bool>(this, DEFAULT_CAN_BE_EMPTY, false);
			_isPartOfKey = new UndoAware<bool>(this, DEFAULT_IS_PART_OF_KEY, false);
			_filterable = new UndoAware<bool>(this, DEFAULT_FILTERABLE, false);
			_sortable = new UndoAware<bool>(this, DEFAULT_SORTABLE, false);
			_enumerationAsString = new UndoAware<bool>(this, DEFAULT_ENUMERATION_AS_STRING, false);
			_stringAsGuid = new UndoAware<bool>(this, DEFAULT_STRING_AS_GUID, false);
		}

		[ModelProperty("Attribute", RetentionType.Cache, Optional = true, SdkName = "attribute")]
		public AttributeIdentifier AttributeId
		{
			get { return _attributeId.Value; }
			set { _attributeId.Value = value; }
		}

		[ModelProperty("CanBeEmpty", RetentionType.Cache, SdkName = "canBeEmpty")]
		public bool CanBeEmpty
		{
			get { return _canBeEmpty.Value; }
			set { _canBeEmpty.Value = value; }
		}

		[ModelProperty("IsPartOfKey", RetentionType.Cache, SdkName = "isPartOfKey")]
		public bool IsPartOfKey
		{
			get { return _isPartOfKey.Value; }
			set { _isPartOfKey.Value = value; }
		}

		[ModelProperty("Filterable", RetentionType.Cache, SdkName = "filterable")]
		public bool Filterable
		{
			get { return _filterable.Value; }
			set { _filterable.Value = value; }
		}

		[ModelProperty("Sortable", RetentionType.Cache, SdkName = "sortable")]
		public bool Sortable
		{
			get { return _sortable.Value; }
			set { _sortable.Value = value; }
		}

		[ModelProperty("EnumerationAsString", RetentionType.Cache, SdkName = "enumerationAsString")]
		public bool EnumerationAsString
		{
			get { return _enumerationAsString.Value; }
			set { _enumerationAsString.Value = value; }
		}

		[ModelProperty("StringAsGuid", RetentionType.Cache, SdkName = "stringAsGuid")]
		public bool StringAsGuid
		{
			get { return _stringAsGuid.Value; }
			set { _stringAsGuid.Value = value; }
		}

		[CanBeNull]
		public IAttr Attribute => AttributeId.Resolve(this);

		public override bool CanItBeEmpty => CanBeEmpty;

		public override bool PartOfKey => IsPartOfKey;

		/// <summary>
		/// System date-time identifiers are treated separately by DataType and Check.
		/// </summary>
		public bool IsSystemDateTimeAttribute => AttrUtil.IsSystemDateTimeIdentifier(AttributeId);

		public override bool GetIsWritable()
		{
			// Writable only when the attribute resolves, reports CanWrite as successful, and is
			// not binary; an unresolved attribute yields false.
			return Attribute?.Capabilities.CanWrite.Successful == true && !(Attribute.Type is BinaryAttributeType);
		}

		public override bool IsSortable => Sortable;

		public override bool IsFilterable => Filterable;

		public override string DisplayName => AttributeId?.Name;

		public override string DisplayType
		{
			get
			{
				// Only a Guid-flagged string or a string-flagged enumeration gets a suffix; for
				// example a string attribute with StringAsGuid set gives the data type text
				// followed by " (exposed as Guid)".
				var suffix = Attribute?.Type switch
				{
					StringAttributeType _ when StringAsGuid => " (exposed as Guid)",
					EnumerationAttributeType _ when EnumerationAsString => " (exposed as String)",
					_ => null
				};

				// A null suffix adds nothing to the concatenation, so other types show just the
				// data type.
				return DataType + suffix;
			}
		}

		/// <summary>
		/// System date-time attributes are forced to DateTime; every other case derives the type
		/// from the resolved attribute.
		/// </summary>
		public override DataType DataType => IsSystemDateTimeAttribute ? DataType.DateTime : DataType.FromAttribute(Attribute);

		/// <summary>
		/// Reports problems without changing the model. Enumeration and Guid checks run only for
		/// non-system attributes inside a containing service.
		/// </summary>
		public void Check(IProblems problems)
		{
			CheckExposedName(problems);
			var entity = Container.Entity;

			if (IsSystemDateTimeAttribute)
			{
				// A system date-time attribute is an error when the entity does not list a system
				// attribute of the same name.
				if (entity != null && EntityUtil.GetSystemAttributes(entity).All(a => a.Name != AttributeId.Name))
				{
					problems.AddError(ProblemDescriptions.CE0204__ENTITY_DOES_NOT_HAVE_SYSTEM_ATTRIBUTE_ENABLED(entity.FullName, AttributeId.Name)).At(this).At(entity);
				}
			}
			else
			{
				if (entity != null)
				{
					// The first flag passed to GetAttributes is the negation of the service
					// container's UseGeneralization setting.
					var isOData4 = !Container.Container.UseGeneralization;
					if (entity.GetAttributes(isOData4, true, false).All(a => (a.Name != AttributeId.Name)))
					{
						problems.AddError(ProblemDescriptions.CE0205__ENTITY_DOES_NOT_HAVE_ATTRIBUTE(entity.FullName, AttributeId.Name)).At(this).At(entity);
					}

					// Key members must not allow empty values.
					if (PartOfKey && CanBeEmpty)
					{
						problems.AddError(ProblemDescriptions.CE0309__ODATA_ATTRIBUTES_PART_OF_KEY_MUST_BE_NON_NULLABLE(AttributeId.Name, entity.Name)).At(this);
					}

					// Key members must also pass IsSupportedForKey; this error is attached to the
					// container rather than to this attribute.
					if (PartOfKey && !IsSupportedForKey)
					{
						problems.AddError(ProblemDescriptions.CE0319__ALTERNATE_KEY_TYPE_NOT_SUPPORTED).At(Container);
					}
				}

				if (Attribute != null)
				{
					if (Attribute.Type.GetDataType() == Common.DataType.Binary && Attribute.Identifier != SystemModule.FileDocumentContentsId) //Exception for hidden attribute Contents of module System.FileDocument
					{
						problems.AddError(ProblemDescriptions.CE5013__BINARY_ATTRIBUTE_CANNOT_BE_EXPOSED_THROUGH_ODATA_ENTITY(Attribute.Name)).At(this).At(Attribute);
					}

					// The Sortable and Filterable settings are checked against CanBeSortable and
					// CanBeFilterable, whose error text is reused in the message.
					if (Sortable && CanBeSortable.Failed)
					{
						problems.AddError(ProblemDescriptions.CE5020__SORTABLE_WHEN_NOT_SORTABLE(Attribute.Name, CanBeSortable.ErrorMessage)).At(this).At(Attribute);
					}

					if (Filterable && CanBeFilterable.Failed)
					{
						problems.AddError(ProblemDescriptions.CE5021__FILTERABLE_WHEN_NOT_FILTERABLE(Attribute.Name, CanBeFilterable.ErrorMessage)).At(this).At(Attribute);
					}
				}

				var service = this.FindContaining<PublishedODataService>();
				if (service != null)
				{
					CheckPublishedEnumerations(problems, service);
					CheckPublishedGuid(problems, service);
				}
			}
		}

		private void CheckPublishedEnumerations(IProblems problems, PublishedODataService service)
		{
			// Only enumerations published as enumerations need these checks; string-exposed
			// enumerations and non-enumeration types return at once.
			if (!DataType.IsEnumeration || EnumerationAsString)
			{
				return;
			}

			if (service.ODataVersion == PublishedODataVersion.OData3)
			{
				problems.AddError(ProblemDescriptions.CE4582__PUBLISHED_ENUMERATIONS_ODATA_3).At(this);
			}

			if (DataType.EnumerationId != null && service.Enumerations.All(p => p.EnumerationId != DataType.EnumerationId))
			{
				// Besides the error, this offers a task that publishes the missing enumeration in
				// this service.
				problems.AddError(ProblemDescriptions.CE4583__ENUMERATION_NOT_PUBLISHED(DataType.EnumerationId.ToString())).At(this).AddTasks((taskRegistry, updaterFactory) => AddMissingEnumeration(taskRegistry, service, DataType.EnumerationId, updaterFactory));
			}
		}

		private void CheckPublishedGuid(IProblems problems, PublishedODataService service)
		{
			// Guid exposure applies only to string data types with StringAsGuid set.
			if (DataType.Kind == DataTypeKind.String && StringAsGuid)
			{
				if (service.ODataVersion == PublishedODataVersion.OData3)
				{
					problems.AddError(ProblemDescriptions.CE8847__PUBLISHING_GUIDS_NOT_SUPPORTED_ODATA_SERVICES).At(this);
				}

				// A canonical Guid string is 36 characters, so a bounded string shorter than that
				// is rejected; unlimited length passes.
				if (Attribute?.Type is StringAttributeType stringAttributeType && !stringAttributeType.HasUnlimitedLength && stringAttributeType.Length < 36)
				{
					problems.AddError(ProblemDescriptions.CE1119__GUID_ALWAYS_STRING_CHARACTERS_THIS_ATTRIBUTE_CHARACTERS_LONG(stringAttributeType.Length.ToString())).At(this);
				}
			}
		}

		private void AddMissingEnumeration(ITaskRegistry taskRegistry, PublishedODataService service, EnumerationIdentifier enumerationId, IUpdaterFactory updaterFactory)
		{
			// The registered action does nothing until invoked; it then adds the enumeration
			// inside a single document update labelled "Publish enumeration".
			taskRegistry.RegisterAction(Localizations.I18n("Publish enumeration {0}", enumerationId), () =>
			{
				updaterFactory.Create(GetProject()).UpdateDocument(GetDocument(), "Publish enumeration", () =>
				{
					service.Enumerations.Add(PublishedEnumerationFactory.CreateEnumeration(service, enumerationId));
				});
			});
		}

		/// <summary>
		/// Only non-calculated string, integer, long or autonumber attributes qualify; an
		/// unresolved attribute yields false.
		/// </summary>
		public bool IsSupportedForKey
		{
			get
			{
				var attribute = Attribute;
				if (attribute != null && !attribute.IsCalculated)
				{
					var type = attribute.Type;
					if (type is StringAttributeType || type is IntegerAttributeType || type is LongAttributeType || type is AutoNumberAttributeType)
					{
						return true;
					}
				}

				return false;
			}
		}

		public Result CanBeSortable
		{
			get
			{
				// The double negation means Persistable == true. A resolved attribute on a
				// persistable entity returns its own capability result; an unresolved one or one
				// on a non-persistable entity always succeeds.
				if (!(Attribute?.Container.Persistable != true))
				{
					return Attribute.Capabilities.IsSortable;
				}
				return Result.Success();
			}
		}

		public Result CanBeFilterable
		{
			get
			{
				// Same rule as CanBeSortable, applied to the filter capability.
				if (!(Attribute?.Container.Persistable != true))
				{
					return Attribute.Capabilities.IsFilterable;
				}
				return Result.Success();
			}
		}

		public bool ShouldSuggestRequiredRule
		{
			get
			{
				// Suggested only for non-empty attributes that resolve, lack a required rule, sit
				// on an entity whose validation rules can be edited, and are not autonumbers.
				return !CanBeEmpty && Attribute != null && !AttrUtil.HasRuleInfo<RequiredRuleInfo>(Attribute) && Attribute?.Container.Capabilities.CanEditValidationRules == true && !(Attribute?.Type is AutoNumberAttributeType);
			}
		}

		public override LocalizableString WarningMessage
		{
			get
			{
				// Only hashed strings on a user entity trigger the warning; every other case
				// returns an empty message.
				if (Attribute?.Type is HashedStringAttributeType && Attribute.Container.IsUserEntity())
				{
					return "When exposing a password hash, there is a risk that someone does a brute-force attack to obtain the original plain-text password.\r\nThe risk is considerably less when you use a strong hashing algorithm ('BCrypt' or 'SSHA256', see app settings).";
				}

				return LocalizableString.Empty;
			}
		}

		/// <summary>
		/// Key members show the key icon.
		/// </summary>
		public override Image EtoImage => IsPartOfKey ? EtoIcons.KeyAttribute : EtoIcons.Attribute;

		public LocalizableString GetCustomDescription(DescriptionType descriptionType)
		{
			// The type description is fixed; every other description names the attribute and the
			// entity identifier.
			return descriptionType == DescriptionType.Type
				? "Published attribute"
				: Localizations.I18n("Published attribute {0} from entity {1}", AttributeId.Name, Container.EntityId);
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			// Registers AttributeId as a usage so references to the attribute are tracked.
			addUsage(this, AttributeId, "Attribute", null, null, true, false);
		}
	}
}
