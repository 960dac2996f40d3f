/*
 * Models one entity of a domain model: its name, storage Guid, location, documentation,
 * generalization, source, image and undo-aware lists of attributes, validation rules, event
 * handlers, indexes and access rules. Queries for attributes, associations, generalizations and
 * specializations walk the generalization chain, carry a visited set or list to stop on cycles,
 * and scan the project's modules; association and specialization scans go through ResolveCache.
 * Most mutators wrap their change in UndoManager.Do, and deleting an attribute also strips it from
 * validation rules and indexes. Check reports naming, index, rule, access and ownership problems,
 * and GetMemberTree builds a lazily expanded node tree of members and associations.
 */
using Zenranix.Modeler.Undo;
namespace Zenranix.Modeler.DomainModels
{
	using Zenranix.Common;
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Controls.Tree;
	using Zenranix.Modeler.Core;
	using Zenranix.Modeler.DomainModels.Paths;
	using Zenranix.Modeler.Images;
	using Zenranix.Modeler.Integration.DataContract.Schema;
	using Zenranix.Modeler.Operations;
	using Zenranix.Modeler.Projects;
	using Zenranix.Modeler.Projects.Security;
	using Zenranix.Modeler.Security;
	using Zenranix.Modeler.Storage;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.Utility.DIContainer;
	using Zenranix.Modeler.Utility.Undo;
	using Zenranix.Modeler.Utility.Trees;
	using Node = Zenranix.Modeler.Utility.Trees.Node;
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;

	/// <summary>
	/// An entity specifies what data is to reside in the members of an
	/// incarnation
	/// </summary>
	[ModelClass("DomainModels", "EntityImpl", SdkName = "DomainModels$Entity", OldQualifiedNames = new[] { "DomainModels$Entity" }, IndependentProperties = true)]
    [SelectableElement]
	public sealed class Entity : DocumentObject<IDomainModel>, IEntity
	{
		// Resolved from the service locator only on first use of Value, so building an entity does
		// not resolve the icon manager; Image and every member-tree node read it through this
		// field.
		private readonly Lazy<IIconManager> iconManager = new Lazy<IIconManager>(
			ServiceLocator.Resolve<IIconManager>);

		public const string DEFAULT_NAME = "";

		public const string DEFAULT_DOCUMENTATION = "";

		// This name and CHANGED_DATE_ATTRIBUTE_NAME are matched in IsMemberAccessible: such
		// attributes are never writable and are readable only when some access rule shares a
		// module role with the user.
		public const string CREATED_DATE_ATTRIBUTE_NAME = "createdDate";

		public const string CHANGED_DATE_ATTRIBUTE_NAME = "changedDate";

		// Member name that CheckDuplicateMemberNames reports as a duplicate when it appears on
		// this entity's own attributes or associations and optimistic locking is enabled in the
		// project's runtime settings.
		public const string OPTIMISTIC_LOCKING_VERSION = "MxObjectVersion";

		// The same name configuration is used by Check (through ProblemsUtil.CheckName) and by
		// Rename (through the Renamer), so both apply identical name rules.
		private readonly static NameConfig nameConfig = NameConfig.StrictMaxLength255;

		// Members identified by these associations are treated by IsMemberAccessible as readable
		// and never writable for every user role, before any access rule is consulted.
		private readonly static IList<AssociationIdentifier> systemAssociations = new List<AssociationIdentifier>
																					  {
																						  SystemModule.UserRolesId,
																						  SystemModule.ChangedById,
																						  SystemModule.OwnerId,
																						  SystemModule.UserLanguageId,
																						  SystemModule.UserTimeZoneId
																					  };
		// Created on the first read of Capabilities and reused afterwards.
		private IEntityCapabilities capabilities;



		// Unlike the UndoAware fields below, name and dataStorageGuid are plain fields; Rename
		// supplies its own apply and revert actions to restore the old name.
		private string name;

		private Guid dataStorageGuid;

		private readonly UndoAware<Location> _location;

		private readonly UndoAware<string> _documentation;

		private readonly UndoAware<GeneralizationBase> _generalizationBase;

		private readonly UndoAwareList<Attr> attributes;

		private readonly UndoAwareList<ValidationRule> validationRules;

		private readonly UndoAwareList<EventHandler> eventHandlers;

		private readonly UndoAwareList<Index> indexes;

		private readonly UndoAwareList<AccessRule> accessRules;

		private readonly UndoAware<ImageIdentifier> _imageId;

		// Both obsolete properties are computed on each read rather than stored: QualifiedName
		// from Identifier and UnqualifiedName from Name.
		[ModelProperty("QualifiedName", RetentionType.OBSOLETE, SdkName = "qualifiedName")]
		private string QualifiedName => GetQualifiedName();

		[ModelProperty("UnqualifiedName", RetentionType.OBSOLETE, SdkName = "unqualifiedName")]
		private string UnqualifiedName => GetUnqualifiedName();

		private readonly UndoAware<EntitySource> _source;

		// The setter assigns the field with no name checks and no change notification; Rename is
		// the path that validates and raises API changes.
		[ModelProperty("Name", RetentionType.NORMAL, SdkName = "name", IsPublic = true)]
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		// A fresh Guid is generated in the constructor, and the setter replaces it, so the value
		// depends on whichever was assigned last.
		[ModelProperty("GUID", RetentionType.EXTRA, SdkName = "dataStorageGuid", IsIdentifier = true)]
		public Guid Guid
		{
			get { return dataStorageGuid; }
			set { dataStorageGuid = value; }
		}

		// This and the next three private storage properties expose the raw undo-aware lists to
		// the model property attributes, while the public Attributes, ValidationRules,
		// EventHandlers and Indexes members give read-only or wrapped views.
		[ModelProperty("Attributes", RetentionType.EXTRA, SdkName = "attributes", IsPublic = true, Mergeable = true)]
		private IList<Attr> AttributesStorage
		{
			get { return attributes; }
		}

		[ModelProperty("ValidationRules", RetentionType.EXTRA, SdkName = "validationRules", Mergeable = true)]
		private IList<ValidationRule> ValidationRulesStorage
		{
			get { return validationRules; }
		}

		[ModelProperty("Events", RetentionType.EXTRA, SdkName = "eventHandlers", Mergeable = true)]
		private IList<EventHandler> EventHandlersStorage
		{
			get { return eventHandlers; }
		}

		[ModelProperty("Indexes", RetentionType.EXTRA, SdkName = "indexes", Mergeable = true)]
		private IList<Index> IndexesStorage
		{
			get { return indexes; }
		}

		[ModelProperty("AccessRules", RetentionType.EXTRA, SdkName = "accessRules", Mergeable = true)]
		public IList<AccessRule> AccessRules
		{
			get { return accessRules; }
		}

		// Setting a non-null source points its Container back at this entity; assigning null
		// clears the source without changing the previous source's Container.
		[ModelProperty("Source", RetentionType.EXTRA, SdkName = "source", IsPublic = true, Optional = true)]
		public EntitySource Source
		{
			get { return _source.Value; }
			set
			{
				_source.Value = value;
				if (value != null)
				{
					value.Container = this;
				}
			}
		}

		public Entity(IDomainModel container, String name)
			: this(container, name, Location.Empty)
		{
		}

		// Every new entity starts with a NoGeneralization base, so HasGeneralization is false and
		// Persistable and the created/changed date attributes come from that object until
		// SetGeneralization replaces it.
		public Entity(IDomainModel container, String name, Location location)
			: base(container)
		{
			this.name = name;
			dataStorageGuid = Guid.NewGuid();
			_location = new UndoAware<Location>(this, location, true);
			_documentation = new UndoAware<string>(this, DEFAULT_DOCUMENTATION);
			_generalizationBase = new UndoAware<GeneralizationBase>(this, new NoGeneralization(this));
			attributes = new UndoAwareList<Attr>(this);
			validationRules = new UndoAwareList<ValidationRule>(this);
			eventHandlers = new UndoAwareList<EventHandler>(this);
			indexes = new UndoAwareList<Index>(this);
			accessRules = new UndoAwareList<AccessRule>( this );
			_imageId = new UndoAware<ImageIdentifier>(this);
			_source = new UndoAware<EntitySource>(this);
		}

		// Chains to the two-argument constructor with DEFAULT_NAME, which in turn uses
		// Location.Empty.
		[UsedImplicitly]
		private Entity(IDomainModel container)
			: this(container, DEFAULT_NAME)
		{
		}

		private String GetQualifiedName()
		{
			return Identifier.ToString();
		}

		private String GetUnqualifiedName()
		{
			return Name;
		}

		// Same text as ToString and QualifiedName; it is rebuilt from the module's identifier and
		// Name on each read, so it follows renames of either.
		[UINameProperty]
		public String FullName
		{
			get { return Identifier.ToString(); }
		}

		// Only this entity's own attributes; GetAttributes is the way to include inherited or
		// system ones.
		public IEnumerable<IAttr> Attributes
		{
			get { return attributes; }
		}

		public IList<ValidationRule> ValidationRules
		{
			get { return validationRules.WrapWithDo(); }
		}

		// A read-only view, so from outside this class event handlers change only through
		// AddEventHandler and RemoveEventHandler.
		public ReadOnlyList<EventHandler> EventHandlers => EnumerableUtil.ReadOnly(eventHandlers);

		public IList<Index> Indexes
		{
			get { return indexes.WrapWithDo(); }
		}

		// Built on every read from GetModule().Identifier and the current Name, so it needs the
		// entity to belong to a module and reflects renames immediately.
		public EntityIdentifier Identifier => new EntityIdentifier(GetModule().Identifier, Name);

		// True only when the base is a Generalization object; Generalization, GeneralizationId and
		// Persistable all delegate to whichever base is currently set.
		public bool HasGeneralization => GeneralizationBase is Generalization;

		public IEntity Generalization => GeneralizationBase.Generalization;

		public EntityIdentifier GeneralizationId => GeneralizationBase.GeneralizationId;

		public bool Persistable => GeneralizationBase.Persistable;

		public bool IsRemote => Source is RemoteEntitySource;

		// True only for a remote source whose schema entity is streamable and whose own attributes
		// include exactly one binary attribute; for example, two binary attributes or a non-remote
		// source both give false.
		public bool IsRemoteFileEntity
		{
			get
			{
				RemoteEntitySource remoteEntitySource = Source as RemoteEntitySource;

				if (remoteEntitySource != null && remoteEntitySource.SchemaEntity.Streamable)
				{
					return attributes.Count(attr => attr.Type is BinaryAttributeType) == 1;
				}

				return false;
			}
		}

		public IEntityCapabilities Capabilities => capabilities ?? (capabilities = new EntityCapabilities(this));

		public Image Image => iconManager.Value.GetLegacyIcon( this );

		// Null whenever the source is not a RemoteEntitySource, including when there is no source.
		public Zenranix.Modeler.Integration.DataContract.Schema.IEntity SchemaEntity => (Source as RemoteEntitySource)?.SchemaEntity;


		/// <summary>
		/// Returns a list of the attributes of this entity, possibly including inherited ones
		/// </summary>
		/// <param name="includeInherited">flag to decide whether to include inherited attributes</param>
		/// <param name="includeSelf">flag to decide whether to include direct attributes</param>
		/// <param name="includeSystem">flag to decide whether to include system attribute only, applied when includeSelf is false</param>
		public List<IAttr> GetAttributes(bool includeInherited = true, bool includeSelf = true, bool includeSystem = false)
		{
			// Each call starts with a new visited set, so cycle detection is independent per call;
			// own attributes come first and anything the generalization base adds follows.
			List<IAttr> list = new List<IAttr>();
			CollectAttributes(includeInherited, includeSelf, includeSystem, new HashSet<IEntity>(), list);
			return list;
		}

		/// <summary>
		/// Collects attributes, possibly includes inherited from system entity, to a given list.
		/// </summary>
		/// <param name="includeInherited">flag to decide whether to include inherited attributes</param>
		/// <param name="includeSelf">flag to decide whether to include direct attributes</param>
		/// <param name="includeSystem">flag to decide whether to include system attribute only, applied when includeSelf is false</param>
		/// <param name="beenThere">Inheritance cycle check</param>
		/// <param name="result">List to store the collected attributes in</param>
		public void CollectAttributes(bool includeInherited, bool includeSelf, bool includeSystem, HashSet<IEntity> beenThere, List<IAttr> result)
		{
			// Stops the recursion when an inheritance cycle leads back to an entity already
			// visited; that entity then contributes nothing the second time.
			if (beenThere.Contains(this))
			{
				return;
			}

			beenThere.Add(this);

			if (includeSelf)
			{
				foreach (IAttr attr in attributes)
				{
					result.Add(attr);
				}
			}

			// Inheritance and system attributes are decided by the generalization base, which
			// receives the shared visited set and result list and appends after this entity's own
			// attributes.
			GeneralizationBase.CollectAttributes(includeInherited, includeSystem, beenThere, result);
		}



		internal Attr GetCreatedDateAttr()
		{
			// Only a NoGeneralization base is asked for the date attribute; an entity with a
			// generalization returns null here and in GetChangedDateAttr.
			NoGeneralization noGeneralization = GeneralizationBase as NoGeneralization;
			if (noGeneralization == null)
			{
				return null;
			}
			return noGeneralization.GetCreatedDateAttr();
		}

		internal Attr GetChangedDateAttr()
		{
			NoGeneralization noGeneralization = GeneralizationBase as NoGeneralization;
			if (noGeneralization == null)
			{
				return null;
			}
			return noGeneralization.GetChangedDateAttr();
		}

		public IAttr AddAttribute(String attributeName, IAttributeType attributeType)
		{
			// The new attribute is created with this entity as its owner and appended through the
			// overload below.
			Attr attrInstance = new Attr(this, attributeName, attributeType);
			AddAttribute(attrInstance);
			return attrInstance;
		}

		public void AddAttribute(Attr attribute, int index = -1)
		{
			attribute.Container = this;
			// An index of -1 appends; any other value is passed to Insert as the position. Unlike
			// most mutators here, this does not wrap the change in UndoManager.Do.
			if (index == -1)
			{
				attributes.Add(attribute);
			}
			else
			{
				attributes.Insert(index, attribute);
			}
			// Raised after the list change so listeners see the new attribute.
			Container.RaiseApiChanged(true);
		}

		/// <summary>
		/// Tries to move the attribute after the attribute before it as an undoable operation.
		/// </summary>
		/// <param name="attribute"></param>
		public void MoveAttributeUp(Attr attribute)
		{
			// The move is recorded as one undo step on this entity.
			UndoManager.Do(this, "move attribute up", () => attributes.MoveUp(attribute));
		}

		/// <summary>
		/// Tries to move the attribute before the attribute that follows it as an undoable operation.
		/// </summary>
		/// <param name="attribute"></param>
		public void MoveAttributeDown(Attr attribute)
		{
			UndoManager.Do(this, "move attribute down", () => attributes.MoveDown(attribute));
		}

		public void DeleteAttribute(Attr attribute)
		{
			// The undo step is registered on the attribute itself, with a label built from its
			// type and name.
			UndoManager.Do(attribute, "delete " + Description.TypeAndName(attribute), () => DeleteAttributeWithoutUndo(attribute));
		}

		private void DeleteAttributeWithoutUndo(Attr attribute)
		{
			// Order: remove the attribute, then every validation rule whose AttributeId equals its
			// identifier, then its index entries (which may delete indexes left empty), and
			// finally notify API change listeners.
			attributes.Remove(attribute);
			RemoveRulesOfAttribute(attribute);
			RemoveAttributeFromIndexes(attribute);
			Container.RaiseApiChanged(true);
		}

		private IEnumerable<String> AttributeNames()
		{
			// Materialized as a list so the name set passed to GetUniqueName is a snapshot of the
			// current attributes.
			return attributes.Select(a => a.Name).ToList();
		}

		public String UniqueAttributeName(String prefix = "Attribute", bool allowNameCapture = false)
		{
			// Besides the own attribute names, a factory turning a candidate into an
			// AttributeIdentifier under this entity is passed to the project's usages; with
			// allowNameCapture the factory argument is null instead.
			return GetProject().CollectUsages().GetUniqueName(prefix, AttributeNames(), allowNameCapture ? (Func<String, Identifier>)null : n => new AttributeIdentifier(Identifier, n));
		}

		public AbstractAssociation AddAssociation(IEntity child, bool allowNameCapture = false)
		{
			// The domain model derives the association name from both entity names.
			string username = Container.UniqueAssociationName(Name, child.Name, allowNameCapture);

			return AddAssociation(child, username);
		}

		public AbstractAssociation AddAssociation(IEntity child, string associationName)
		{
			AbstractAssociation abstractAssociation;
			// A child in the same domain model gets a plain Association with empty locations added
			// to Associations; a child elsewhere gets a CrossAssociation added to this model's
			// CrossAssociations. Both use a new Guid, this entity as parent, Reference type,
			// Default owner and DeleteMeButKeepReferences on both sides.
			if (child.Container == Container)
			{
				Association instance = new Association
				(Container, Guid.NewGuid(), associationName, this, child, AssociationType.Reference, AssociationOwner.Default,
					 DeletingBehavior.DeleteMeButKeepReferences, DeletingBehavior.DeleteMeButKeepReferences, Location.Empty, Location.Empty, DEFAULT_DOCUMENTATION);
				Container.AddAssociation(instance);
				abstractAssociation = instance;
			}
			else
			{
				CrossAssociation instance = new CrossAssociation
				(Container, Guid.NewGuid(), associationName, this, child, AssociationType.Reference, AssociationOwner.Default,
					 DeletingBehavior.DeleteMeButKeepReferences, DeletingBehavior.DeleteMeButKeepReferences, DEFAULT_DOCUMENTATION);
				Container.AddCrossAssociation(instance);
				abstractAssociation = instance;
			}
			return abstractAssociation;
		}

		/// <summary>
		/// Returns a list of the associations of this entity, possibly including inherited ones
		/// </summary>
		/// <param name="includeInherited">flag to decide whether to include associations of super entities</param>
		/// <param name="direction">specifies which kind of directions to search for associations</param>
		/// <param name="includeSystem">flag to decide whether to include system associations</param>
		public List<IAssociation> GetAssociations(bool includeInherited = true, AssociationDirection direction = AssociationDirection.Normal, AllowedAssociationType allowedTypes = AllowedAssociationType.All, bool includeSystem = false)
		{
			// A new visited set per call, shared down the generalization chain by
			// CollectAssociations.
			List<IAssociation> returnValue = new List<IAssociation>();
			CollectAssociations(includeInherited, direction, allowedTypes, includeSystem, new HashSet<IEntity>(), returnValue);
			return returnValue;
		}

		public void CollectAssociations(bool includeInherited, AssociationDirection direction, AllowedAssociationType allowedTypes, bool includeSystem, HashSet<IEntity> beenThere, List<IAssociation> result)
		{
			if (beenThere.Contains(this))
			{
				return;
			}

			beenThere.Add(this);

			foreach (IAssociation association in GetAllAssociations())
			{
				// Reference associations must match the Reference flag; every other type is tested
				// against the ReferenceSet flag.
				if (allowedTypes.HasFlag(association.Type == AssociationType.Reference ? AllowedAssociationType.Reference : AllowedAssociationType.ReferenceSet))
				{
					// With Normal direction only associations whose parent is this entity or whose
					// owner is Both pass; any other direction skips this filter.
					if (direction != AssociationDirection.Normal
						|| association.Parent == this || association.Owner == AssociationOwner.Both)
					{
						// With Reversed direction only associations where this entity is the child
						// and the owner is Default pass. For example, for A to B with Default
						// owner, Reversed on B includes it and Reversed on A excludes it.
						if (direction != AssociationDirection.Reversed || (association.ChildEntity == this &&
							association.Owner == AssociationOwner.Default))
						{
							// The same association can be reached again while walking
							// generalizations, so it is added only once.
							if (!result.Contains(association))
							{
								result.Add(association);
							}
						}
					}
				}
			}

			GeneralizationBase.CollectAssociations(includeInherited, direction, allowedTypes, includeSystem, beenThere, result);
		}

		private IEnumerable<IAssociation> GetAllAssociations()
		{
			// Looked up through ResolveCache.Instance, with the uncached enumerator as its source.
			return ResolveCache.Instance.GetAllAssociations( this, GetAllAssociationsUncached );
		}

		private IEnumerable<AbstractAssociation> GetAllAssociationsUncached()
		{
			// This model's associations match when this entity is child or parent;
			// cross-associations in every module match by parent reference or by child identifier.
			foreach (Association assoc in Container.Associations.Cast<Association>())
			{
				if (assoc.Child == this || assoc.Parent == this)
				{
					yield return assoc;
				}
			}
			// Computed once before the module loop so each cross-association compares against the
			// same identifier.
			EntityIdentifier me = Identifier;
			foreach (IModule module in GetProject().GetModules(ModuleCategory.SystemAndAppStoreAndUser))
			{
				foreach (CrossAssociation assoc in module.DomainModel.CrossAssociations.Cast<CrossAssociation>())
				{
					if (assoc.Parent == this || assoc.ChildId.Equals(me))
					{
						yield return assoc;
					}
				}
			}
		}

		/// <summary>
		/// Is this entity a parent of the given association?
		/// </summary>
		/// <param name="assoc"></param>
		public bool IsParentOf(IAssociation assoc)
		{
			// Also true for specializations of the parent, because IsSpecializationOf checks this
			// entity's whole generalization chain including itself; if B specializes A and A is
			// the parent, B.IsParentOf is true.
			return IsSpecializationOf(assoc.Parent);
		}

		/// <summary>
		/// Is this entity a child of the given association?
		/// </summary>
		/// <param name="assoc"></param>
		public bool IsChildOf(IAssociation assoc)
		{
			return IsSpecializationOf(assoc.ChildEntity);
		}

		/// <summary>
		/// Is this entity an owner of the given association?
		/// </summary>
		/// <param name="assoc"></param>
		public bool IsOwnerOf(IAssociation assoc)
		{
			// With a Default owner only the parent side owns the association; with any other owner
			// either side does.
			return assoc.Owner == AssociationOwner.Default
				? IsParentOf(assoc)
				: IsParentOf(assoc) || IsChildOf(assoc);
		}

		public IEnumerable<IAssociation> GetDirectlyParentedAssociations()
		{
			// Only this domain model's two lists are scanned and only exact parent matches count;
			// specializations of this entity are not considered.
			foreach (IAssociation assoc in Container.Associations)
			{
				if (assoc.Parent == this)
				{
					yield return assoc;
				}
			}
			foreach (IAssociation assoc in Container.CrossAssociations)
			{
				if (assoc.Parent == this)
				{
					yield return assoc;
				}
			}
		}

		public void AddValidationRule(ValidationRule rule)
		{
			// Adding the rule and setting its Container happen in the same undo step.
			UndoManager.Do(this, "add validation rule", () =>
							  {
								  validationRules.Add(rule);
								  rule.Container = this;
							  });
		}

		public void RemoveValidationRule(ValidationRule rule)
		{
			UndoManager.Do(this, "delete validation rule", () => validationRules.Remove(rule));
		}

		private void RemoveRulesOfAttribute(Attr attr)
		{
			// Matches are collected first and removed afterwards, since removing from
			// validationRules while enumerating it would break the enumeration.
			List<ValidationRule> toBeRemoved = new List<ValidationRule>();

			AttributeIdentifier attrId = attr.Identifier;

			foreach (ValidationRule rule in validationRules)
			{
				if (rule.AttributeId.Equals(attrId))
				{
					toBeRemoved.Add(rule);
				}
			}

			foreach (ValidationRule rule in toBeRemoved)
			{
				validationRules.Remove(rule);
			}
		}

		public void AddEventHandler(EventHandler eventHandler)
		{
			UndoManager.Do(this, "add event handler", () => eventHandlers.Add(eventHandler));
		}

		public void RemoveEventHandler(EventHandler eventHandler)
		{
			UndoManager.Do(this, "remove event handler", () => eventHandlers.Remove(eventHandler));
		}

		public void AddIndex(Index index)
		{
			// Null and empty indexes are rejected before any undo step is recorded.
			if (index == null)
			{
				throw new ArgumentNullException(nameof(index));
			}

			if (index.IndexedAttributes.Count == 0)
			{
				throw new ArgumentException("The index cannot be empty.");
			}

			UndoManager.Do(this, "add index", () => indexes.Add(index));
		}

		public void RemoveIndex(Index index)
		{
			UndoManager.Do(this, "delete index", () => indexes.Remove(index));
		}

	    public void RemoveAttributeFromIndexes(Attr attribute)
		{
			// Indexes that contain the attribute lose it; those left with no indexed attributes
			// are then deleted from this entity.
			List<Index> indexesToRemove = new List<Index>();
			foreach (Index index in indexes)
			{
				if (index.Attributes.Contains(attribute))
				{
					index.RemoveAttribute(attribute);
					if (index.IndexedAttributes.Count == 0)
					{
						indexesToRemove.Add(index);
					}
				}
			}
			// 1. Enumeration can not be modified in collection
			// 2. We do not need UndoManager do, because it's called outside.
			foreach (Index index in indexesToRemove)
			{
				indexes.Remove(index);
			}
		}


		public void AddAccessRule( AccessRule accessRule )
		{
			UndoManager.Do(this, "add access rule", () => accessRules.Add(accessRule));
		}

		public void RemoveAccessRule( AccessRule accessRule )
		{
			UndoManager.Do(this, "remove access rule", () => accessRules.Remove(accessRule));
		}

		public void UpdateAccessRules()
		{
			// All rules are updated inside a single undo step.
			UndoManager.Do(this, "update access rules", () =>
			{
				foreach (AccessRule accessRule in accessRules)
				{
					accessRule.UpdateMemberAccesses();
				}
			});
		}

		public bool AreAccessRulesUpToDate()
		{
       		// True when there are no access rules, since All over an empty sequence is true.
       		return accessRules.All(o => o.AreMemberAccessesUpToDate());
		}

		/// <summary>
		/// Returns true if someone has indicated this entity as his generalization
		/// </summary>
		public bool HasSpecializations()
		{
			// Only direct specializations are found; the scan covers every entity in the system,
			// app store and user modules and returns at the first match.
			foreach (IModule module in GetProject().GetModules(ModuleCategory.SystemAndAppStoreAndUser))
			{
				foreach (IEntity entity in module.DomainModel.Entities)
				{
					if (Object.Equals(entity.GeneralizationBase.Generalization,  this))
					{
						return true;
					}
				}
			}
			return false;
		}

		public IList<IEntity> GeneralizationsIncludingSelf()
		{
			List<IEntity> result = new List<IEntity>();
			CollectGeneralizationsIncludingSelf(result);
			return result;
		}
		public void CollectGeneralizationsIncludingSelf(List<IEntity> result)
		{
			// Guards against generalization cycles; the order is self, then parent, then
			// grandparent, so C specializing B specializing A yields C, B, A.
			if (result.Contains(this))
				return;
			result.Add(this);

			IEntity generalization = Generalization;
			if (generalization != null)
				generalization.CollectGeneralizationsIncludingSelf(result);
		}

		/// <summary>
		/// Returns a list of all entities that are (transitive) specializations of this one
		/// </summary>
		public List<IEntity> SpecializationsIncludingSelf()
		{
			// Cached through ResolveCache; the uncached scan includes this entity itself because
			// IsSpecializationOf holds for self.
			return ResolveCache.Instance.GetSpecializationsIncludingSelf( this, SpecializationsIncludingSelfUncached );
		}

		private List<IEntity> SpecializationsIncludingSelfUncached()
		{
			var result = new List<IEntity>();
			foreach (IModule module in GetProject().GetModules(ModuleCategory.SystemAndAppStoreAndUser))
			{
				foreach (IEntity entity in module.DomainModel.Entities)
				{
					if (entity.IsSpecializationOf(this))
					{
						result.Add(entity);
					}
				}
			}
			return result;
		}

		public List<IEntity> SortedSpecializationsIncludingSelf()
		{
			List<IEntity> result = SpecializationsIncludingSelf();

			// Each entity's depth is its generalization chain length, so the entity itself, having
			// the shortest chain, sorts first. For A with specializations B and C and D
			// specializing B, depths are 1, 2, 2, 3 and the order is A, B, C, D, with ties broken
			// by ordinal name.
			Dictionary<IEntity, int> resultDict = result.ToDictionary(e => e, e => e.GeneralizationsIncludingSelf().Count);
			result.Sort((x, y) =>
			{
				int tmp = resultDict[x] - resultDict[y];
				if (tmp != 0)
					return tmp;
				return string.CompareOrdinal(x.Name, y.Name);
			});

			return result;
		}

		public bool IsSpecializationOf(IEntity that)
		{
			// The whole chain is rebuilt on every call.
			IList<IEntity> temp = GeneralizationsIncludingSelf();
			return temp.Contains(that);
		}

		public void UnsafeRename(String newName)
		{
			// Bypasses the Renamer: no name validation and no API change notification.
			Name = newName;
		}

		public bool Rename(ActionMode mode, String newName)
		{
			// The old name is captured before renaming so the revert action can restore it; both
			// actions assign the field directly and raise a non-structural API change.
			string oldName = Name;
			return new Renamer(GetProject()).Rename(
				mode, this, nameConfig, Name, newName, Container.GetExistingNames(),
				() =>
				{
					name = newName;
					Container.RaiseApiChanged(false);
				}, () =>
				{
					name = oldName;
					Container.RaiseApiChanged(false);
				});
		}

		public override string ToString()
		{
			return Identifier.ToString();
		}

		public void Check(IProblems problems)
		{
			// Runs name, duplicate member, index, validation rule, access rule and owned
			// association checks in that order, all adding to the same problems collection.
			ProblemsUtil.CheckName(problems, nameConfig, this, Name);

			CheckDuplicateMemberNames( problems );

			CheckIndexes(problems);
			CheckValidationRules(problems);

			CheckAccessRules(problems);

			CheckOwnedAssociations(problems);
		}

		private void CheckDuplicateMemberNames(IProblems problems)
		{
			var members = new List<IDocumentObject>();
			// Members include inherited attributes and normal-direction associations but not
			// system ones, so a name clash with a generalization is reported at every member
			// carrying that name.
			members.AddRange( this.GetAttributes( true, true, false ) );
			members.AddRange( this.GetAssociations( true, AssociationDirection.Normal, AllowedAssociationType.All, false ) );
			Func<IDocumentObject, string> getName = m => m is Attr ? ((Attr)m).Name : ((AbstractAssociation)m).Name;
			
			foreach (var duplicateMemberName in EnumerableUtil.DuplicatesAsDictionary( members, getName))
			{
				problems.AddError(ProblemDescriptions.CE0069__DUPLICATE_MEMBER_NAME(duplicateMemberName.Key)).AtMany(duplicateMemberName.Value);
			}
			

			// Only this entity's own attributes and associations are checked against the reserved
			// name, and each match gets its own error.
			if (GetProject().Settings.RuntimeSettings.EnableDataStorageOptimisticLocking)
			{
				var members2 = new List<IDocumentedObject>();
				members2.AddRange( GetAttributes( false, true, false ) );
				members2.AddRange( GetAssociations( false, AssociationDirection.Normal, AllowedAssociationType.All, false ) );
				foreach ( var documentedObject in members2.Where( m => getName( m ) == OPTIMISTIC_LOCKING_VERSION ) )
				{
					problems.AddError( ProblemDescriptions.CE0069__DUPLICATE_MEMBER_NAME( OPTIMISTIC_LOCKING_VERSION ) ).At( documentedObject );
				}
			}
		}

		private void CheckValidationRules(IProblems problems)
		{
			// A non-persistable entity with any validation rule gets one error and its rules are
			// not checked individually; a persistable entity checks each rule.
			if (!Persistable)
			{
				if (ValidationRules.Any())
				{
                    problems.AddError(ProblemDescriptions.CE0070__VALIDATIONS_RULES_ARE_NOT_ALLOWED_ON_BECAUSE_IT_NOT_PERSISTABLE(Description.TypeAndName(this)));
				}
			}
			else
			{
				foreach (ValidationRule rule in validationRules)
				{
					rule.Check(problems);
				}
			}
		}

        private void CheckIndexes(IProblems problems)
        {
            // Indexes on a non-persistable entity are an error, while duplicate indexes are
            // checked whether or not the entity is persistable.
            if (Indexes.Any())
            {
                if (!Persistable)
                    problems.AddError(ProblemDescriptions.CE0071__MAY_NOT_HAVE_INDEXES_BECAUSE_IT_NOT_PERSISTABLE(Description.TypeAndName(this, false)));
            }

            if (HasDuplicateIndexes())
            {
                problems.AddError(ProblemDescriptions.CE0072__DUPLICATE_INDEXES).At(this);
            }
        }

	    private bool HasDuplicateIndexes()
	    {
		    // Each index is compared with all earlier ones through object.Equals, so an Equals
		    // override on Index decides equality; with three indexes, index 1 is compared with
		    // index 0 and index 2 with indexes 0 and 1.
		    for (var index = 1; index < indexes.Count; ++index)
		    {
			    if (indexes.Take(index).Any(x => ((object) x).Equals(indexes[index])))
			    {
				    return true;
			    }
		    }

		    return false;
		}

		private void CheckAccessRules( IProblems problems )
		{
			// The error needs all three: CheckEverything security, a non-persistable entity, and
			// at least one access rule with a member access of None; the error is placed at each
			// such rule.
			var securityEnabled = GetProject().Security.SecurityLevel == SecurityLevel.CheckEverything;
			var invalidAccessRules = AccessRules.Where(ContainsNonReadableMemberAccess).ToList();
			if ( securityEnabled && !Persistable && invalidAccessRules.Any() )
			{
				problems.AddError(ProblemDescriptions.CE0073__NONPERSISTABLE_ENTITY_CONTAINS_ACCESS_RULES(Description.TypeAndName(this, false)))
						.AtMany(invalidAccessRules);
			}
		}

		private void CheckOwnedAssociations(IProblems problems)
		{
			// Uses the uncached scan; this entity owns an association when it is the parent, or
			// the child when the owner is Both.
			var associationsThatThisEntityOwns = GetAllAssociationsUncached()
													.Where( assoc => assoc.Parent == this || ( assoc.ChildEntity == this && assoc.Owner == AssociationOwner.Both ) );

			foreach (AbstractAssociation association in associationsThatThisEntityOwns)
			{
				IEntity otherSideEntity = association.OtherSide( this );
				// Associations with no other side are skipped; otherwise the capabilities decide
				// whether this entity may own an association to that entity.
				if ( otherSideEntity != null )
				{
							Result result = Capabilities.CanOwnAssociation( otherSideEntity );
					if ( result.Failed )
					{
					   problems.AddError( ProblemDescriptions.CE5140__ENTITY_CANNOT_BE_OWNER_OF_AN_ASSOCIATION(ToString(), result.ErrorMessage)).At( association );
					}
				}
			}
		}

		private bool ContainsNonReadableMemberAccess(AccessRule accessRule)
		{
			return accessRule.MemberAccesses.Any(memberAccess => memberAccess.AccessRights == MemberAccessRights.None);
		}

		[OldStyle("Use AttributePathConfig or EntityPathConfig instead of MemberTreeConfig")]
		public Node GetMemberTree(IPath targetPath, MemberTreeConfig config)
		{
			// Starts at a root path for this entity with no reference set followed yet, and the
			// root node is expanded initially.
			Node node = GetMemberTree(config, new RootEntityPath(this), false, targetPath);

			node.InitiallyExpanded = true;

			return node;
        }

        public Node GetMemberTree(MemberTreeConfig config, EntityPath pathSoFar, bool followedAReferenceSet, IPath targetPath)
		{
			bool allowEntityDragging = config.AllowDraggingEntities;

			// Dragging this entity is disabled when the config expects an entity that this one
			// does not specialize.
			if (config.ExpectedEntity != null && !IsSpecializationOf(config.ExpectedEntity))
			{
				// It is possible that the user drags an attribute that eventually gets converted/parsed
				// to this entity. But that's the user's responsibility, so we do not allow it here.
				allowEntityDragging = false;
			}

            Node node = new Node(pathSoFar, Name, iconManager.Value.GetLegacyIcon(this), allowEntityDragging) { NewIcon = iconManager.Value.GetIcon(this) };

			// Child nodes are built only when the node is expanded, through the GetSubnodes
			// closure.
			EntityNodeUtils.AddChildNodesLazy(node, this, pathSoFar, targetPath, () => GetSubnodes(config, pathSoFar, followedAReferenceSet, targetPath));

			return node;
		}

		private List<INode> GetSubnodes(MemberTreeConfig config, EntityPath pathSoFar, bool followedAReferenceSet, IPath targetPath)
		{
			List<INode> list = new List<INode>();
			
			if ( config.IncludeAttributes )
			{
				// Attributes include inherited and system ones; when AllowedAttributeTypes is set,
				// an attribute is kept only if the runtime type of its attribute type is in that
				// set.
				foreach (var attr in GetAttributes(includeSystem: true))
				{
					if ( ( config.AllowedAttributeTypes == null ) || ( config.AllowedAttributeTypes.Contains( attr.Type.GetType() ) ) )
					{
						Node node = new Node( new AttributePath( pathSoFar, attr ), attr.NameAndType, iconManager.Value.GetLegacyIcon( attr ), true, true ) { NewIcon = iconManager.Value.GetIcon( attr ) };

						list.Add( node );
					}
				}
			}

			// After a reference set has been followed, further associations are offered only with
			// AllowArbitraryAssociations; attributes are still listed.
			if (followedAReferenceSet && !config.AllowArbitraryAssociations)
			{
				// Do not allow an association to be followed if you already started traversing an association set
				return list;
			}
		
			// A zero AllowedAssociationTypes means no associations at all; otherwise arbitrary
			// associations search both directions, RequireReversedAssociations searches reversed
			// ones, and the default is normal direction.
			if (config.AllowedAssociationTypes != 0)
			{
				AssociationDirection direction = AssociationDirection.Normal;
				if (config.AllowArbitraryAssociations)
				{
					direction = AssociationDirection.Both;
				}
				else if (config.RequireReversedAssociations)
				{
					direction = AssociationDirection.Reversed;
				}

				foreach (var association in GetAssociations(true, direction, config.AllowedAssociationTypes, true))
				{
					IEntity otherSideEntity = association.OtherSide(this);

					if (otherSideEntity != null)
					{
						Node node = EntityNodeUtils.CreateAssociationNode(association);

						list.Add(node);

						// The associated config, when set, applies below the association;
						// otherwise the same config is reused.
						MemberTreeConfig nextConfig = config.AssociatedConfig ?? config;
						EntityNodeUtils.AddChildNodesLazy(node, null, pathSoFar, targetPath,
							() => GetAssociationMemberTree(nextConfig, pathSoFar, association, otherSideEntity, targetPath).ToList());
					}
				}
			}
			return list;
		}

		private IEnumerable<INode> GetSpecializationSubNodes(MemberTreeConfig nextConfig, EntityPath pathSoFar, IAssociation association, IEntity otherSideEntity, IPath targetPath)
		{
			return EntityNodeUtils.DoWithResolveCache(() =>
			{
				IList<INode> specializationSubNodes = new List<INode>();
				// Index 0 is skipped because SortedSpecializationsIncludingSelf puts the entity
				// itself first; the remaining specializations each get a subtree whose path step
				// names that specialization, and only when there is more than one entry.
				List<IEntity> specializations = otherSideEntity.SortedSpecializationsIncludingSelf();
				if (specializations.Count > 1)
				{
					for (int i = 1; i < specializations.Count; i++)
					{
						IEntity specialization = specializations[i];
						EntityPath extendedPath = pathSoFar.AddStep(new EntityPathStep(association.Identifier, specialization.Identifier));
						// Following a ReferenceSet association is passed on as
						// followedAReferenceSet, which limits further association steps in the
						// subtree.
						specializationSubNodes.Add(specialization.GetMemberTree(nextConfig, extendedPath, association.Type == AssociationType.ReferenceSet, targetPath));
					}
				}

				return specializationSubNodes;
			});
		}

		private IEnumerable<INode> GetAssociationMemberTree(MemberTreeConfig nextConfig, EntityPath pathSoFar, IAssociation association, IEntity otherSideEntity, IPath targetPath)
		{
			EntityPath extendedPath = pathSoFar.AddStep(new EntityPathStep(association.Identifier, otherSideEntity.Identifier));
			// The other side's own subtree is always yielded first; a specialization group node
			// follows only when EntityNodeUtils returns one.
			yield return otherSideEntity.GetMemberTree(nextConfig, extendedPath, association.Type == AssociationType.ReferenceSet, targetPath);

			var specializationSubNodes = EntityNodeUtils.AddSpecializationChildNodesLazy(this, otherSideEntity, association, pathSoFar, targetPath, () => GetSpecializationSubNodes(nextConfig, pathSoFar, association, otherSideEntity, targetPath).ToList().ToList());
			if (specializationSubNodes.HasValue)
			{
				yield return specializationSubNodes.Value;
			}
		}

		public void SetGeneralization(IEntity generalization)
		{
			// Converts the entity to its identifier with Apply and delegates to the identifier
			// overload.
			SetGeneralization(generalization.Apply(e => e.Identifier));
		}

		public void SetGeneralization(EntityIdentifier generalizationId)
		{
			GeneralizationBase newGeneralizationBase = null;

			// A null identifier replaces a Generalization with a new NoGeneralization; a non-null
			// identifier different from the current one creates a new Generalization. A null
			// identifier on a NoGeneralization base, or the same identifier, changes nothing.
			if (generalizationId == null && GeneralizationBase is Generalization)
			{
				newGeneralizationBase = new NoGeneralization(this);
			}
			else if (generalizationId != null && GeneralizationBase.GeneralizationId != generalizationId)
			{
				newGeneralizationBase = new Generalization(this, generalizationId);
			}

			if (newGeneralizationBase != null)
			{
				// When leaving a NoGeneralization base, its created and changed date attributes
				// are first removed from this entity's indexes, deleting indexes that become
				// empty.
				NoGeneralization noGeneralization = GeneralizationBase as NoGeneralization;
				if (noGeneralization != null)
				{
					Attr createdDate = noGeneralization.GetCreatedDateAttr();
					if (createdDate != null)
					{
						RemoveAttributeFromIndexes(createdDate);
					}
					Attr changedDate = noGeneralization.GetChangedDateAttr();
					if (changedDate != null)
					{
						RemoveAttributeFromIndexes(changedDate);
					}
				}

				GeneralizationBase = newGeneralizationBase;
			}
		}

		public void SetPersistable(bool persistable)
		{
			NoGeneralization noGeneralization = GeneralizationBase as NoGeneralization;
			// Persistable is stored on the NoGeneralization base, so the precondition fails for an
			// entity that has a generalization.
			Validate.Precondition(noGeneralization != null, "cannot set persistable if entity has a generalization");
			noGeneralization.PersistableStorage = persistable;
		}

		Identifier IIdentifiable.Identifier => Identifier;

		[ModelProperty("MaybeGeneralization", RetentionType.EXTRA, SdkName = "generalization", IsPublic = true)]
		public GeneralizationBase GeneralizationBase
		{
			get
			{
				return _generalizationBase.Value;
			}
			set
			{
				// The base can never be null; the setter also points the new base's Container back
				// at this entity.
				if (value == null)
					throw new ArgumentNullException("value");
				_generalizationBase.Value = value;
				value.Container = this;
			}
		}

		IEntity IAccessRuleContainer.GetEntity()
		{
			return this;
		}

		bool IAccessRuleContainer.AreAccessRulesEditable
		{
			get { return Capabilities.CanEditAccessRules; }
		}

		bool IAccessRuleContainer.AreAccessRuleXPathConstraintsEditable
		{
			// Editable only when the entity can be edited and its capabilities allow XPath
			// constraints on access rules.
			get { return Capabilities.CanEdit && Capabilities.CanHaveAccessRuleXPathConstraints.Successful; }
		}

		[ModelProperty("Location", RetentionType.NORMAL, SdkName = "location", Mergeable = true)]
		public Location Location
		{
			get { return _location.Value; }
			set { _location.Value = value; }
		}

		[ModelProperty("Documentation", RetentionType.NORMAL, SdkName = "documentation")]
		public string Documentation
		{
			get { return _documentation.Value; }
			set { _documentation.Value = value; }
		}

		internal static IEntity CommonGeneralization(IEntity entity1, IEntity entity2)
		{
			if (entity1 == null || entity2 == null)
			{
				return null;
			}

			// Returns the first entry of entity1's chain, starting with entity1 itself, that also
			// appears in entity2's chain; for C under B under A and D under B the result is B, and
			// with no shared entry it is null.
			var generalizations1 = entity1.GeneralizationsIncludingSelf();
			var generalizations2 = entity2.GeneralizationsIncludingSelf();
			return generalizations1.FirstOrDefault(generalizations2.Contains);
		}

		public bool IsMemberAccessible( IUserRole userRole, Identifier memberId, bool write )
		{
			var associationId = memberId as AssociationIdentifier;
			// System associations and attributes of the system user entity are readable and never
			// writable, whatever the access rules say.
			if ( associationId != null && systemAssociations.Contains( associationId ) )
			{
				return !write;
			}
			var attributeId = memberId as AttributeIdentifier;
			if ( attributeId != null )
			{
				if ( SystemModule.UserId.Equals( attributeId.ParentId ) )
				{
					return !write;
				}
				// Created and changed date attributes are never writable and are readable only if
				// some rule shares a module role with the user.
				if ( attributeId.Name == CREATED_DATE_ATTRIBUTE_NAME || attributeId.Name == CHANGED_DATE_ATTRIBUTE_NAME )
				{
					return !write && AccessRules.Any( rule => rule.ModuleRoleIds.OverlapsWith( userRole.ModuleRoleIds ) );
				}
			}

			// Any other member needs a rule sharing a module role with the user that grants this
			// member a right compared with >= against ReadWrite for writes or ReadOnly for reads.
			var access = write ? MemberAccessRights.ReadWrite : MemberAccessRights.ReadOnly;
			return AccessRules.Any( rule => rule.ModuleRoleIds.OverlapsWith( userRole.ModuleRoleIds ) && rule.MemberAccesses.Any( a => a.MemberId.Equals( memberId ) && a.AccessRights >= access ) );
		}

		public bool IsCreateAllowed( IUserRole userRole )
		{
			// Creation is allowed when any rule sharing a module role with the user has
			// AllowCreate set.
			return AccessRules.Any( rule => rule.ModuleRoleIds.OverlapsWith( userRole.ModuleRoleIds ) && rule.AllowCreate );
		}

		public void MoveValidationRuleDown(ValidationRule validationRule)
		{
			// Each call wraps validationRules in a new SimpleUndoAwareList for the move; it does
			// not go through UndoManager.Do.
			new SimpleUndoAwareList<ValidationRule>(validationRules).MoveDown(validationRule);
		}

		public void MoveValidationRuleUp(ValidationRule validationRule)
		{
			new SimpleUndoAwareList<ValidationRule>(validationRules).MoveUp(validationRule);
		}

		/// <summary>
		/// Gets or sets the image to display along with this entity.
		/// </summary>
		[ModelProperty("Image", RetentionType.EXTRA, SdkName = "image", Optional = true)]
		public ImageIdentifier ImageId
		{
			get { return _imageId.Value; }
			set { _imageId.Value = value; }
		}

		public void CollectUsages(UsagesInfo usages)
		{
			// Records the image identifier as a usage of this entity under the property label
			// Image.
			usages.AddUsage(this, ImageId, "Image");
		}


		public override string GetHelpPageName()
		{
			// Returns a fixed help page name for every entity.
			return "entities";
		}
	}
}
