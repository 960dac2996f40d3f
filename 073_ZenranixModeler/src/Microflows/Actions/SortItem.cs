/*
 * Represents one sort key of a retrieve: an attribute reached from the list's entity plus an
 * ascending or descending order. The path is stored as a contained, undo-tracked AttributeRef
 * whose container is set to this item, and AttributePath converts between that reference and a
 * path. IsValid decides whether sorting is possible by checking that the attribute exists, that
 * the path from the entity is allowed and that the attribute supports sorting. AttributeAsString
 * shows the path description and adds a marker when that check fails.
 */
using System;
using Zenranix.Modeler.Undo;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
	[ModelClass("Microflows", "RetrieveSorting", SdkName = "Microflows$SortItem")]
	public sealed class SortItem : DocumentObject<SortItemList>, IAttributePathContainer
	{
		private readonly UndoAware<AttributeRef> _attributeRef;
		private readonly UndoAware<SortOrderEnum> _sortOrder;

		public const SortOrderEnum DEFAULT_SORT_ORDER = SortOrderEnum.Ascending;
		/// <summary>
		/// Attribute types a sort path may end in. IsValid passes them to the path check, so a path
		/// ending in any other type fails it.
		/// </summary>
		private static readonly Type[] ALLOWED_ATTRIBUTE_TYPES = new[] { 
            typeof(AutoNumberAttributeType), 
            typeof(BooleanAttributeType), 
            typeof(DateTimeAttributeType), 
            typeof(DecimalAttributeType), 
            typeof(EnumerationAttributeType), 
            typeof(HashedStringAttributeType), 
            typeof(IntegerAttributeType), 
            typeof(LongAttributeType), 
            typeof(StringAttributeType)
        };

		public SortItem(SortItemList container, [NotNull]AttributePath attributePath, SortOrderEnum sortOrder)
			: this(container, attributePath.ToRef(), sortOrder)
		{
		}

		public AttributePath AttributePath
		{
			// The null-conditional get yields null when no reference is stored. The setter builds
			// a reference from the path through RefsUtil, starting from the current one.
			get { return AttributeRefStorage?.ToPath(); }
			set { AttributeRefStorage = RefsUtil.FromPath(AttributeRefStorage, value); }
		}

		[ModelProperty("AttributePath", RetentionType.Attribute, SdkName = "attributePathRuntime")]
		private string AttributePathRuntime
		{
			get { return GetAttributePathRuntime(); }
		}
		/// <summary>
		/// The stored form combines the list's entity id, as the start point, with the path.
		/// </summary>
		private string GetAttributePathRuntime()
		{
			return AttributePathUtil.ToStringWithStartpoint(Container.EntityId, AttributePath);
		}

		public string AttributeAsString
		{
		    get
		    {
			    var description = AttributePath.GetDescription();
			    var validationResult = IsValid();
			    if (!validationResult.Successful)
				    description += " (not valid!!)";

			    return description;
		    }
		}

		private IEnumerable<Type> GetAllowedAttributeTypes()
		{
			return ALLOWED_ATTRIBUTE_TYPES;
		}

		public Result IsValid()
		{
		    var attributeId = AttributePath.AttributeId;
			var project = GetProject();
			IAttr attr = project.Resolve<IAttr>(attributeId);
		    var memberTreeConfig = Container.Container.MemberTreeConfig;
		    var isSortingSupportedForCalculatedAttributes = Container.Container.SortingSupportedForCalculatedAttributes;

			// A missing attribute is reported before anything else, because the final check reads
			// its capabilities.
			if (attr == null)
			{
				return Result.Failure("Cannot sort on {0} because it does not exist.",
					Description.TypeAndName(attributeId, true, true));
			}
            var entity = project.Resolve<IEntity>(Container.EntityId);
		    // The path rules apply only when the entity resolves. Steps through associations are
		    // forbidden when the member tree config allows no association types.
		    if (entity != null)
		    {
                Result isValidResult = AttributePathConfigUtil.Check(new LegacyAttributePathConfig
		        {
		            PathType = PathAssociationType.RefOrRefSet,
		            AllowedTypes = GetAllowedAttributeTypes(),
                    ForbidSteps = (memberTreeConfig.AllowedAssociationTypes == AllowedAssociationType.None)
                }, this, AttributePath, entity);
                if (!isValidResult.Successful)
                {
                    return Result.Failure("Cannot sort on {0}. {1}",
                        Description.TypeAndName(attributeId, true, true), isValidResult.ErrorMessage);
                }
		    }
		    // A non-sortable attribute is still accepted when it is calculated and the owner
		    // supports sorting on calculated attributes. For example, a calculated attribute fails
		    // here when that support is off.
		    if (!attr.Capabilities.IsSortable.Successful && !(isSortingSupportedForCalculatedAttributes && attr.IsCalculated))
		    {
			    return Result.Failure("Cannot sort on attribute '" + attr.Name + "' because it does not support sorting.");
		    }

		    return Result.Success();
		}

		private SortItem(SortItemList container, [NotNull]AttributeRef attributeRef, SortOrderEnum sortOrder) : base(container)
		{
		    if (attributeRef == null)
		        throw new ArgumentNullException("attributeRef");
			_attributeRef = new UndoAware<AttributeRef>(this, attributeRef);
			_sortOrder = new UndoAware<SortOrderEnum>(this, sortOrder);
			// The container assignment runs through UndoManager.JustDo, after both undo-aware
			// fields exist.
			UndoManager.JustDo(this, () => AttributeRefStorage.Container = this);
		}

		/// <summary>
		/// Builds an item with a fixed attribute identifier and ascending order. It is marked as
		/// used implicitly, so it can be reached without a visible call.
		/// </summary>
		[UsedImplicitly]
		private SortItem(SortItemList container) : this(container, new AttributeRef(null, null, AttributeIdentifier.FromString("Dummy.Dummy.Attribute")), SortOrderEnum.Ascending)
		{
		}

		[ModelProperty("AttributeRef", RetentionType.Containment, SdkName = "attributeRef")]
		private AttributeRef AttributeRefStorage
		{
			get { return _attributeRef.Value; }
			set
			{
			    // Null is rejected before storing, and the new reference is reparented to this
			    // item.
			    if (value == null)
			        throw new ArgumentNullException("value");
				_attributeRef.Value = value;
				value.Container = this;
			}
		}

		[ModelProperty("SortOrder", RetentionType.Value, SdkName = "sortOrder")]
		public SortOrderEnum SortOrder
		{
			get { return _sortOrder.Value; }
			set { _sortOrder.Value = value; }
		}
	}
}
