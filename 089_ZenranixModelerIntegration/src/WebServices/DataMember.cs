/*
 * Keeps the data members that a published operation or parameter exposes, and the editor tree used
 * to choose them. The DataMemberTree lists an entity's attributes and associations as
 * DataAttributeNode and DataAssociationNode objects. Ticking an association node fills its
 * children from the entity on the other side. BuildDataMembers then turns the ticked nodes into a
 * tree of DataAttribute and DataAssociation members. Those members find their operation by walking
 * up their containers. Once locked by contract, they keep a snapshot of the attribute or
 * association, which Check compares with the live model and reports each difference as an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Attribute = Zenranix.Modeler.DomainModels.Attribute;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.WebServices
{
	[ModelClass("WebServices", "DataMember")]
	public abstract class DataMember : DocumentObject<IDocumentObject>, IHasUsages, IHasCheck
	{
		/// <summary>
		/// Caches the answer of IsAppService after the first read; nothing shown clears it.
		/// </summary>
		private bool? isAppService;

		[ModelProperty("ElementName", RetentionType.Public)]
		public abstract string ElementName
		{
			get;
			set;
		}

		[ModelProperty("IsLockedByContract", RetentionType.Private)]
		protected bool IsLockedByContract
		{
			get;
			private set;
		}

		[ModelProperty("IsOptionalByContract", RetentionType.Private)]
		protected bool IsOptionalByContract
		{
			get;
			set;
		}

		[ModelProperty("IsOptional", RetentionType.Public)]
		public bool IsOptional
		{
			get;
			set;
		}

		[ModelProperty("Path", RetentionType.Display)]
		public string Path
		{
			get
			{
				return GetPath();
			}
		}

		public virtual IEnumerable<DataMember> AllMembers
		{
			get
			{
				yield return this;
			}
		}

		/// <summary>
		/// Walks up to the owning parameter or operation. A parameter is judged by its containing
		/// operation's flag, and a missing operation counts as false.
		/// </summary>
		protected bool IsAppService
		{
			get
			{
				if (isAppService.HasValue)
				{
					return isAppService.Value;
				}

				var parameterOrOperation = GetParameterOrOperation();
				var parameter = parameterOrOperation as PublishedParameter;
				var operation = parameter == null
					? parameterOrOperation as PublishedOperation
					: parameter.Container;
				isAppService = operation != null && operation.IsAppService;
				return isAppService.Value;
			}
		}

		/// <summary>
		/// Stored element name used outside app services; subclasses seed it from the model
		/// element's name in their constructors.
		/// </summary>
		protected string elementName = string.Empty;

		protected DataMember(IDocumentObject container) : base(container)
		{
		}

		/// <summary>
		/// Locking copies the current IsOptional into IsOptionalByContract so Check can detect
		/// later changes. Unlocking leaves the earlier snapshot in place.
		/// </summary>
		public virtual void SetIsLockedByContract(bool isLockedByContract)
		{
			IsLockedByContract = isLockedByContract;
			if (isLockedByContract)
			{
				IsOptionalByContract = IsOptional;
			}
		}

		public abstract void CollectUsages(AddUsageCallback usages);
		public abstract bool EqualTo(DataMemberNode other);

		internal abstract bool IsValid(IEntity entity);

		public abstract void Check(Problems problems);

		/// <summary>
		/// Climbs nested DataMember containers until it reaches a PublishedParameter or
		/// PublishedOperation, and returns null if the chain ends at anything else.
		/// </summary>
		protected IDocumentObject GetParameterOrOperation()
		{
			if (Container is PublishedParameter || Container is PublishedOperation)
			{
				return Container;
			}

			var dataMember = Container as DataMember;
			if (dataMember != null)
			{
				return dataMember.GetParameterOrOperation();
			}

			return null;
		}

		/// <summary>
		/// Joins the element names from the outermost member down with dots. For example, attribute
		/// "Amount" inside association "Orders" gives "Orders.Amount".
		/// </summary>
		private string GetPath()
		{
			var dataMember = Container as DataMember;
			if (dataMember == null)
			{
				return ElementName;
			}
			else
			{
				return string.Format("{0}.{1}", dataMember.GetPath(), ElementName);
			}
		}
	}

	[ModelClass("WebServices", "DataAssociation")]
	public class DataAssociation : DataMember
	{
		/// <summary>
		/// Nested members chosen under this association; created empty and filled by
		/// DataAssociationNode.BuildDataMember.
		/// </summary>
		private readonly List<DataMember> childMembers;
		private string objectElementName;

		public DataAssociation(
			IDocumentObject container, AssociationIdentifier associationId, EntityIdentifier otherEntityId)
			: base(container)
		{
			AssociationId = associationId;
			OtherEntityId = otherEntityId;
			// Initial names come from the identifiers, or are empty when an identifier is null.
			elementName = AssociationId == null ? string.Empty : AssociationId.Name;
			objectElementName = OtherEntityId == null ? string.Empty : OtherEntityId.Name;
			childMembers = new List<DataMember>();
		}

		[UsedImplicitly]
		public DataAssociation(IDocumentObject container) : this(container, null, null)
		{
		}

		[UsedImplicitly]
		public DataAssociation(DataAssociation association) : this(association.Container, null, null)
		{
		}

		[ModelProperty("ChildMembers", RetentionType.Public)]
		public List<DataMember> ChildMembers
		{
			get
			{
				return childMembers;
			}
		}

		[ModelProperty("Association", RetentionType.Public)]
		internal AssociationIdentifier AssociationId
		{
			get;
			set;
		}

		[ModelProperty("OtherEntity", RetentionType.Private)]
		internal EntityIdentifier OtherEntityId
		{
			get;
			set;
		}

		public IAssociation Association
		{
			get
			{
				return IdentifierUtil.ApplyResolve(AssociationId, this);
			}
		}

		[ModelProperty("AssociationByContract", RetentionType.Private)]
		string AssociationByContractJsonString
		{
			get
			{
				return SerializationHelper.Serialize(AssociationByContract);
			}
			set
			{
				AssociationByContract = SerializationHelper.Deserialize<MsdAssociation>(value);
			}
		}

		public MsdAssociation AssociationByContract
		{
			get;
			private set;
		}

		public override string ElementName
		{
			get
			{
				// In an app service the name always follows the association's current name, and
				// the stored elementName is ignored.
				if (IsAppService)
				{
					return AssociationId == null
						   ? string.Empty
						   : AssociationId.Name;
				}
				return elementName;
			}
			set
			{
				elementName = value;
			}
		}

		[ModelProperty("ObjectElementName", RetentionType.Public)]
		public string ObjectElementName
		{
			get
			{
				// Same rule as ElementName: app services use the other entity's identifier name
				// rather than the stored value.
				if (IsAppService)
				{
					return OtherEntityId == null
						? string.Empty
						: OtherEntityId.Name;
				}
				return objectElementName;
			}

			set
			{
				objectElementName = value;
			}
		}

		/// <summary>
		/// Flattens the subtree in pre-order: this association first, then each child's own
		/// AllMembers. For example, A holding x and y yields A, x, y.
		/// </summary>
		public override IEnumerable<DataMember> AllMembers
		{
			get
			{
				var childAllMembers = ChildMembers.SelectMany(c => c.AllMembers);
				return base.AllMembers.Concat(childAllMembers);
			}
		}

		/// <summary>
		/// Snapshots the live association on locking, then passes the same flag to every child so
		/// the whole subtree locks or unlocks together.
		/// </summary>
		public override void SetIsLockedByContract(bool isLockedByContract)
		{
			base.SetIsLockedByContract(isLockedByContract);
			if (isLockedByContract)
			{
				AssociationByContract = new MsdAssociation(Association);
			}
			foreach (var childMember in childMembers)
			{
				childMember.SetIsLockedByContract(isLockedByContract);
			}
		}

		/// <summary>
		/// Reports both the association and the entity on its other side as usages, each with empty
		/// text.
		/// </summary>
		public override void CollectUsages(AddUsageCallback usages)
		{
			usages(this, AssociationId, "");
			usages(this, OtherEntityId, "");
		}

		/// <summary>
		/// Matches only an association node whose association equals the one this member resolves
		/// to.
		/// </summary>
		public override bool EqualTo(DataMemberNode other)
		{
			var dataAssociationNode = other as DataAssociationNode;
			return dataAssociationNode != null && Equals(dataAssociationNode.Association, Association);
		}

		/// <summary>
		/// Contract comparisons run only while locked, and each mismatching property adds its own
		/// error. The reconnect and persistable-entity checks run whether locked or not.
		/// </summary>
		public override void Check(Problems problems)
		{
			var otherSide = Association.ChildEntity;

			if (IsLockedByContract)
			{
				// Each comparison below is a string comparison against the snapshot, so enum
				// values are turned into text with ToString before comparing.
				if (Association.Name != AssociationByContract.Name)
				{
					problems.AddError(
						"Association name '{0}' was renamed to '{1}', this is not allowed in consumable app services.",
						AssociationByContract.Name,
						Association.Name)
							.At(Container)
							.At(Association);
				}
				if (Association.Type.ToString() != AssociationByContract.AssociationType)
				{
					problems.AddError(
						"Association '{0}' type '{1}' was changed to '{2}', this is not allowed in consumable app services.",
						Association.Name,
						AssociationByContract.AssociationType,
						Association.Type)
							.At(Container)
							.At(Association);
				}
				if (Association.Owner.ToString() != AssociationByContract.AssociationOwner)
				{
					problems.AddError(
						"Association '{0}' owner '{1}' was changed to '{2}', this is not allowed in consumable app services.",
						Association.Name,
						AssociationByContract.AssociationOwner,
						Association.Owner)
							.At(Container)
							.At(Association);
				}
				if (EntityUtil.GetMsdName(Association.Parent) != AssociationByContract.ParentEntityName)
				{
					problems.AddError(
						"Association parent entity '{0}' was changed to '{1}', this is not allowed in consumable app services.",
						AssociationByContract.ParentEntityName,
						EntityUtil.GetMsdName(Association.Parent))
							.At(Container)
							.At(Association.Parent);
				}
				if (EntityUtil.GetMsdName(otherSide) != AssociationByContract.ChildEntityName)
				{
					problems.AddError(
						"Association child entity '{0}' was changed to '{1}', this is not allowed in consumable app services.",
						AssociationByContract.ChildEntityName,
						EntityUtil.GetMsdName(otherSide))
							.At(Container)
							.At(otherSide);
				}
				if (Association.DeleteBehavior.ParentDeleteBehavior.ToString() !=
					AssociationByContract.ParentDeleteBehavior)
				{
					problems.AddError(
						"Association parent delete behavior '{0}' was changed to '{1}', this is not allowed in consumable app services.",
						AssociationByContract.ParentDeleteBehavior,
						Association.DeleteBehavior.ParentDeleteBehavior)
							.At(Container)
							.At(Association);
				}
				if (Association.DeleteBehavior.ChildDeleteBehavior.ToString() !=
					AssociationByContract.ChildDeleteBehavior)
				{
					problems.AddError(
						"Association child delete behavior '{0}' was changed to '{1}', this is not allowed in consumable app services.",
						AssociationByContract.ChildDeleteBehavior,
						Association.DeleteBehavior.ChildDeleteBehavior)
							.At(Container)
							.At(Association);
				}
				if (IsOptional != IsOptionalByContract)
				{
					problems.AddError(
						"Association optionality '{0}' was changed to '{1}', this is not allowed in consumable app services.",
						IsOptionalByContract,
						IsOptional).At(Container);
				}
			}
			// OtherEntityId may sit on either end of the association; an error is raised only when
			// it matches neither the child nor the parent.
			if (Association.ChildEntity.Identifier != OtherEntityId &&
				Association.Parent.Identifier != OtherEntityId)
			{
				problems.AddError(
					"Association entity expected was '{0}', please reconnect the association with this entity.",
					OtherEntityId).At(Container);
			}

			var domainObject = GetParameterOrOperation();
			var operation = domainObject as PublishedOperation;
			var parameter = domainObject as PublishedParameter;
			// && binds tighter than ||, so this is true for an app-service operation, or for a
			// parameter whose operation is an app service.
			var isAppService = operation != null && operation.IsAppService || parameter != null && parameter.Container.IsAppService;
			// System entities are exempt, and non-persistable other sides pass.
			if (isAppService && otherSide != null && otherSide.Persistable && !EntityUtil.IsSystemEntity(otherSide))
			{
				problems.AddError("Persistable entity '{0}' is not supported in app service.", otherSide.Name)
					.At(Container)
					.At(otherSide);
			}
		}

		/// <summary>
		/// Searches the entity's associations in both directions and of any type for this
		/// identifier. The member is valid only if one is found and its other side is still
		/// OtherEntityId.
		/// </summary>
		internal override bool IsValid(IEntity entity)
		{
			var foundAssociation = entity.GetAssociations(
				true, AssociationDirection.Both, AssociationType.Any, false).FirstOrDefault(a => a.Identifier.Equals(AssociationId));
			return foundAssociation != null
				   && foundAssociation.OtherSide(entity) != null
				   && foundAssociation.OtherSide(entity).Identifier == OtherEntityId;
		}
	}

	public abstract class DataNode
	{
		public abstract string Name { get; }
	}

	public abstract class DataMemberNode : DataNode
	{
		/// <summary>
		/// Backing fields; CheckWithoutEvents writes isChecked directly, which skips any override
		/// of the IsChecked setter.
		/// </summary>
		private bool isChecked, isOptional;
		private readonly DataMemberTree model;

		[UsedImplicitly]
		public abstract string Type { get; }

		protected DataMemberNode(DataMemberTree model, string elementName)
		{
			this.model = model;
			ElementName = elementName;
		}

		[UsedImplicitly]
		public abstract System.Drawing.Image Image { get; }

		/// <summary>
		/// The base version returns a new empty list on each read, so adding to it has no effect.
		/// Only association nodes keep real children.
		/// </summary>
		public virtual List<DataMemberNode> Children
		{
			get
			{
				return new List<DataMemberNode>();
			}
		}

		public virtual bool IsChecked
		{
			get
			{
				return isChecked;
			}
			set
			{
				isChecked = value;
			}
		}

		protected DataMemberTree Model
		{
			get
			{
				return model;
			}
		}

		public string ElementName
		{
			get;
			set;
		}

		[UsedImplicitly]
		public virtual bool IsOptional
		{
			get
			{
				return isOptional;
			}
			set
			{
				isOptional = value;
			}
		}

		internal abstract DataMember BuildDataMember(IDocumentObject container);

		/// <summary>
		/// Marks the node checked without going through the IsChecked property. For an association
		/// node this skips rebuilding children and notifying the tree.
		/// </summary>
		internal void CheckWithoutEvents()
		{
			isChecked = true;
		}

		internal void MakeOptionalWithoutEvents()
		{
			IsOptional = true;
		}
	}

	public class DataAssociationNode : DataMemberNode
	{
		private readonly List<DataMemberNode> children;
		private readonly IEntity containerEntity;

		public DataAssociationNode(
			DataMemberTree model, IEntity containerEntity, IAssociation association, string objectElementName)
			: base(model, association.Name)
		{
			this.containerEntity = containerEntity;
			Association = association;
			children = new List<DataMemberNode>();
			ObjectElementName = objectElementName;
		}

		public override List<DataMemberNode> Children
		{
			get
			{
				return children;
			}
		}

		public IAssociation Association
		{
			get;
			private set;
		}

		public override string Name
		{
			get
			{
				return Association.Identifier.ToString();
			}
		}

		public override string Type
		{
			get
			{
				return Association.GetDataType(containerEntity).ToString();
			}
		}

		public override System.Drawing.Image Image
		{
			get
			{
				return ImageRegistry.Get(Association);
			}
		}

		/// <summary>
		/// Every change clears the children. Checking rebuilds them from the entity on the other
		/// side, so ticks set on earlier child nodes are lost.
		/// </summary>
		public override bool IsChecked
		{
			get
			{
				return base.IsChecked;
			}
			set
			{
				base.IsChecked = value;

				Children.Clear();
				if (value)
				{
					CreateChildMembers();
				}
				// The structure change is raised before CheckChildren, so the view has nodes for
				// the new children that it can find and tick.
				Model.RaiseStructureChanged();
				Model.CheckChildren(this);
			}
		}

		public string ObjectElementName
		{
			get;
			set;
		}

		/// <summary>
		/// Appends the member nodes of the entity on the other side relative to the entity that
		/// holds this node; a null other side adds nothing.
		/// </summary>
		public void CreateChildMembers()
		{
			var childEntity = Association.OtherSide(containerEntity);
			if (childEntity != null)
			{
				Children.AddRange(Model.GetMemberNodes(childEntity));
			}
		}

		/// <summary>
		/// Returns null when the node is unchecked, and also when no child produced a member. For
		/// example, a ticked association whose attributes are all unticked is dropped.
		/// </summary>
		internal override DataMember BuildDataMember(IDocumentObject container)
		{
			if (!IsChecked)
			{
				return null;
			}
			// Each child is built with the new association as its container, so its Path and its
			// GetParameterOrOperation walk go through this member.
			var dataMemberAssociation = new DataAssociation(container,
				Association.Identifier,
				Association.OtherSide(containerEntity).Identifier)
			{
				IsOptional = IsOptional,
				ElementName = ElementName,
				ObjectElementName = ObjectElementName
			};
			foreach (var childNode in Children)
			{
				var childMember = childNode.BuildDataMember(dataMemberAssociation);
				if (childMember != null)
				{
					dataMemberAssociation.ChildMembers.Add(childMember);
				}
			}
			return dataMemberAssociation.ChildMembers.Any() ? dataMemberAssociation : null;
		}
	}

	[ModelClass("WebServices", "DataAttribute")]
	public class DataAttribute : DataMember
	{
		public DataAttribute(IDocumentObject container, AttributeIdentifier attributeId) : base(container)
		{
			AttributeId = attributeId;
			// elementName starts from the resolved attribute's name, or empty when the identifier
			// does not resolve.
			elementName = Attribute == null ? string.Empty : Attribute.Name;
		}

		[UsedImplicitly]
		public DataAttribute(IDocumentObject container) : this(container, null)
		{
		}

		/// <summary>
		/// Lets an attribute be created directly inside an association, with no attribute
		/// identifier yet.
		/// </summary>
		public DataAttribute(DataAssociation association) : this(association, null)
		{
		}

		[ModelProperty("Attribute", RetentionType.Public)]
		protected AttributeIdentifier AttributeId
		{
			get;
			set;
		}

		public IAttr Attribute
		{
			get
			{
				return IdentifierUtil.ApplyResolve(AttributeId, this);
			}
		}

		[ModelProperty("AttributeByContract", RetentionType.Private)]
		string AttributeByContractJsonString
		{
			get
			{
				return SerializationHelper.Serialize(AttributeByContract);
			}
			set
			{
				AttributeByContract = SerializationHelper.Deserialize<MsdAttribute>(value);
			}
		}

		public MsdAttribute AttributeByContract
		{
			get;
			private set;
		}

		public override string ElementName
		{
			get
			{
				// In an app service the element name always follows the attribute's current name.
				if (IsAppService)
				{
					return Attribute == null
						   ? string.Empty
						   : Attribute.Name;
				}
				return elementName;
			}
			set
			{
				elementName = value;
			}
		}

		/// <summary>
		/// On locking, the live attribute is captured as the contract snapshot in addition to the
		/// base optionality snapshot.
		/// </summary>
		public override void SetIsLockedByContract(bool isLockedByContract)
		{
			base.SetIsLockedByContract(isLockedByContract);
			if (isLockedByContract)
			{
				AttributeByContract = new MsdAttribute(Attribute);
			}
		}

		public override void CollectUsages(AddUsageCallback usages)
		{
			usages(this, AttributeId, "");
		}

		public override bool EqualTo(DataMemberNode other)
		{
			var dataAttributeNode = other as DataAttributeNode;
			return dataAttributeNode != null && Equals(dataAttributeNode.Attribute, Attribute);
		}

		/// <summary>
		/// Contract mismatches are checked only while locked. The writability and type-support
		/// checks run every time.
		/// </summary>
		public override void Check(Problems problems)
		{
			if (IsLockedByContract)
			{
				if (Attribute.Name != AttributeByContract.Name)
				{
					problems.AddError(
						"Attribute name '{0}' was renamed to '{1}', this is not allowed in consumable app services.",
						AttributeByContract.Name,
						Attribute.Name)
							.At(Container)
							.At(Attribute);
				}
				if (Attribute.Type.ToString() != AttributeByContract.AttributeType)
				{
					problems.AddError(
						"Attribute '{0}' type '{1}' was changed to '{2}', this is not allowed in consumable app services.",
						AttributeByContract.Name,
						AttributeByContract.AttributeType,
						Attribute.Type)
							.At(Container)
							.At(Attribute);
				}
				if (Attribute.Length != AttributeByContract.Length)
				{
					problems.AddError(
						"Attribute '{0}' length '{1}' was changed to '{2}', this is not allowed in consumable app services.",
						AttributeByContract.Name,
						AttributeByContract.Length,
						Attribute.Length)
							.At(Container)
							.At(Attribute);
				}
				// The default values are compared as strings with !=, so an empty value and a null
				// value count as different.
				if (Attribute.GetDefaultValue() != AttributeByContract.DefaultValue)
				{
					problems.AddError(
						"Attribute '{0}' default value '{1}' was changed to '{2}', this is not allowed in consumable app services.",
						AttributeByContract.Name,
						AttributeByContract.DefaultValue,
						Attribute.GetDefaultValue())
							.At(Container)
							.At(Attribute);
				}
				if (IsOptional != IsOptionalByContract)
				{
					problems.AddError(
						"Attribute '{0}' optionality '{1}' was changed to '{2}', this is not allowed in consumable app services.",
						AttributeByContract.Name,
						IsOptionalByContract,
						IsOptional).At(Container);
				}
			}

			var result = CanWrite();
			if (!result.Successful)
			{
				problems.AddError("{0} cannot be published as part of a parameter as it {1}.",
					Description.TypeAndName(Attribute, false, true),
					result.ErrorMessage)
						.At(Container)
						.At(Attribute);
			}
			if (!IsSupported())
			{
				problems.AddError("Attribute '{0}' type '{1}' is not supported in app service.",
					Attribute.Name, EnumUtil.GetCaption(Attribute.Type))
						.At(Container)
						.At(Attribute);
			}
		}

		/// <summary>
		/// The attribute's own write rules apply when the member is under an app-service operation
		/// or under any parameter. Otherwise the result is success.
		/// </summary>
		private Result CanWrite()
		{
			var domainObject = GetParameterOrOperation();
			var operation = domainObject as PublishedOperation;
			var parameter = domainObject as PublishedParameter;
			var isAppService = operation != null && operation.IsAppService || parameter != null;
			if (isAppService)
			{
				return Attribute.CanWrite();
			}
			return Result.Success();
		}

		/// <summary>
		/// Outside app services every type is supported. Inside one, Unknown and HashString
		/// attribute types are rejected.
		/// </summary>
		private bool IsSupported()
		{
			var domainObject = GetParameterOrOperation();
			var operation = domainObject as PublishedOperation;
			var parameter = domainObject as PublishedParameter;
			var isAppService = operation != null && operation.IsAppService || parameter != null && parameter.Container.IsAppService;
			return !isAppService || (Attribute.Type != AttributeType.Unknown
												&& Attribute.Type != AttributeType.HashString);
		}

		/// <summary>
		/// Valid only if the entity still has an attribute with this identifier and that attribute
		/// passes both CanWrite and IsSupported.
		/// </summary>
		internal override bool IsValid(IEntity entity)
		{
			var foundAttribute = entity.GetAttributes(true, true, false).
								FirstOrDefault(a => a.Identifier == AttributeId);
			return foundAttribute != null && CanWrite().Successful && IsSupported();
		}
	}

	public class DataAttributeNode : DataMemberNode
	{
		private readonly IAttr attribute;

		public DataAttributeNode(DataMemberTree model, IAttr attribute) : base(model, attribute.Name)
		{
			this.attribute = attribute;
		}

		public IAttr Attribute
		{
			get
			{
				return attribute;
			}
		}

		public override string Name
		{
			get
			{
				return attribute.Name;
			}
		}

		public override string Type
		{
			get
			{
				// Shows the data type derived from the attribute.
				return Common.DataType.FromAttribute(attribute).ToString();
			}
		}

		public override System.Drawing.Image Image
		{
			get
			{
				return ImageRegistry.Get(attribute);
			}
		}

		/// <summary>
		/// Unchecked nodes produce nothing. Otherwise a DataAttribute is built that carries the
		/// node's chosen optionality and element name.
		/// </summary>
		internal override DataMember BuildDataMember(IDocumentObject container)
		{
			if (!IsChecked)
			{
				return null;
			}
			return new DataAttribute(container, Attribute.Identifier) { IsOptional = IsOptional, ElementName = ElementName };
		}
	}

	public class DataMemberTree : Aga.Controls.Tree.TreeModelBase
	{
		/// <summary>
		/// Used only by CheckChildren to find the view node that belongs to an association node.
		/// </summary>
		private readonly Aga.Controls.Tree.TreeViewAdv treeView;
		/// <summary>
		/// True when the tree edits an input parameter. Attributes that cannot be written are then
		/// left out of the choices.
		/// </summary>
		private readonly bool isParameter;
		private readonly RootEntityNode rootEntityNode;
		private readonly List<DataMemberNode> members;

		/// <summary>
		/// A non-null parameter takes precedence, and its type's entity becomes the root. Otherwise
		/// the operation's return type entity is used.
		/// </summary>
		public DataMemberTree(PublishedOperation operation, PublishedParameter parameter, Aga.Controls.Tree.TreeViewAdv treeView)
		{
			if (parameter != null)
			{
				isParameter = true;
				rootEntityNode = new RootEntityNode(parameter.Type.Entity);
				members = GetMemberNodes(parameter.Type.Entity);
			}
			else
			{
				isParameter = false;
				rootEntityNode = new RootEntityNode(operation.ReturnType.Entity);
				members = GetMemberNodes(operation.ReturnType.Entity);
			}
			this.treeView = treeView;
		}

		/// <summary>
		/// An empty path gives the single root node, and the root gives the top-level members.
		/// Below that, the answer is the member node's own Children, which is empty for attributes.
		/// </summary>
		public override System.Collections.IEnumerable GetChildren(Aga.Controls.Tree.TreePath treePath)
		{
			if (treePath.IsEmpty())
			{
				return new[] { rootEntityNode };
			}
			if (treePath.LastNode is RootEntityNode)
			{
				return members;
			}
			return ((DataMemberNode)treePath.LastNode).Children;
		}

		/// <summary>
		/// Only attribute nodes are leaves, so an association node can be expanded even before it
		/// has children.
		/// </summary>
		public override bool IsLeaf(Aga.Controls.Tree.TreePath treePath)
		{
			return treePath.LastNode is DataAttributeNode;
		}

		public void RaiseStructureChanged()
		{
			OnStructureChanged(new Aga.Controls.Tree.TreePathEventArgs());
		}

		/// <summary>
		/// If the association has no visible node, nothing happens. Otherwise it is expanded, and
		/// its direct attribute children are ticked; nested association children stay unticked.
		/// </summary>
		public void CheckChildren(DataAssociationNode associationNode)
		{
			var node = treeView.FindNodeByTag(associationNode);
			if (node == null)
			{
				return;
			}
			node.Expand();
			foreach (var child in node.Children)
			{
				var dataAttributeNode = child.Tag as DataAttributeNode;
				if (dataAttributeNode != null)
				{
					dataAttributeNode.IsChecked = true;
				}
			}
		}

		/// <summary>
		/// A null entity gives an empty list. Attributes come first, then associations in both
		/// directions and of any type.
		/// </summary>
		internal List<DataMemberNode> GetMemberNodes(IEntity entity)
		{
			var result = new List<DataMemberNode>();
			if (entity == null)
			{
				return result;
			}
			foreach (var attribute in entity.GetAttributes(true, true, false))
			{
				// Do not add attributes that cannot be set, unless it is a return parameter
				if (isParameter)
				{
					if (!attribute.CanWrite().Successful)
					{
						continue;
					}
				}
				result.Add(new DataAttributeNode(this, attribute));
			}
			foreach (var association in
				entity.GetAssociations(true, AssociationDirection.Both, AssociationType.Any, false))
			{
				var childEntity = association.OtherSide(entity);
				// The object element name defaults to the other entity's name, or empty when there
				// is no other side.
				string objectElementName = childEntity == null ? string.Empty : childEntity.Name;
				var dataMemberNode = new DataAssociationNode(this, entity, association, objectElementName);
				result.Add(dataMemberNode);
			}
			return result;
		}

		/// <summary>
		/// Builds from the top-level members only. Nested members are built recursively by each
		/// association node, and unchecked or empty nodes are skipped.
		/// </summary>
		public IEnumerable<DataMember> BuildDataMembers(IDocumentObject container)
		{
			var result = new List<DataMember>();
			foreach (var memberNode in members)
			{
				var dataMember = memberNode.BuildDataMember(container);
				if (dataMember != null)
				{
					result.Add(dataMember);
				}
			}
			return result;
		}
	}
}
