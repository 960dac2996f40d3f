/*
 * Represents one sort criterion in a sort list: an attribute reference plus an ascending or
 * descending order. The reference is stored as an AttributeRef, kept in undo-aware state and
 * parented to this item, while callers work with AttributePath, which is converted to and from
 * that stored reference. IsValid resolves the attribute through the project and checks, in order,
 * that it exists, that its path and type are allowed for the list's entity, and that it can be
 * sorted. AttributeAsString builds on IsValid to mark invalid entries when displayed.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Common;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Microflows.Actions
{
	[ModelClass("Microflows", "RetrieveSorting", SdkName = "Microflows$SortItem")]
	public sealed class SortItem : DocumentObject<SortItemList>, IAttributePathContainer
	{
		public const SortOrderEnum DEFAULT_SORT_ORDER = SortOrderEnum.Ascending;
		private readonly UndoAware<AttributeRef> _attributeRef;
		private readonly UndoAware<SortOrderEnum> _sortOrder;

		public SortItem(SortItemList container, [NotNull] AttributePath attributePath, SortOrderEnum sortOrder)
			: this(container, attributePath.ToRef(), sortOrder)
		{
		}

		/// <summary>
		/// The setter passes the current stored reference to RefsUtil.FromPath along with the new
		/// path, and assigns the result through the setter below, which parents it to this item.
		/// </summary>
		public AttributePath AttributePath
		{
			get => AttributeRefStorage?.ToPath();
			set => AttributeRefStorage = RefsUtil.FromPath(AttributeRefStorage, value);
		}

		/// <summary>
		/// This value is runtime-only and combines the list's start entity with the path into a
		/// single string.
		/// </summary>
		[ModelProperty("AttributePath", RetentionType.RuntimeOnly, SdkName = "attributePathRuntime")]
		private string AttributePathRuntime => GetAttributePathRuntime();

		private string GetAttributePathRuntime()
		{
			return AttributePathUtil.ToStringWithStartpoint(Container.EntityId, AttributePath);
		}


		public string AttributeAsString
		{
			get
			{
				var result = AttributePath.GetDescription();
				// IsValid runs on every read, so showing this text re-resolves the attribute and
				// the entity.
				if (!IsValid().Successful) result += " (not valid!!)";
				return result;
			}
		}

		private System.Type[] GetAllowedAttributeTypes()
		{
			return ALLOWED_ATTRIBUTE_TYPES;
		}

		/// <summary>
		/// The checks return the first failure found. If the list's entity no longer resolves, the
		/// path and type check is skipped and only existence and sortability are tested.
		/// </summary>
		public Result IsValid()
		{
			// Resolve the attribute
			AttributeIdentifier attrId = AttributePath.AttributeId;
			IProject project = GetProject();
			var attr = project.Resolve<IAttr>(attrId);
			var allowArbitraryAssociations = Container.Container.MemberTreeConfig;
			var sortingSupportedForCalculatedAttributes = Container.Container.SortingSupportedForCalculatedAttributes;

			// If not found, fail
			if (attr is null)
			{
				return Result.Failure((LocalizableString)"Cannot sort on {0} because it does not exist.", attrId.TypeAndName());
			}

			// If the entity still exists, check its type
			IEntity entity = project.Resolve(Container.EntityId);
			if (entity != null)
			{
				var result = AttributePathConfigUtil.Check(
					new LegacyAttributePathConfig
					{
						PathType = PathAssociationType.Any,	// Legacy
						AllowedTypes = GetAllowedAttributeTypes(),
						ForbidSteps = allowArbitraryAssociations.AllowedAssociationTypes == AllowedAssociationType.None
					},
					this, AttributePath, entity);
				if (!result.Successful)
				{
					return Result.Failure((LocalizableString)"Cannot sort on {0}. {1}", attrId.TypeAndName(), result.ErrorMessage);
				}
			}

			// An attribute that is not sortable is still accepted when it is calculated and the
			// owning container supports sorting on calculated attributes.
			if (!attr.Capabilities.IsSortable.Successful && !(sortingSupportedForCalculatedAttributes && attr.IsCalculated))
				return Result.Failure((LocalizableString)"Cannot sort on attribute '{0}' because it does not support sorting.", attr.Name);

			return Result.Success();
		}

		/// <summary>
		/// These are the attribute type classes accepted by the path check; a type not listed here
		/// fails it.
		/// </summary>
		private static readonly Type[] ALLOWED_ATTRIBUTE_TYPES =
		{
			typeof(AutoNumberAttributeType),
			typeof(BooleanAttributeType),
			typeof(DateTimeAttributeType),
			typeof(DecimalAttributeType),
			typeof(EnumerationAttributeType),
			typeof(HashedStringAttributeType),
			typeof(IntegerAttributeType),
			typeof(LongAttributeType),
			typeof(StringAttributeType),

		};

		/// <summary>
		/// A null reference is rejected before any state is created.
		/// </summary>
		private SortItem(SortItemList container, [NotNull] AttributeRef attributeRef, SortOrderEnum sortOrder) : base(container)
		{
			if (attributeRef is null) throw new ArgumentNullException(nameof(attributeRef));
			_attributeRef = new UndoAware<AttributeRef>(this, attributeRef);
			_sortOrder = new UndoAware<SortOrderEnum>(this, sortOrder);
			// The stored reference is parented to this item through the undo manager's JustDo.
			UndoManager.JustDo(this, () => AttributeRefStorage.Container = this);
		}

		[UsedImplicitly]
		private SortItem(SortItemList container)
			: this(container,
				new AttributeRef(null, null, AttributeIdentifier.FromString("Dummy.Dummy.Attribute")), SortOrderEnum.Ascending)
		{
		}

		[ModelProperty("AttributeRef", RetentionType.Containment, SdkName = "attributeRef")]
		private AttributeRef AttributeRefStorage
		{
			get => _attributeRef.Value;
			set
			{
				if (value is null) throw new ArgumentNullException(nameof(value));
				_attributeRef.Value = value;
				value.Container = this;
			}
		}

		[ModelProperty("SortOrder", RetentionType.Composite, SdkName = "sortOrder")]
		public SortOrderEnum SortOrder
		{
			get => _sortOrder.Value;
			set => _sortOrder.Value = value;
		}
	}
}
