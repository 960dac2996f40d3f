/*
 * ODataMappedValue holds the OData side of a local attribute's mapping: the remote name, the
 * remote type and capability flags, each stored in an undo-aware value. From fills these values
 * from a schema attribute. Check reads the schema attribute again through the entity's OData
 * source, matching it by RemoteName, and compares it with both the stored values and the local
 * attribute type. It reports each mismatch as a problem, and most problems carry an update task.
 * UpdateAttributeType and UpdateEnumeration are two of those tasks; they rebuild the local type or
 * enumeration through ExternalEnumerationCreator.
 */
namespace Zenranix.Modeler.Integration
{
	using System.Linq;
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.DomainModels;
	using Zenranix.Modeler.Enumerations;
	using Zenranix.Modeler.Integration.DataContract.Schema;
	using Zenranix.Modeler.Internationalization;
	using Zenranix.Modeler.Projects;
	using Zenranix.Modeler.Storage;
	using Zenranix.Modeler.Undo;
	using Zenranix.Modeler.Utility;
	using Entity = Zenranix.Modeler.DomainModels.Entity;
	using Enumeration = Zenranix.Modeler.Enumerations.Enumeration;
	using DIContainer = Zenranix.Modeler.Utility.DIContainer;

	/// <summary>
	/// Each model property forwards to its UndoAware field, so its edits go through that field
	/// rather than being held directly on the object.
	/// </summary>
	[ModelClass("Rest", "ODataMappedValue", SdkName = "Rest$ODataMappedValue", IndependentProperties = true)]
	public sealed class ODataMappedValue : MappedValue
	{
		/// <summary>
		/// From also uses this constant as the DefaultValue for any attribute whose remote type is
		/// not Boolean.
		/// </summary>
		public const string DEFAULT_REMOTE_NAME = "";

		public const string DEFAULT_REMOTE_TYPE = "";

		/// <summary>
		/// Filterable and Sortable start true, while the other flags start false; From overwrites
		/// all five flags from the schema.
		/// </summary>
		public const bool DEFAULT_FILTERABLE = true;

		public const bool DEFAULT_SORTABLE = true;

		public const bool DEFAULT_REPRESENTS_STREAM = false;

		public const bool DEFAULT_UPDATABLE = false;

		public const bool DEFAULT_CREATABLE = false;

		private readonly UndoAware<string> _remoteName;

		private readonly UndoAware<string> _remoteType;

		private readonly UndoAware<bool> _filterable;

		private readonly UndoAware<bool> _sortable;

		private readonly UndoAware<bool> _representsStream;

		private readonly UndoAware<bool> _updatable;

		private readonly UndoAware<bool> _creatable;

		public ODataMappedValue(Attr container) : base(container)
		{
			// Every field is created with this object as its owner and starts at its matching
			// DEFAULT_ constant.
			_remoteName = new UndoAware<string>(this, DEFAULT_REMOTE_NAME, false);
			_remoteType = new UndoAware<string>(this, DEFAULT_REMOTE_TYPE, false);
			_filterable = new UndoAware<bool>(this, DEFAULT_FILTERABLE, false);
			_sortable = new UndoAware<bool>(this, DEFAULT_SORTABLE, false);
			_representsStream = new UndoAware<bool>(this, DEFAULT_REPRESENTS_STREAM, false);
			_updatable = new UndoAware<bool>(this, DEFAULT_UPDATABLE, false);
			_creatable = new UndoAware<bool>(this, DEFAULT_CREATABLE, false);
		}

		/// <summary>
		/// This reads the stored Filterable flag, not the live schema; when the two disagree, Check
		/// reports CE6630.
		/// </summary>
		public override Result IsFilterable => Result.Conditional(Filterable, (LocalizableString)", because the external attribute is non-filterable.");

		public override Result IsSortable => Result.Conditional(Sortable, (LocalizableString)", because the external attribute is non-sortable.");

		/// <summary>
		/// Updatable and Creatable likewise come from the stored flags.
		/// </summary>
		public override bool IsUpdatable => Updatable;

		public override bool IsCreatable => Creatable;

		/// <summary>
		/// This is true only for a key part whose remote string type is unlimited. That is the case
		/// where Check lets a limited local length pass, so the length stays editable there.
		/// </summary>
		public override bool CanEditStringLength => IsPartOfKey && EntitySource?.SchemaEntity?.Attributes.FirstOrDefault(attr => attr.RemoteName == RemoteName)?.ZenranixType is StringZenranixType { IsUnlimited: true };

		/// <summary>
		/// Localization can be edited only when the remote date/time type supports it, which
		/// matches the CE4598 check.
		/// </summary>
		public override bool CanEditLocalize => SchemaAttribute?.ZenranixType is DateTimeZenranixType { SupportsLocalize: true };

		public override string GetRemoteName()
		{
			return RemoteName;
		}
		
		/// <summary>
		/// When no schema attribute matches RemoteName, this is false.
		/// </summary>
		public override bool IsComplex => SchemaAttribute?.IsComplex == true;

		/// <summary>
		/// RemoteType stores the schema's OriginalType, and Check later compares against it to
		/// notice that the remote type has changed. Boolean remote types get "false" as their
		/// default value.
		/// </summary>
		internal static ODataMappedValue From(IAttribute schemaAttribute, Attr container)
		{
			return new(container)
			{
				DefaultValue = schemaAttribute.ZenranixType is BooleanZenranixType
					? "false"
					: DEFAULT_REMOTE_NAME,
				RemoteName = schemaAttribute.RemoteName,
				RemoteType = schemaAttribute.OriginalType,
				Filterable = schemaAttribute.Filterable,
				Sortable = schemaAttribute.Sortable,
				Updatable = schemaAttribute.Updatable,
				Creatable = schemaAttribute.Creatable,
				RepresentsStream = schemaAttribute.RepresentsStream,
			};
		}

		/// <summary>
		/// The checks run in order and return early: the entity source has problems, the source is
		/// not OData, the schema entity is missing, the schema attribute is missing, or its type is
		/// unsupported. After that come the type checks, and then the capability checks.
		/// </summary>
		public override void Check(IProblems problems)
		{
			// Could end up in endless circular loop since the entity (with keys) indirectly depends on itself via the data types
			if (EntitySource?.GetProblems().Any() == true)
			{
				return;
			}

			Attr attribute = Container;
			// This cast throws if the attribute's container is not an Entity.
			Entity entity = (Entity)attribute.Container;

			// When the source is not OData, nothing can be compared, so CE6614 is reported and
			// nothing else.
			if (!(attribute.Container.Source is IODataEntitySource entitySource))
			{
				problems.AddError(
						ProblemDescriptions.CE6614__ATTRIBUTE_HAS_NO_MAPPED_ENTITY(attribute.Name, entity.Name))
					.At(attribute);

				return;
			}

			// No way to compare remote with local in this case, so don't assert anything
			if (entitySource.SchemaEntity == null)
			{
				return;
			}

			// The lookup is by RemoteName, so a remote rename leaves this null and raises CE6615.
			var schemaAttribute = SchemaAttribute;
			if (schemaAttribute == null)
			{
				problems.AddError(
						ProblemDescriptions.CE6615__ATTRIBUTE_HAS_NO_REMOTE_ATTRIBUTE(attribute.Name, entity.Name))
					.At(attribute).At(entitySource.ConsumedODataService);

				return;
			}

			if (!schemaAttribute.PlatformSupport.IsSupported)
			{
				problems.AddError(
						ProblemDescriptions.CE6622__ATTRIBUTE_TYPE_IS_NOT_SUPPORTED(attribute.Name))
					.At(attribute);

				return;
			}

			DataType remoteDataType = attribute.Type.GetDataType(); // (e.g. 'String', 'Integer', 'Enumeration (Module.MyEnumeration)')
			// Only one branch runs. A change in the stored remote type takes precedence over a
			// kind mismatch, and both offer UpdateAttributeType as the fix. The detailed string,
			// enumeration and date checks run only when both earlier tests pass.
			if (RemoteType != schemaAttribute.OriginalType) // (e.g. 'AttrChoices')
			{
				problems.AddError(
						ProblemDescriptions.CE6623__ATTRIBUTE_REMOTE_TYPE_HAS_CHANGED(attribute.Name, RemoteType,
							schemaAttribute.OriginalType))
					.At(attribute).At(entitySource.ConsumedODataService).AddTasks(
						this.UpdateAction("attribute type", () => this.UpdateAttributeType(entitySource.ConsumedODataService, schemaAttribute), true));
			}
			else if (schemaAttribute.ZenranixType.DataTypeKind.ToDataTypeKind() != remoteDataType.Kind) // (e.g. 'DataTypeKind.String', 'DataTypeKind.Integer', 'DataTypeKind.Enumeration')
			{
				problems.AddError(
						ProblemDescriptions.CE6616__ATTRIBUTE_HAS_WRONG_TYPE(attribute.Name, remoteDataType.ToString(),
							schemaAttribute.OriginalType))
					.At(attribute).At(entitySource.ConsumedODataService).AddTasks(
						this.UpdateAction("attribute type", () => this.UpdateAttributeType(entitySource.ConsumedODataService, schemaAttribute), true));
			}
			else
			{
				if (attribute.Type is StringAttributeType stringAttributeType && schemaAttribute.ZenranixType is StringZenranixType schemaStringType)
				{
					// A local length of 0 means unlimited.
					int length = AttrUtil.GetLength(attribute);
					bool isUnlimited = length == 0;
					int schemaMaxLength = schemaStringType.MaxLength;

					// When key and schemaStringtype.MaxLength is unlimited don't add CE error as its not supported by Zenranix.
					// It would be the same when local length is equal to the max size supported by Zenranix
					if (length != schemaMaxLength &&
					   !(IsPartOfKey && schemaStringType.IsUnlimited && !isUnlimited)) 
					{
						// The message shows "unlimited" in place of the raw number on either side.
						var schemaMaxLengthWithUnlimited = schemaStringType.IsUnlimited ? "unlimited" : schemaMaxLength.ToString();
						var lengthWithUnlimited = isUnlimited ? "unlimited" : length.ToString();

						problems.AddError(ProblemDescriptions.CE6621__ATTRIBUTE_HAS_WRONG_MAX_LENGTH(attribute.Name, lengthWithUnlimited,
								schemaMaxLengthWithUnlimited))
							.At(attribute).At(entitySource.ConsumedODataService).AddTasks(
								this.UpdateAction("attribute type",
									() => { stringAttributeType.Length = schemaStringType.IsUnlimited ? 0 : schemaMaxLength; }));
					}

					// A key part that is unlimited both locally and remotely gets CE6121. That
					// error has no task, because no length would match the remote one.
					if (IsPartOfKey && isUnlimited && schemaStringType.IsUnlimited)
					{
						problems.AddError(ProblemDescriptions.CE6121__REMOTE_ENTITY_KEY_INCOMPATIBLE_DATA_TYPE_UNLIMITED_STRING).At(attribute);
					}
				}

				// The check is skipped when the enumeration id does not resolve. Otherwise it
				// fails when the enumeration is not from OData, when its remote name differs, or
				// when it belongs to a service other than the entity's source document.
				if (schemaAttribute.ZenranixType is EnumerationZenranixType remoteEnumerationType && this.Container.Type is EnumerationAttributeType enumerationAttributeType)
				{
					EnumerationIdentifier? enumerationId = enumerationAttributeType.EnumerationId;

					if (enumerationId?.Resolve(this) is Enumeration existingEnumeration
					    && (existingEnumeration.RemoteSource is not ODataRemoteEnumerationSource odataRemoteEnumerationSource
					        || odataRemoteEnumerationSource.RemoteName != remoteEnumerationType.EnumerationFullName
					        || odataRemoteEnumerationSource.ConsumedODataServiceId != entitySource.SourceDocumentId)
					   )
					{
						// The task points the attribute at the enumeration that
						// GetOrCreateEnumeration returns for the remote type.
						problems.AddError(ProblemDescriptions.CE4597__CONSUMED_ENUMERATION_SHOULD_MATCH("attribute", enumerationAttributeType.EnumerationId.ToString(), remoteEnumerationType.EnumerationFullName, entitySource.SourceDocumentId?.ToString())).AddTasks(this.UpdateAction("enumeration type", () => UpdateEnumeration(entitySource.ConsumedODataService, enumerationAttributeType, remoteEnumerationType))).At(attribute);
					}
				}

				if (schemaAttribute.ZenranixType is DateTimeZenranixType DateTimeZenranixType)
				{
					// This only catches local localization turned on for a remote type that lacks
					// it; the task turns localization off.
					if (!DateTimeZenranixType.SupportsLocalize && this.Container.Type is DateTimeAttributeType dateTimeAttributeType && dateTimeAttributeType.LocalizeDate)
					{
						problems.AddError(ProblemDescriptions.CE4598__CANNOT_LOCALIZE(schemaAttribute.OriginalType)).AddTasks(this.UpdateAction("localize", () => dateTimeAttributeType.LocalizeDate = false)).At(attribute);
					}
				}
			}

			// The five capability checks run whatever the type checks found. Each one compares the
			// stored flag with the schema, and its task copies the schema value.
			if (Filterable != schemaAttribute.Filterable)
			{
				problems.AddError(ProblemDescriptions.CE6630__CAPABILITY_MISMATCH(attribute.Name, "Filterable", schemaAttribute.Filterable.ToString(), Filterable.ToString())).At(attribute).AddTasks(this.UpdateAction("capability 'Filterable'", () => Filterable = schemaAttribute.Filterable));
			}

			if (Sortable != schemaAttribute.Sortable)
			{
				problems.AddError(ProblemDescriptions.CE6630__CAPABILITY_MISMATCH(attribute.Name, "Sortable", schemaAttribute.Sortable.ToString(), Sortable.ToString())).At(attribute).AddTasks(this.UpdateAction("capability 'Sortable'", () => Sortable = schemaAttribute.Sortable));
			}

			if (Updatable != schemaAttribute.Updatable)
			{
				problems.AddError(ProblemDescriptions.CE6630__CAPABILITY_MISMATCH(attribute.Name, "Updatable", schemaAttribute.Updatable.ToString(), Updatable.ToString())).At(attribute).AddTasks(this.UpdateAction("capability 'Updatable'", () => Updatable = schemaAttribute.Updatable));
			}

			if (RepresentsStream != schemaAttribute.RepresentsStream)
			{
				problems.AddError(ProblemDescriptions.CE6630__CAPABILITY_MISMATCH(attribute.Name, "RepresentsStream", schemaAttribute.RepresentsStream.ToString(), RepresentsStream.ToString())).At(attribute).AddTasks(this.UpdateAction("property 'RepresentsStream'", () => RepresentsStream = schemaAttribute.RepresentsStream));
			}

			if (Creatable != schemaAttribute.Creatable)
			{
				problems.AddError(ProblemDescriptions.CE6630__CAPABILITY_MISMATCH(attribute.Name, "Creatable", schemaAttribute.Creatable.ToString(), Creatable.ToString())).At(attribute).AddTasks(this.UpdateAction("capability 'Creatable'", () => Creatable = schemaAttribute.Creatable));
			}
		}

		/// <summary>
		/// The task does nothing when the service is null. Otherwise it replaces Container.Type
		/// with a new type built from the schema's type, so any settings on the old type object are
		/// not carried over.
		/// </summary>
		private void UpdateAttributeType(ConsumedODataService? consumedODataService,
			IAttribute schemaAttribute)
		{
			if (consumedODataService is null)
			{
				return;
			}

			// A fresh creator is built on each call, bound to the given service and the registry's
			// Enumeration document type.
			var enumerationDocumentType = DIContainer.ServiceLocator.ObsoleteResolve<DocumentTypeRegistry>().Get<Enumeration>();
			var enumerationCreator = new ExternalEnumerationCreator(consumedODataService, enumerationDocumentType);

			// Update remote type, so wrong remote type problem disappears (fixed first, so enum can be fixed as well)
			RemoteType = schemaAttribute.OriginalType;
			Container.Type = ExternalEntityCreator.CreateAttributeType(schemaAttribute.ZenranixType, enumerationCreator);
		}

		/// <summary>
		/// The task does nothing when the service is null. Otherwise only the enumeration id
		/// changes, and the rest of the attribute type is kept.
		/// </summary>
		private static void UpdateEnumeration(ConsumedODataService? consumedODataService,
			EnumerationAttributeType enumerationAttributeType, EnumerationZenranixType remoteEnumerationType)
		{
			if (consumedODataService is null)
			{
				return;
			}

			var enumerationDocumentType = DIContainer.ServiceLocator.ObsoleteResolve<DocumentTypeRegistry>().Get<Enumeration>();
			var enumerationCreator = new ExternalEnumerationCreator(consumedODataService, enumerationDocumentType);

			enumerationAttributeType.EnumerationId = enumerationCreator.GetOrCreateEnumeration(remoteEnumerationType);
		}

		/// <summary>
		/// This is true only when the OData source has a key with a part named like RemoteName.
		/// </summary>
		private bool IsPartOfKey => EntitySource != null &&
									EntitySource.Key?.Parts.Any(p => p.Name == RemoteName) == true;

		/// <summary>
		/// This is null when the owning entity's source is not an OData entity source. It is looked
		/// up on every call, so a changed source takes effect at once.
		/// </summary>
		private IODataEntitySource? EntitySource => Container.Container.Source as IODataEntitySource;

		/// <summary>
		/// This is null when the source, the schema entity or a matching name is missing. If
		/// several attributes share the name, the first one wins.
		/// </summary>
		internal IAttribute? SchemaAttribute => EntitySource?.SchemaEntity?.Attributes
			.FirstOrDefault(attr => attr.RemoteName == RemoteName);

		#region model properties

		/// <summary>
		/// Every schema lookup matches on this value, so changing it changes what SchemaAttribute,
		/// IsPartOfKey and CanEditStringLength see.
		/// </summary>
		[ModelProperty("RemoteName", RetentionType.Required, SdkName = "remoteName")]
		public string RemoteName
		{
			get => _remoteName.Value;
			set => _remoteName.Value = value;
		}

		/// <summary>
		/// This is compared with the schema's OriginalType in Check; UpdateAttributeType resets it.
		/// </summary>
		[ModelProperty("RemoteType", RetentionType.Required, SdkName = "remoteType")]
		public string RemoteType
		{
			get => _remoteType.Value;
			set => _remoteType.Value = value;
		}

		[ModelProperty("Filterable", RetentionType.Required, SdkName = "filterable", IsPublic = true)]
		public bool Filterable
		{
			get => _filterable.Value;
			set => _filterable.Value = value;
		}

		[ModelProperty("Sortable", RetentionType.Required, SdkName = "sortable", IsPublic = true)]
		public bool Sortable
		{
			get => _sortable.Value;
			set => _sortable.Value = value;
		}

		[ModelProperty("RepresentsStream", RetentionType.Required, SdkName = "representsStream", IsPublic = true)]
		public bool RepresentsStream
		{
			get => _representsStream.Value;
			set => _representsStream.Value = value;
		}

		/// <summary>
		/// Updatable and Creatable use RetentionType.Default, while the other properties are
		/// Required.
		/// </summary>
		[ModelProperty("Updatable", RetentionType.Default, SdkName = "updatable")]
		public bool Updatable
		{
			get => _updatable.Value;
			set => _updatable.Value = value;
		}

		[ModelProperty("Creatable", RetentionType.Default, SdkName = "creatable")]
		public bool Creatable
		{
			get => _creatable.Value;
			set => _creatable.Value = value;
		}

		#endregion
	}
}
