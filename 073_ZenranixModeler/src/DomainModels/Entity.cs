/*
 * Defines the domain-model entity as an undo-aware document object, holding its stored properties,
 * its child collections (attributes, validation rules, event handlers, indexes, access rules) and
 * its generalization. Inherited members and associations are gathered by walking the
 * generalization chain, with a visited set that stops any cycle. Associations are found by
 * scanning the own domain model and the cross associations of every module in the project, and
 * that result goes through ResolveCache. Most edits run inside UndoManager.Do, and attribute
 * additions or deletions also call UpdateSecurity on the container. Check reports naming, index,
 * rule, access-rule, ownership and protected-module problems, and GetMemberTree builds a lazily
 * expanded tree of attributes, associations and specializations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.DomainModels.Capabilities;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using static Zenranix.Modeler.Internationalization.Localizations;
using Description = Zenranix.Modeler.Utility.Description;
using ISchemaEntity = Zenranix.Modeler.Integration.DataContract.Schema.IEntity;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;
using Index = Zenranix.Modeler.DomainModels.Index;

#nullable enable
namespace Zenranix.Modeler.DomainModels
{
    [SelectableElement]
    [ModelClass("DomainModels", "EntityImpl", SdkName = "DomainModels$Entity", OldQualifiedNames = ["DomainModels$Entity"], IndependentProperties = true)]
    public sealed class Entity : DocumentObject<IDomainModel>, IEntity, IHasUsages
    {
        /// <summary>
        /// Attribute names that IsMemberAccessible matches by name alone, whatever entity the
        /// identifier's parent is.
        /// </summary>
        public const string CREATED_DATE_ATTRIBUTE_NAME = "createdDate";
        public const string CHANGED_DATE_ATTRIBUTE_NAME = "changedDate";
        /// <summary>
        /// Member name reserved when optimistic locking is enabled; CheckDuplicateMemberNames
        /// reports any own attribute or association that uses it.
        /// </summary>
        public const string OPTIMISTIC_LOCKING_VERSION = "MxObjectVersion";
        public const string DEFAULT_NAME = "";
        public const string DEFAULT_DOCUMENTATION = "";
        public const ExportLevel DEFAULT_EXPORT_LEVEL = ExportLevel.Hidden;

        /// <summary>
        /// Convenience constructor that places the new entity at an empty location.
        /// </summary>
        public Entity(IDomainModel container, string name) : this(container, name, Location.Empty)
        {
        }

        /// <summary>
        /// Builds an entity with the empty default name; no code in this class calls it, and the
        /// attribute marks it as used implicitly.
        /// </summary>
        [UsedImplicitly]
        private Entity(IDomainModel container) : this(container, DEFAULT_NAME, Location.Empty)
        {
        }

        /// <summary>
        /// Every entity starts with a fresh storage GUID, empty documentation, no image, no source,
        /// Hidden export level, empty member lists and a NoGeneralization that points back at this
        /// entity.
        /// </summary>
        public Entity(IDomainModel container, string name, Location location) : base(container)
        {
            this.name = name;
            // A new GUID is drawn on each construction, so two entities built with the same name
            // still get distinct storage identifiers.
            dataStorageGuid = Guid.NewGuid();
            _location = new UndoAware<Location>(this, location);
            _documentation = new UndoAware<string>(this, DEFAULT_DOCUMENTATION, false);
            // The generalization slot never starts null; GeneralizationStorage rejects null later,
            // so code reading GeneralizationBase can always dereference it.
            _generalizationBase = new UndoAware<GeneralizationBase>(this, new NoGeneralization(this), false);
            this.attributes = new UndoAwareList<Attr>(this);
            this.validationRules = new UndoAwareList<ValidationRule>(this);
            this.eventHandlers = new UndoAwareList<EventHandler>(this);
            this.indexes = new UndoAwareList<Index>(this);
            this.accessRules = new UndoAwareList<AccessRule>(this);
            _imageId = new UndoAware<ImageIdentifier?>(this, null, false);
            _imageData = new UndoAware<byte[]>(this, new byte[0], false);
            _source = new UndoAware<EntitySource?>(this, null, false);
            _exportLevel = new UndoAware<ExportLevel>(this, ExportLevel.Hidden, false);
        }

        /// <summary>
        /// Naming rules shared by all entities; Check and Rename both pass it on so the same length
        /// rule applies in both places.
        /// </summary>
        public static NameConfig NameConfig { get; } = NameConfig.StrictMaxLength255;

        /// <summary>
        /// These three services are resolved once, on first use, through the service locator and
        /// then shared by every entity instance.
        /// </summary>
        private static readonly Lazy<IIconManager> iconManager = new(DIContainer.ServiceLocator.ObsoleteResolve<IIconManager>);
        private static readonly Lazy<IUsagesProvider> usagesProvider = new(DIContainer.ServiceLocator.ObsoleteResolve<IUsagesProvider>);
        private static readonly Lazy<IRenamer> _renamer = new(DIContainer.ServiceLocator.ObsoleteResolve<IRenamer>);

        // Storage properties

        [ModelProperty("Name", retention: RetentionType.Stored, SdkName = "name", IsPublic = true)]
        public string Name
        {
            // Name is a plain field rather than an UndoAware wrapper, so assigning it records no
            // undo step; Rename supplies its own undo closure instead.
            get => name;
            set => name = value;
        }
        private string name;

        [ModelProperty("GUID", retention: RetentionType.StoredUnmodifiable, SdkName = "dataStorageGuid", IsIdentifier = true)]
        public Guid DataStorageGuid
        {
            get => dataStorageGuid;
            set => dataStorageGuid = value;
        }
        /// <summary>
        /// Set in the constructor to a new GUID and exposed as the identifier property of the
        /// stored model.
        /// </summary>
        private Guid dataStorageGuid;

        [ModelProperty("Location", retention: RetentionType.Stored, SdkName = "location", Mergeable = true, IsPublic = true)]
        public Location Location
        {
            get => this._location.Value;
            set => this._location.Value = value;
        }

        /// <summary>
        /// Location and the other UndoAware fields route every assignment through the undo system
        /// of this document object.
        /// </summary>
        private readonly UndoAware<Location> _location;

        [ModelProperty("Documentation", retention: RetentionType.Stored, SdkName = "documentation", IsPublic = true)]
        public string? Documentation
        {
            get => this._documentation.Value;
            set => this._documentation.Value = value;
        }
        private readonly UndoAware<string?> _documentation;

        [ModelProperty("MaybeGeneralization", retention: RetentionType.StoredUnmodifiable, SdkName = "generalization", IsPublic = true)]
        private GeneralizationBase GeneralizationStorage
        {
            get => this._generalizationBase.Value;
            set
            {
                // Null is rejected so that HasGeneralization, Persistable and the collect methods,
                // which all dereference this value, keep working.
                if (value is null) throw new ArgumentNullException(nameof(value));
                this._generalizationBase.Value = value;
                // The new generalization object is re-parented to this entity after it is stored,
                // so it can reach back to its owner.
                value.Container = this;
            }
        }
        private readonly UndoAware<GeneralizationBase> _generalizationBase;

        [ModelProperty("Attributes", retention: RetentionType.StoredUnmodifiable, SdkName = "attributes", Mergeable = true, IsPublic = true)]
        private IList<Attr> AttributesStorage => attributes;

        private UndoAwareList<Attr> attributes;

        [ModelProperty("ValidationRules", retention: RetentionType.StoredUnmodifiable, SdkName = "validationRules", Mergeable = true)]
        private IList<ValidationRule> ValidationRulesStorage => validationRules;

        private UndoAwareList<ValidationRule> validationRules;

        [ModelProperty("Events", retention: RetentionType.StoredUnmodifiable, SdkName = "eventHandlers", Mergeable = true)]
        private IList<EventHandler> EventHandlersStorage => eventHandlers;

        private UndoAwareList<EventHandler> eventHandlers;

        [ModelProperty("Indexes", retention: RetentionType.StoredUnmodifiable, SdkName = "indexes", Mergeable = true)]
        private IList<Index> IndexesStorage => indexes;

        private UndoAwareList<Index> indexes;

        [ModelProperty("AccessRules", retention: RetentionType.StoredUnmodifiable, SdkName = "accessRules", Mergeable = true)]
        public IList<AccessRule> AccessRules => accessRules;

        private UndoAwareList<AccessRule> accessRules;

        [ModelProperty("Image", retention: RetentionType.StoredUnmodifiable, SdkName = "image", Optional = true)]
        public ImageIdentifier? ImageId
        {
            get => this._imageId.Value;
            set => this._imageId.Value = value;
        }
        private readonly UndoAware<ImageIdentifier?> _imageId;

        [ModelProperty("ImageData", retention: RetentionType.Stored, SdkName = "imageData")]
        public byte[] ImageData
        {
            get => this._imageData.Value;
            set => this._imageData.Value = value;
        }
        private readonly UndoAware<byte[]> _imageData;

        [ModelProperty("Source", retention: RetentionType.StoredUnmodifiable, SdkName = "source", IsPublic = true, Optional = true)]
        public EntitySource? Source
        {
            get => this._source.Value;
            set
            {
                this._source.Value = value;
                // Only a non-null source gets its container set; assigning null just clears the
                // stored value.
                if (value is not null) value.Container = this;
            }
        }
        private readonly UndoAware<EntitySource?> _source;

        // Computed property, supports SDK

        [ModelProperty("QualifiedName", retention: RetentionType.NonModifiable, SdkName = "qualifiedName")]
        private string QualifiedName => GetQualifiedName();

        [ModelProperty("UnqualifiedName", retention: RetentionType.NonModifiable, SdkName = "unqualifiedName")]
        private string UnqualifiedName => GetUnqualifiedName();

        /// <summary>
        /// QualifiedName, FullName and ToString all produce the same string, built from the module
        /// identifier and the current name.
        /// </summary>
        private string GetQualifiedName()
        {
            return Identifier.ToString();
        }

        private string GetUnqualifiedName()
        {
            return this.Name;
        }

        [UINameProperty]
        public string FullName => Identifier.ToString();

        /// <summary>
        /// Exposes the raw attribute list as a read-only sequence; changes must go through
        /// AddAttribute, DeleteAttribute and the move methods.
        /// </summary>
        public IEnumerable<IAttr> Attributes => this.attributes;

        /// <summary>
        /// Returned through WrapWithDo on each access, unlike Attributes, which hands out the bare
        /// list.
        /// </summary>
        public IList<ValidationRule> ValidationRules => this.validationRules.WrapWithDo();

        public IList<EventHandler> EventHandlers => this.eventHandlers.WrapWithDo();

        public IList<Index> Indexes => this.indexes.WrapWithDo();

        // Computed property, does not support SDK

        public EntityIdentifier Identifier => new(GetModule().Identifier, this.Name);

        /// <summary>
        /// True only for a real Generalization; a NoGeneralization, which is the initial state,
        /// gives false.
        /// </summary>
        public bool HasGeneralization => this.GeneralizationBase is Generalization;

        /// <summary>Gets the parent entity in a generalization relation.</summary>
        /// <remarks>Same as <see cref="GeneralizationBase"/>.Generalization.</remarks>
        public IEntity? Generalization => this.GeneralizationBase.Generalization;

        /// <summary>Gets the identifier of the parent entity in a generalization relation.</summary>
        /// <remarks>Same as <see cref="GeneralizationBase"/>.GeneralizationId.</remarks>
        public EntityIdentifier? GeneralizationId => this.GeneralizationBase.GeneralizationId;

        /// <summary>Gets whether instances of this entity may exist in the database.</summary>
        /// <remarks>When an entity has a generalization relation with another entity, the database
        /// table corresponding to this entity already exists in the database, namely through the
        /// other entity. Therefore instances of such an entity need not be stored inside this
        /// specific table. Hence, no table for this entity needs to exists either. This is
        /// signified by this property.</remarks>
        public bool Persistable => this.GeneralizationBase.Persistable;

        /// <summary>
        /// Remote and view entities are told apart only by the runtime type of Source; with no
        /// source both flags are false.
        /// </summary>
        public bool IsRemote => Source is RemoteEntitySource;

        public bool IsViewEntity => Source is ViewEntitySource;

        /// <summary>
        /// Requires a remote source whose schema entity is streamable plus exactly one own
        /// attribute of binary type; for example two binary attributes give false, and inherited
        /// attributes are not counted.
        /// </summary>
        public bool IsRemoteFileEntity => Source is RemoteEntitySource { SchemaEntity.Streamable: true } remoteEntitySource &&
                                          attributes.Count(attr => attr.Type is BinaryAttributeType) == 1;

        public IEntityCapabilities Capabilities => EntityCapabilities.For(this);

        /// <summary>
        /// Null unless Source is a RemoteEntitySource.
        /// </summary>
        public ISchemaEntity? SchemaEntity => (this.Source as RemoteEntitySource)?.SchemaEntity;

        public ExportLevel ExportLevel
        {
            // The stored level is reported only when the module's export level is Protected; in
            // any other module, or when GetModule returns null so the comparison fails, the getter
            // yields Hidden while the setter still stores the value given.
            get => (GetModule()?.ModuleSettings.ExportLevel == ModuleExportLevel.Protected) ? ExportLevelStorage : ExportLevel.Hidden;
            set => ExportLevelStorage = value;
        }
        private readonly UndoAware<ExportLevel> _exportLevel;
        /// <summary>
        /// Backing property for ExportLevel; it holds whatever was set even when the public getter
        /// masks it as Hidden.
        /// </summary>
        [ModelProperty("ExportLevel", retention: RetentionType.Stored, SdkName = "exportLevel")]
        private ExportLevel ExportLevelStorage
        {
            get => this._exportLevel.Value;
            set => this._exportLevel.Value = value;
        }

        // Operations

        public GeneralizationBase GeneralizationBase
        {
            get => GeneralizationStorage;
            set
            {
                // The cleanup runs only on a real change; assigning the current object again skips
                // it but still passes through GeneralizationStorage below.
                if (value != GeneralizationStorage)
                {
                    // The value has changed, so the date attributes of the current generalization should be removed from the indexes.
                    if (this.GeneralizationStorage is NoGeneralization noGeneralization)
                    {   
                        // Remove possibly existing createdDate and/or changedDate attributes from the indexes
                        var createdDateAttr = noGeneralization.GetCreatedDateAttr();
                        // The created and changed date attributes belong to the old
                        // NoGeneralization, so any index still listing them would point at
                        // attributes that leave the entity along with it.
                        if (createdDateAttr is not null) RemoveAttributeFromIndexes(createdDateAttr);
                        var changedDateAttr = noGeneralization.GetChangedDateAttr();
                        if (changedDateAttr is not null) RemoveAttributeFromIndexes(changedDateAttr);
                    }
                }
                // Storing last means the index cleanup above still sees the old NoGeneralization
                // and its date attributes.
                GeneralizationStorage = value;
            }
        }

        /// <summary>Lists the attributes of this entity.</summary>
        /// <param name="includeInherited">Include attributes inherited from generalizations.</param>
        /// <param name="includeSelf">Include this entity's attributes.</param>
        /// <param name="includeSystem">Include the system attributes from the system entity.</param>
        public List<IAttr> GetAttributes(bool includeInherited = true, bool includeSelf = true, bool includeSystem = false)
        {
            // Each call starts a fresh visited set, so separate calls never share cycle state.
            var result = new List<IAttr>();
            CollectAttributes(includeInherited, includeSelf, includeSystem, new HashSet<IEntity>(), result);
            return result;
        }

        /// <summary>
        /// Adds own attributes first, then lets the generalization object append inherited and
        /// system ones, so the result runs from this entity outward.
        /// </summary>
        public void CollectAttributes(bool includeInherited, bool includeSelf, bool includeSystem, HashSet<IEntity> beenThere, List<IAttr> result)
        {
            // Guards against generalization cycles: an entity already visited adds nothing, and
            // the walk ends there.
            if (beenThere.Contains(this)) return;
            beenThere.Add(this);
            // With includeSelf false the own attributes are skipped, but the walk still goes on to
            // the generalization.
            if (includeSelf)
            {
                foreach (var a in this.attributes)
                    result.Add(a);
            }
            // Whether inherited or system attributes get added is decided by the
            // GeneralizationBase object, which receives the flags and the shared visited set.
            GeneralizationBase.CollectAttributes(includeInherited, includeSystem, beenThere, result);
        }

        /// <summary>
        /// The date attributes are only reachable through a NoGeneralization; an entity with a
        /// generalization returns null here.
        /// </summary>
        internal Attr? GetCreatedDateAttr()
        {
            return this.GeneralizationBase is NoGeneralization noGeneralization 
                ? noGeneralization.GetCreatedDateAttr() 
                : null;
        }

        internal Attr? GetChangedDateAttr()
        {
            return this.GeneralizationBase is NoGeneralization noGeneralization ? noGeneralization.GetChangedDateAttr() : null;
    }

    /// <summary>Create a new attribute with default properties.</summary>
    /// <param name="attributeName">Name of the new attribute.</param>
    /// <param name="attributeType">Type of the new attribute.</param>
    /// <exception cref="ArgumentException">If another attribute with the same name already exists.</exception>
    public IAttr AddAttribute(string attributeName, IAttributeType attributeType)
    {
        // New attributes start with Hidden export level and then go through the appending overload
        // below.
        var attribute = new Attr(this, attributeName, attributeType, ExportLevel.Hidden);
        AddAttribute(attribute);
        return attribute;
    }

        /// <summary>
        /// Sets the attribute's container before inserting it and refreshes security afterwards;
        /// the container is skipped when null.
        /// </summary>
        public void AddAttribute(Attr attribute, int index = -1)
        {
            attribute.Container = this;
            // An index of -1 appends; any other value is passed to Insert, so it must be a valid
            // position in the current list.
            if (index == -1)
                attributes.Add(attribute);
            else
                attributes.Insert(index, attribute);
            Container?.UpdateSecurity();
        }

        // This method is only intended to be used by the connector for domain model expansion.
        // Most importantly, it will NOT update security, such that we do not get an updated hash after
        // updating a model. That way, if the connection settings is set to update security, the model
        // will get a new hash through the security update.
        public void UnsafeAddAttribute(Attr attribute)
        {
            attribute.Container = this;
            attributes.Add(attribute);
        }

        /// <summary>
        /// Each move is a single undo step; the attribute list decides what happens at the top or
        /// bottom end.
        /// </summary>
        public void MoveAttributeUp(Attr attribute) =>
            UndoManager.Do(this, "move attribute up", () => this.attributes.MoveUp(attribute));

        public void MoveAttributeDown(Attr attribute) =>
            UndoManager.Do(this, "move attribute down", () => this.attributes.MoveDown(attribute));

        /// <summary>
        /// Moves straight on the undo-aware list without an UndoManager.Do label of its own.
        /// </summary>
        public void MoveAttributeToIndex(Attr attribute, int index)
        {
            this.attributes.MoveToIndex(attribute, index);
        }

        /// <summary>
        /// The undo label is localized with the attribute's type and name, and the whole deletion
        /// with its cleanup forms one undo step.
        /// </summary>
        public void DeleteAttribute(Attr attribute) =>
            UndoManager.Do(attribute, "delete {0}".I18n(Zenranix.Modeler.Utility.Description.TypeAndName(attribute)), () => { DeleteAttributeWithoutUndo(attribute); });

        /// <summary>
        /// Order: drop the attribute, then its validation rules, then its index entries, then
        /// refresh security, so no rule or index is left pointing at a missing attribute.
        /// </summary>
        private void DeleteAttributeWithoutUndo(Attr attribute)
        {
            attributes.Remove(attribute);
            RemoveRulesOfAttribute(attribute);
            RemoveAttributeFromIndexes(attribute);
            Container.UpdateSecurity();
        }

        public void ClearAttributes()
        {
            attributes.Clear();
        }

        /// <summary>
        /// The provider gets the current attribute names; unless name capture is allowed it also
        /// gets a factory that turns each candidate into an attribute identifier on this entity, so
        /// the candidate can be checked against the project.
        /// </summary>
        public string GetUniqueAttributeName(string prefix = "Attribute", bool allowNameCapture = false) => usagesProvider.Value.GetUniqueName(GetProject(), prefix, attributes.Select(a => a.Name), allowNameCapture ? null : n => new AttributeIdentifier(Identifier, n));
        /// <summary>
        /// For the Default owner only this entity must be able to own the link; for any other owner
        /// the check is also run with the roles swapped.
        /// </summary>
        public bool CanAddAssociation(IEntity toEntity, AssociationOwner owner)
        {
            bool CanAddNewAssociation(IEntity from, IEntity to)
            {
                // Both sides are checked: the owner must not be remote and must be able to add and
                // own the association, and the target must accept being associated.
                return !from.IsRemote
                       && from.Capabilities.CanAddAssociations
                       && from.Capabilities.CanOwnAssociation(to).Successful
                       && to.Capabilities.CanBeAssociated;
            }

            return CanAddNewAssociation(this, toEntity)
                   && (owner == AssociationOwner.Default || CanAddNewAssociation(toEntity, this));
        }

        public AbstractAssociation AddAssociation(IEntity child, bool allowNameCapture = false)
        {
            // The container derives a unique name from both entity names before the overload below
            // creates the association.
            var name = this.Container.GetUniqueAssociationName(this.Name, child.Name, allowNameCapture);
            return AddAssociation(child, name);
        }

        public AbstractAssociation AddAssociation(IEntity child, string associationName)
        {
            AbstractAssociation association;
            // Entities in the same domain model get a direct Association; otherwise a
            // CrossAssociation is created that refers to the child only by identifier.
            if (child.Container == this.Container)
            {
                // Defaults: a Reference association owned by the parent, keeping references on
                // both sides when deleted, with empty documentation, no source, Hidden export and
                // empty connection points.
                var newAssociation = new Association(
                    this.Container,
                    associationName,
                    Guid.NewGuid(),
                    type: AssociationType.Reference,
                    owner: AssociationOwner.Default,
                    deleteBehavior: new AssociationDeleteBehavior(null, DeletingBehavior.DeleteMeButKeepReferences,
                        DeletingBehavior.DeleteMeButKeepReferences, true),
                    parent: this,
                    documentation: "",
                    source: null,
                    exportLevel: ExportLevel.Hidden,
                    child: (Entity)child,
                    parentConnection: Location.Empty,
                    childConnection: Location.Empty);
                this.Container.AddAssociation(newAssociation);
                association = newAssociation;
            }
            else
            {
                // Cross associations use the same defaults but cannot hold the child object, so
                // they store childId instead.
                var newCross = new CrossAssociation(
                    this.Container,
                    associationName,
                    Guid.NewGuid(),
                    type: AssociationType.Reference,
                    owner: AssociationOwner.Default,
                    deleteBehavior: new AssociationDeleteBehavior(null, DeletingBehavior.DeleteMeButKeepReferences,
                        DeletingBehavior.DeleteMeButKeepReferences, true),
                    parent: this,
                    documentation: "",
                    source: null,
                    exportLevel: ExportLevel.Hidden,
                    childId: child.Identifier);

                // The cross association is kept in the parent's domain model, which is why
                // GetAllAssociationsUncached scans every module's cross associations to find those
                // whose child is this entity.
                this.Container.AddCrossAssociation(newCross);

                association = newCross;
            }

            return association;
        }

        public List<IAssociation> GetAssociations
            (bool includeInherited = true,
                AssociationDirection direction = AssociationDirection.Normal,
                AllowedAssociationType allowedTypes = AllowedAssociationType.All,
                bool includeSystem = false, 
                bool includeNonNavigable = false)
        {
            var result = new List<IAssociation>();
            // Like GetAttributes, a fresh visited set keeps each call independent and protects
            // against generalization cycles.
            CollectAssociations(includeInherited, direction, allowedTypes, includeSystem, includeNonNavigable, new HashSet<IEntity>(), result);
            return result;
        }

        /// <summary>
        /// Filters this entity's associations by type, direction and navigability, then lets the
        /// generalization object continue the walk for inherited ones, skipping duplicates along
        /// the way.
        /// </summary>
        public void CollectAssociations
            (bool includeInherited,
                AssociationDirection direction,
                AllowedAssociationType allowedTypes,
                bool includeSystem,
                bool includeNonNavigable,
                HashSet<IEntity> beenThere,
                List<IAssociation> result)
        {
            // An entity already visited in this walk contributes nothing, which ends a cycle in
            // the generalization chain.
            if (beenThere.Contains(this)) 
                return;
            beenThere.Add(this);
            foreach (var assoc in GetAllAssociations())
            {
                // A Reference association needs the Reference flag and any other type needs
                // ReferenceSet, so allowedTypes must carry the matching flag.
                if (allowedTypes.HasFlag(assoc.Type == AssociationType.Reference ? AllowedAssociationType.Reference : AllowedAssociationType.ReferenceSet))
                {
                    // Normal keeps associations where this is the parent or where both sides own;
                    // Both keeps every association; Reversed keeps only those where this is the
                    // child and the owner is Default.
                    if (direction == AssociationDirection.Normal ? assoc.Parent == this || assoc.Owner == AssociationOwner.Both : (direction != AssociationDirection.Reversed || assoc.ChildEntity == this && assoc.Owner == AssociationOwner.Default))
                    {
                        // An association navigable only from parent to child is dropped unless
                        // this entity or one of its generalizations is the parent, or
                        // non-navigable ones were asked for.
                        if (includeNonNavigable || assoc.Capabilities.Navigability != Navigability.ParentToChild || IsParentOf(assoc))
                        {
                            // Contains is used because the same association can come up again
                            // while walking the generalization chain.
                            if (!result.Contains(assoc))
                                result.Add(assoc);
                        }
                    }
                }
            }
            // Inherited associations are appended after this entity's own, using the same filters
            // and visited set.
            GeneralizationBase.CollectAssociations(includeInherited, direction, allowedTypes, includeSystem, includeNonNavigable, beenThere, result);
        }

        /// <summary>
        /// The lookup goes through ResolveCache, with the uncached scan as the way to compute a
        /// missing entry.
        /// </summary>
        private IEnumerable<IAssociation> GetAllAssociations() => ResolveCache.Instance.GetAllAssociations(this, GetAllAssociationsUncached);

        /// <summary>
        /// Lazy scan: first associations in the own domain model that touch this entity, then cross
        /// associations from every module where this is the parent or the stored child identifier
        /// matches.
        /// </summary>
        private IEnumerable<AbstractAssociation> GetAllAssociationsUncached()
        {
            // Every entry of Associations is cast to Association, so an entry of another type
            // would throw an InvalidCastException here.
            foreach (var assoc in Container.Associations.Cast<Association>())
                if (assoc.Child == this || assoc.Parent == this)
                    yield return assoc;

            // The identifier is computed once before the loops, because cross associations are
            // matched on ChildId rather than on an object reference.
            var me = Identifier;
            foreach (var module in GetProject().GetModules(ModuleTypeFilter.All))
                foreach (var cross in module.DomainModel.CrossAssociations.Cast<CrossAssociation>())
                    if (cross.Parent == this || cross.ChildId.Equals(me))
                        yield return cross;
        }

        #region Associations

        /// <summary>Returns whether this entity is the parent of the association.</summary>
        public bool IsParentOf(IAssociation assoc, bool includeGeneralizations = true)
        {
            // With generalizations included, a specialization of the parent also counts, e.g. when
            // the parent is A and this is B with B→A; without them only identity counts.
            return includeGeneralizations ? IsSpecializationOf(assoc.Parent) : this == assoc.Parent;
        }

        /// <summary>Returns whether this entity is a child of the association.</summary>
        public bool IsChildOf(IAssociation assoc, bool includeGeneralization = true)
        {
            return includeGeneralization ? IsSpecializationOf(assoc.ChildEntity) : (this == assoc.ChildEntity);
        }

        /// <summary>Returns whether this entity is an owner of the association.</summary>
        public bool IsOwnerOf(IAssociation assoc, bool includeGeneralizations = true)
        {
            // With owner Both either end is an owner; for any other owner value only the parent
            // side is.
            return assoc.Owner != AssociationOwner.Both
                ? IsParentOf(assoc, includeGeneralizations)
                : IsParentOf(assoc, includeGeneralizations) || IsChildOf(assoc, includeGeneralizations);
        }

        /// <summary>
        /// Only the own domain model is scanned and only exact parent identity is tested, so
        /// inherited associations and cross associations in other modules are left out.
        /// </summary>
        public IEnumerable<IAssociation> GetDirectlyParentedAssociations()
        {
            foreach (var a in Container.Associations)
                if (a.Parent == this) yield return a;
            foreach (var a in Container.CrossAssociations)
                if (a.Parent == this) yield return a;
        }
        #endregion

        /// <summary>
        /// The rule is added and re-parented to this entity inside the same undo step.
        /// </summary>
        public void AddValidationRule(ValidationRule rule) =>
            UndoManager.Do(this, "add validation rule", () => { this.validationRules.Add(rule); rule.Container = this; });

        public void RemoveValidationRule(ValidationRule rule) =>
            UndoManager.Do(this, "delete validation rule", () => { this.validationRules.Remove(rule); });

        /// <summary>
        /// Matching rules are gathered into a separate list first so the rule list is not changed
        /// while it is being enumerated.
        /// </summary>
        private void RemoveRulesOfAttribute(Attr attr)
        {
            var removeRules = new List<ValidationRule>();
            var id = attr.Identifier;
            foreach (var rule in this.validationRules)
                if (rule.AttributeId.Equals(id))
                    removeRules.Add(rule);
            foreach (var rule in removeRules)
                validationRules.Remove(rule);
        }

        public void AddEventHandler(EventHandler eventHandler) =>
            UndoManager.Do(this, "add event handler", () => { this.eventHandlers.Add(eventHandler); });

        public void RemoveEventHandler(EventHandler eventHandler) =>
            UndoManager.Do(this, "remove event handler", () => { this.eventHandlers.Remove(eventHandler); });

        /// <summary>
        /// Null throws ArgumentNullException and an index with no indexed attributes throws
        /// ArgumentException, both before anything is recorded for undo.
        /// </summary>
        public void AddIndex(Index index)
        {
            if (index is null)
                throw new ArgumentNullException(nameof(index));
            if (index.IndexedAttributes.Count == 0)
                throw new ArgumentException("The index cannot be empty.");

            UndoManager.Do(this, "add index", () => { this.indexes.Add(index); });
        }

        public void RemoveIndex(Index index) =>
            UndoManager.Do(this, "delete index", () => { this.indexes.Remove(index); });

        /// <summary>
        /// Strips the attribute from every index that lists it, then drops indexes left with no
        /// indexed attributes; the removals run after the loop so the index list is not changed
        /// while it is enumerated.
        /// </summary>
        public void RemoveAttributeFromIndexes(Attr attribute)
        {
            var toRemove = new List<Index>();
            foreach (var index in indexes)
            {
                if (index.Attributes.Contains(attribute))
                {
                    index.RemoveAttribute(attribute);
                    // For example, removing attribute X from an index on (X) empties it, so it is
                    // dropped, while an index on (X, Y) stays as (Y).
                    if (index.IndexedAttributes.Count == 0)
                        toRemove.Add(index);
                }
            }
            foreach (var index in toRemove)
                indexes.Remove(index);
        }

        public void AddAccessRule(AccessRule accessRule) =>
            UndoManager.Do(this, "add access rule", () => { this.accessRules.Add(accessRule); });

        public void RemoveAccessRule(AccessRule accessRule) =>
            UndoManager.Do(this, "remove access rule", () => { this.accessRules.Remove(accessRule); });

        /// <summary>
        /// All rules are updated inside one undo step, so a single undo reverts the whole batch.
        /// </summary>
        public void UpdateAccessRules() =>
            UndoManager.Do(this, "update access rules", () =>
            {
                foreach (var rule in this.accessRules)
                {
                    rule.UpdateMemberAccesses();
                }
            });

        /// <summary>
        /// An entity with no access rules counts as up to date, since All over an empty sequence is
        /// true.
        /// </summary>
        public bool AreAccessRulesUpToDate()
        {
            return accessRules.All(o => o.AreMemberAccessesUpToDate());
        }

        /// <summary>Returns whether there are other entities that have this entity as their parent in a generalization.</summary>
        public bool HasSpecializations()
        {
            // Scans every entity in every module and stops at the first one whose direct
            // generalization is this entity; deeper specializations are not needed for a true
            // result.
            foreach (var m in GetProject().GetModules(ModuleTypeFilter.All))
            {
                foreach (var entity in m.DomainModel.Entities)
                {
                    if (Equals(entity.GeneralizationBase.Generalization, this)) return true;
                }
            }
            return false;
        }

        public IList<IEntity> GeneralizationsIncludingSelf()
        {
            var result = new List<IEntity>();
            CollectGeneralizationsIncludingSelf(result);
            return result;
        }

        /// <summary>
        /// Appends this entity and then its generalization chain upwards, e.g. C→B→A gives [C, B,
        /// A]; an entity already in the list stops the walk so a cycle ends.
        /// </summary>
        public void CollectGeneralizationsIncludingSelf(List<IEntity> result)
        {
            if (result.Contains(this)) return;
            result.Add(this);
            this.Generalization?.CollectGeneralizationsIncludingSelf(result);
        }

        /// <summary>Returns all entities that directly or indirectly specialize <code>this</code> including <code>this</code>.</summary>
        public List<IEntity> SpecializationsIncludingSelf() => ResolveCache.Instance.GetSpecializationsIncludingSelf(this, SpecializationsIncludingSelfUncached);
        /// <summary>
        /// Collects every entity in the project whose generalization chain contains this one; this
        /// entity is always included because IsSpecializationOf is true for itself.
        /// </summary>
        private List<IEntity> SpecializationsIncludingSelfUncached()
        {
            var result = new List<IEntity>();
            foreach (var m in GetProject().GetModules(ModuleTypeFilter.All))
            {
                foreach (IEntity entity in m.DomainModel.Entities)
                {
                    if (entity.IsSpecializationOf(this)) 
                        result.Add(entity);
                }
            }
            return result;
        }
        
        /// <summary>Returns all entities that directly or indirectly specialize <code>this</code> including <code>this</code>.
        /// Sorts the result by specializations to start at the specializations of <code>this</code>. For example: A->B->C->this.</summary>
        public List<IEntity> SortedSpecializationsIncludingSelf()
        {
            // Orders by depth so shallower entities come first.
            var specializationsIncludingSelf = SpecializationsIncludingSelf();
            // Depth is the length of each entity's generalization chain including itself, e.g.
            // this with no generalization gives 1, a direct specialization 2 and a grandchild 3.
            var resultDict = specializationsIncludingSelf.ToDictionary(e => e, e => e.GeneralizationsIncludingSelf().Count);
            // The list returned by SpecializationsIncludingSelf is sorted in place and then
            // returned.
            specializationsIncludingSelf.Sort((x, y) =>
            {
                var result = resultDict[x] - resultDict[y];
                // Entities of equal depth are ordered by an ordinal comparison of their names, so
                // the order does not depend on culture.
                return result != 0 ? result : string.CompareOrdinal(x.Name, y.Name);
            });
            return specializationsIncludingSelf;
        }

        /// <summary>Returns whether this entity specializes <paramref name="that"/> entity. As a side-effect, also returns true if they are identical.</summary>
        public bool IsSpecializationOf(IEntity that)
        {
            // Builds the generalization chain on every call, so the cost grows with the depth of
            // the hierarchy.
            return this.GeneralizationsIncludingSelf().Contains(that);
        }

        /// <summary>
        /// Writes the name directly, with no renamer, no name check and no undo step.
        /// </summary>
        public void UnsafeRename(string newName) => Name = newName;

        // Operations on entity

        public bool Rename(IRenamer renamer, ActionMode mode, [DoNotLocalize] string? newName, bool confirm = true)
        {
            // The old name is captured before the call so the undo closure can restore it after
            // the renamer has run doRename.
            var oldName = Name;
            return renamer.Rename(
                GetProject(),
                mode,
                this,
                NameConfig,
                Name,
                newName,
                Container.GetExistingNames(),
                doRename: () => name = newName,
                undoRename: () => { name = oldName; },
                confirm: confirm);
        }

        /// <summary>
        /// Same as Rename, but uses the renamer resolved once from the service locator.
        /// </summary>
        public bool ObsoleteRename(ActionMode mode, [DoNotLocalize] string newName, bool confirm = true)
        {
            return Rename(_renamer.Value, mode, newName, confirm);
        }


        public override string ToString()
        {
            return Identifier.ToString();
        }

        /// <summary>
        /// Runs every check in turn, each adding its own problems, and adds the protected-module
        /// checks only in a module whose export level is Protected.
        /// </summary>
        public void Check(IProblems problems)
        {
            problems.CheckName(NameConfig, this, this.Name);
            CheckDuplicateMemberNames(problems);
            CheckIndexes(problems);
            CheckValidationRules(problems);
            CheckAccessRules(problems);
            CheckOwnedAssociations(problems);
            CheckImageIdentifier(problems);

            if (GetModule().ModuleSettings.ExportLevel == ModuleExportLevel.Protected)
            {
                CheckProtectedModuleRequirements(problems);
            }
        }

        /// <summary>
        /// Merges attributes and associations including inherited ones, because a name clash
        /// between an attribute and an association is reported as well.
        /// </summary>
        private void CheckDuplicateMemberNames(IProblems problems)
        {
            var members = new List<IDocumentObject>();
            members.AddRange(GetAttributes());
            members.AddRange(GetAssociations());

            // Anything that is not an Attr is cast to AbstractAssociation to get its name.
            var getName = (IDocumentObject m) => m is Attr attr ? attr.Name : ((AbstractAssociation)m).Name;

            // Each duplicated name yields one error attached to all members that carry it.
            foreach (var pair in members.DuplicatesAsDictionary(getName))
            {
                problems.AddError(ProblemDescriptions.CE0069__DUPLICATE_MEMBER_NAME(pair.Key))
                    .AtMany(pair.Value);
            }

            if (GetProject().Settings.RuntimeSettings.EnableDataStorageOptimisticLocking)
            {
                var documentedMembers = new List<IDocumentedObject>();
                // Only own members are checked here (includeInherited false), so each entity
                // reports its own use of the reserved name once.
                documentedMembers.AddRange(GetAttributes(false));
                documentedMembers.AddRange(GetAssociations(false));
                //check for optimistic locking property instead of SystemEntity.VersionAttributeId because the latter is accessible without setting the property
                foreach (var member in documentedMembers.Where(m => getName(m) == OPTIMISTIC_LOCKING_VERSION))
                {
                    problems.AddError(ProblemDescriptions.CE0069__DUPLICATE_MEMBER_NAME(OPTIMISTIC_LOCKING_VERSION))
                        .At(member);
                }
            }
        }

        private void CheckValidationRules(IProblems problems)
        {
            // A non-persistable entity with rules gets one entity-level error and its rules are
            // not checked one by one; a persistable entity checks each rule.
            if (!this.Persistable)
            {
                if (ValidationRules.Any())
                {
                    problems.AddError(ProblemDescriptions.CE0070__VALIDATIONS_RULES_ARE_NOT_ALLOWED_ON_BECAUSE_IT_NOT_PERSISTABLE(Description.TypeAndName(this)));
                }
            }
            else
            {
                foreach (var rule in validationRules)
                    rule.Check(problems);
            }
        }

        /// <summary>
        /// The two checks are independent, so an entity can get both errors in one pass.
        /// </summary>
        private void CheckIndexes(IProblems problems)
        {
            if (this.indexes.Any() && !Persistable)
            {
                problems.AddError(ProblemDescriptions.CE0071__MAY_NOT_HAVE_INDEXES_BECAUSE_IT_NOT_PERSISTABLE(Description.TypeAndName(this, false)));
            }

            if (HasDuplicateIndexes())
            {
                problems.AddError(ProblemDescriptions.CE0072__DUPLICATE_INDEXES).At(this);
            }
        }

        /// <summary>
        /// Compares each index with every earlier one, e.g. with three indexes it tests [1] against
        /// [0], then [2] against [0] and [1]; zero or one index gives false.
        /// </summary>
        private bool HasDuplicateIndexes()
        {
            for (var i = 1; i < indexes.Count; i++)
            {
                if (indexes.Take(i).Any(compareIndex => compareIndex.Equals(indexes[i])))
                    return true;
            }
            return false;
        }

        private void CheckAccessRules(IProblems problems)
        {
            // This problem is only reported when the project's security level is CheckEverything.
            var checkInScope = GetProject().Security.SecurityLevel == SecurityLevel.CheckEverything;
            var nonReadableAccessRules = AccessRules.Where(ContainsNonReadableMemberAccess).ToList();
            // The error needs a non-persistable entity and at least one rule that holds a member
            // access with no rights; it is attached to those rules only.
            if (checkInScope && !this.Persistable && nonReadableAccessRules.Any())
            {
                problems.AddError(ProblemDescriptions.CE0073__NONPERSISTABLE_ENTITY_CONTAINS_ACCESS_RULES(Description.TypeAndName(this, false)))
                    .AtMany(nonReadableAccessRules);
            }
        }

        private void CheckOwnedAssociations(IProblems problems)
        {
            // Owned means this is the parent, or this is the child on an association that both
            // sides own; the uncached scan is used here.
            var ownedAssocs = GetAllAssociationsUncached().Where(assoc => assoc.Parent == this || (assoc.ChildEntity == this && assoc.Owner == AssociationOwner.Both));
            foreach (var assoc in ownedAssocs)
            {
                var otherSide = assoc.OtherSide(this);
                // Associations whose other side does not resolve are skipped, so no ownership
                // error is reported for them.
                if (otherSide is null)
                    continue;
                var canOwn = Capabilities.CanOwnAssociation(otherSide);
                if (canOwn.Failed)
                    problems.AddError(ProblemDescriptions.CE5140__ENTITY_CANNOT_BE_OWNER_OF_AN_ASSOCIATION(ToString(), canOwn.ErrorMessage!))
                        .At(assoc);
            }
        }

        private void CheckProtectedModuleRequirements(IProblems problems)
        {
            // Only API-level entities are checked; the ExportLevel getter returns the stored value
            // here because Check calls this only in Protected modules.
            if (this.ExportLevel == ExportLevel.API)
            {
                if (this.Generalization != null)
                {
                    ProtectedModuleCheckUtil.CheckTargetIsPublic(problems, this, this.Generalization);
                }

                if (this.ImageId != null)
                {
                    // The image is resolved to the image object and then to the module that
                    // contains it, and that module must be public.
                    var entityImage = this.ImageId.Resolve<MxImage>(this);
                    var imageContainingModule = entityImage.Container;
                    ProtectedModuleCheckUtil.CheckTargetIsPublic(problems, this, imageContainingModule);
                }
            }
        }

        /// <summary>
        /// A set image identifier yields a deprecation warning together with a task that can
        /// rewrite it.
        /// </summary>
        private void CheckImageIdentifier(IProblems problems)
        {
            if (this.ImageId is null)
                return;

            problems.AddDeprecation(ProblemDescriptions.CW9504__CUSTOM_IMAGE_IDENTIFIER(this.name))
                .At(this)
                .AddTasks(this.UpdateEntityImage);
        }

        /// <summary>
        /// Registers one action that, when run, updates this entity's document and lets the
        /// resolved deprecation resolver handle this entity.
        /// </summary>
        private void UpdateEntityImage(ITaskRegistry taskRegistry, IUpdaterFactory updaterFactory)
        {
            taskRegistry.RegisterAction(
                "Optimize this entity image",
                () =>
                {
                    updaterFactory.Create(GetProject())
                        .UpdateDocument(
                            GetDocument(),
                            "optimize this entity image",
                            () => DIContainer.ServiceLocator.ObsoleteResolve<IEntityImageIdentifierDeprecationResolver>().ResolveDeprecation(this));
                });
        }

        /// <summary>
        /// A rule counts as non-readable when any of its member accesses has no rights at all.
        /// </summary>
        private static bool ContainsNonReadableMemberAccess(AccessRule accessRule) =>
            accessRule.MemberAccesses.Any(memberAccess => memberAccess.AccessRights == MemberAccessRights.None);

        /// <summary>
        /// The interface version first registers the image usage itself, then also registers the
        /// image's parent identifier under the same label.
        /// </summary>
        void IHasUsages.CollectUsages(AddUsageCallback addUsage)
        {
            CollectUsages(addUsage);
            addUsage(this, this.ImageId?.ParentId, "Image");
        }

        [OldStyle("Use AttributePathConfig or EntityPathConfig instead of MemberTreeConfig")]
        public Node GetMemberTree(IPath targetPath, MemberTreeConfig config)
        {
            // The root starts from a root path with no reference set followed yet and is shown
            // expanded.
            var root = GetMemberTree(config, new RootEntityPath(this), false, targetPath);
            root.InitiallyExpanded = true;
            return root;
        }

        /// <summary>
        /// Builds one entity node; its children are produced lazily through GetSubNodes only when
        /// the node is expanded.
        /// </summary>
        public Node GetMemberTree(MemberTreeConfig config, EntityPath pathSoFar, bool followedAReferenceSet, IPath targetPath)
        {
            var draggingAllowed = config.AllowDraggingEntities;

            // When an expected entity is set, only that entity or its specializations may be
            // dragged.
            if (config.ExpectedEntity is not null && !IsSpecializationOf(config.ExpectedEntity))
            {
                draggingAllowed = false;
            }
            
            var root = new Node(pathSoFar, Name, iconManager.Value.GetIcon(this), draggingAllowed);

            EntityNodeUtils.AddChildNodesLazy(root, this, pathSoFar, targetPath, () => GetSubNodes(config, pathSoFar, followedAReferenceSet, targetPath));

            return root;
        }

        /// <summary>
        /// Lists attributes first, including system ones, then associations; after a reference set
        /// has been followed only attributes are listed unless arbitrary associations are allowed.
        /// </summary>
        private List<INode> GetSubNodes(MemberTreeConfig config, EntityPath pathSoFar, bool followedAReferenceSet, IPath targetPath)
        {
            var subNodes = new List<INode>();
            if (config.IncludeAttributes)
            {
                foreach (var attr in GetAttributes(includeSystem: true))
                {
                    // A null type filter means all attribute types; otherwise the runtime type of
                    // the attribute's type must be in the set.
                    if (config.AllowedAttributeTypes is null || config.AllowedAttributeTypes.Contains(attr.Type.GetType()))
                    {
                        var attrNode = new Node(new AttributePath(pathSoFar, attr), attr.NameAndType, iconManager.Value.GetIcon(attr), true, true);
                        subNodes.Add(attrNode);
                    }
                }
            }
            if (followedAReferenceSet && !config.AllowArbitraryAssociations)
            {
                return subNodes;
            }

            // Direction picks which associations are listed: Both for arbitrary associations,
            // Reversed when reversed ones are required, otherwise Normal.
            if (config.AllowedAssociationTypes != AllowedAssociationType.None)
            {
                AssociationDirection associationDirection = AssociationDirection.Normal;
                if (config.AllowArbitraryAssociations)
                {
                    associationDirection = AssociationDirection.Both;
                }
                else if (config.RequireReversedAssociations)
                {
                    associationDirection = AssociationDirection.Reversed;
                }

                foreach (var association in
                         GetAssociations(allowedTypes: config.AllowedAssociationTypes, includeSystem: true, direction: associationDirection))
                {
                    // Associations whose other side does not resolve get no node.
                    var otherSideEntity = association.OtherSide(this);
                    if (otherSideEntity is null)
                        continue;

                    var associationNode = EntityNodeUtils.CreateAssociationNode(association);
                    subNodes.Add(associationNode);

                    // The next level uses AssociatedConfig when one is given, otherwise the same
                    // config continues down the tree.
                    var nextConfig = config.AssociatedConfig ?? config;
                    EntityNodeUtils.AddChildNodesLazy(associationNode, null, pathSoFar, targetPath,
                        () => GetAssociationMemberTree(nextConfig, pathSoFar, association, otherSideEntity, targetPath).ToList());
                }
            }
            return subNodes;
        }

        /// <summary>
        /// Builds nodes for the specializations of the other side, leaving out the other side
        /// itself, each reached through a path step that names that specialization.
        /// </summary>
        private static IEnumerable<INode> GetSpecializationSubNodes(MemberTreeConfig nextConfig, EntityPath pathSoFar, IAssociation association, IEntity otherSideEntity, IPath targetPath) =>
            ResolveCache.Instance.WithCache(null, () =>
            {
                IList<INode> specializationSubNodes = new List<INode>();
                // skip the first specialization so root will not be included
                var specializations = otherSideEntity.SortedSpecializationsIncludingSelf();
                // Index 0 is always the other side itself, since each of its specializations has a
                // longer generalization chain and sorts after it, so the loop starts at 1.
                if (specializations.Count > 1)
                {
                    for (int index = 1; index < specializations.Count; index++)
                    {
                        IEntity specialization = specializations[index];
                        var specializationPath = pathSoFar.AddStep(new EntityPathStep(association.Identifier, specialization.Identifier));
                        specializationSubNodes.Add(specialization.GetMemberTree(nextConfig, specializationPath, association.Type == AssociationType.ReferenceSet, targetPath));
                    }
                }

                return specializationSubNodes;
            });

        private IEnumerable<INode> GetAssociationMemberTree(MemberTreeConfig nextConfig, EntityPath pathSoFar, IAssociation association, IEntity otherSideEntity, IPath targetPath)
        {
            // The path gains a step through this association to the other side, and following a
            // ReferenceSet is passed on so the deeper level can restrict associations.
            var entityPath = pathSoFar.AddStep(new EntityPathStep(association.Identifier, otherSideEntity.Identifier));
            yield return otherSideEntity.GetMemberTree(nextConfig, entityPath, association.Type == AssociationType.ReferenceSet, targetPath);
           
            // The specialization node is only yielded when the helper returns one.
            var specializationNode = EntityNodeUtils.AddSpecializationChildNodesLazy(this, otherSideEntity, association, pathSoFar, targetPath,
              () => GetSpecializationSubNodes(nextConfig, pathSoFar, association, otherSideEntity, targetPath).ToList().ToList());
            if (specializationNode.HasValue)
                yield return specializationNode.Value;
        }

        /// <summary>Sets a generalization for this entity.</summary>
        /// <remarks>This may result in a change to <see cref="Persistable"/>.</remarks>
        public void SetGeneralization(IEntity? generalization)=> SetGeneralization(generalization?.Identifier);

        /// <summary>
        /// Only real changes build a new object: clearing an existing generalization, or setting an
        /// identifier that differs from the current one.
        /// </summary>
        public void SetGeneralization(EntityIdentifier? generalizationId)
        {
            GeneralizationBase? newGeneralization = null;
            // Passing null while already holding a NoGeneralization, or the same identifier again,
            // leaves the entity untouched, so the index cleanup in the setter does not run.
            if (generalizationId == null && this.GeneralizationBase is Generalization)
            {
                // Setting no generalization while currently having one
                newGeneralization = new NoGeneralization(this);
            }
            else if (generalizationId != null && this.GeneralizationBase.GeneralizationId != generalizationId)
            {
                newGeneralization = new Generalization(this, generalizationId);
            }

            // Going through the GeneralizationBase setter also runs the removal of date attributes
            // from the indexes.
            if (newGeneralization != null)
            {
                this.GeneralizationBase = newGeneralization;
            }
        }

        /// <summary>
        /// Set the entity's persistable property.
        /// Generalization should not be set when invoking this method.
        /// </summary>
        public void SetPersistable(bool persistable)
        {
            // Persistable is stored on the NoGeneralization object, so the call is only valid
            // while the entity has no generalization.
            Validate.Precondition(GeneralizationBase is NoGeneralization, "cannot set persistable if entity has a generalization");
            ((NoGeneralization) GeneralizationBase).PersistableStorage = persistable;
        }

        // IHelpPageNameProvider

        public override string GetHelpPageName() => "entities";

        #region IIdentifiable implementation

        Identifier IIdentifiable.Identifier => Identifier;

        #endregion IIdentifiable implementation

        #region IAccessRuleContainer implementation

        IEntity IAccessRuleContainer.GetEntity() => this;

        /// <summary>
        /// Access rules are editable exactly when the capabilities allow it.
        /// </summary>
        bool IAccessRuleContainer.AreAccessRulesEditable => Capabilities.CanEditAccessRules;

        /// <summary>
        /// XPath constraints also need general edit rights, not just the XPath capability.
        /// </summary>
        bool IAccessRuleContainer.AreAccessRuleXPathConstraintsEditable => Capabilities.CanEdit && Capabilities.CanHaveAccessRuleXPathConstraints.Successful;

        #endregion IAccessRuleContainer implementation

        /// <summary>Returns an entity that is common to the entities' generalizations. See <see cref="EntityExtensions.CommonAncestors(IEntity, IEntity)"/></summary>
        public static IEntity? CommonGeneralization(IEntity? entity1, IEntity? entity2) 
        {
            // With either input null there is nothing to compare, so null is returned.
            if (entity1 == null || entity2 == null)
            {
                return null;
            }
            var generalizations1 = entity1.GeneralizationsIncludingSelf();
            var generalizations2 = entity2.GeneralizationsIncludingSelf();
            // Returns the first entry of entity1's chain that also occurs in entity2's, i.e. the
            // one nearest entity1; for C→B→A and D→A this gives A, and with no shared entry it
            // gives null.
            return generalizations1.FirstOrDefault(generalizations2.Contains);
        }

        public bool IsMemberAccessible(IUserRole userRole, Identifier memberId, bool write)
        {
            // Since the systemEntity does not store any access rules, create a special case here:
            // System members are always accessible for reading, but not for writing
            if (memberId is AssociationIdentifier assocId && systemAssociations.Contains(assocId))
                return !write;
            // Attributes of the system user entity may be read but never written.
            if (memberId is AttributeIdentifier attrId)
            {
                if (SystemModule.UserId.Equals(attrId.ParentId))
                {
                    return !write;
                }
                else if (attrId.Name is CREATED_DATE_ATTRIBUTE_NAME or CHANGED_DATE_ATTRIBUTE_NAME)
                {
                    // The created and changed dates are read-only and readable once any access
                    // rule's module roles overlap the user's roles, whatever member accesses that
                    // rule lists.
                    return !write && AccessRules.Any(rule => rule.ModuleRoleIds.OverlapsWith(userRole.ModuleRoleIds));
                }
            }
            // Compared with >= on MemberAccessRights, so a grant at or above the needed level
            // passes; a rule must both share a module role with the user and list this member.
            var access = write ? MemberAccessRights.ReadWrite : MemberAccessRights.ReadOnly;
            return AccessRules.Any(rule =>
                rule.ModuleRoleIds.OverlapsWith(userRole.ModuleRoleIds) && rule.MemberAccesses.Any(a => a.MemberId.Equals(memberId) && a.AccessRights >= access));
        }

        /// <summary>
        /// Create is allowed if any rule that shares a module role with the user allows it; with no
        /// rules it is denied.
        /// </summary>
        public bool IsCreateAllowed(IUserRole userRole)
        {
            return AccessRules.Any(rule => rule.ModuleRoleIds.OverlapsWith(userRole.ModuleRoleIds) && rule.AllowCreate);
        }

        /// <summary>
        /// Registers the image identifier as a usage under the label Image.
        /// </summary>
        public void CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, ImageId, "Image", null, null, true, false);
        }

        /// <summary>
        /// Validation and access rules are moved through the WrapWithDo view of their lists rather
        /// than through an UndoManager.Do label.
        /// </summary>
        public void MoveValidationRuleDown(ValidationRule validationRule) => this.validationRules.WrapWithDo().MoveDown(validationRule);

        public void MoveValidationRuleUp(ValidationRule validationRule) => this.validationRules.WrapWithDo().MoveUp(validationRule);

        public void MoveAccessRuleDown(AccessRule accessRule) => this.accessRules.WrapWithDo().MoveDown(accessRule);

        public void MoveAccessRuleUp(AccessRule accessRule) => this.accessRules.WrapWithDo().MoveUp(accessRule);

        /// <summary>
        /// The five system-module associations that IsMemberAccessible treats as read-only for
        /// every user role.
        /// </summary>
        private static readonly IList<AssociationIdentifier> systemAssociations = ListUtil.New(SystemModule.UserRolesId, SystemModule.ChangedById, SystemModule.OwnerId, SystemModule.UserLanguageId, SystemModule.UserTimeZoneId);
    }
}
#nullable restore
