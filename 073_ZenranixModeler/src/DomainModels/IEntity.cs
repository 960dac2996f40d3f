using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Structures;
using Action = System.Action;
using Index = Zenranix.Modeler.DomainModels.Index;

namespace Zenranix.Modeler.DomainModels
{
    /// <summary>
    /// Contract for an entity in a domain model. Structural changes go through the Add, Remove,
    /// Move and Rename members below rather than through the exposed collections.
    /// </summary>
    [ModelInterface("DomainModels", "Entity")]
    public interface IEntity : IDocumentedObject, IHasContext, IElement, IAccessRuleContainer, IDomainElement, INamedDocumentObject, ICheckable, IIdentifiable, IHasExportLevel
    {
        /// <summary>
        /// FullName has no setter here. Names change only through Rename, ObsoleteRename or
        /// UnsafeRename.
        /// </summary>
        [UINameProperty]
        string FullName { get; }

        /// <summary>
        /// The image can be set by identifier or by raw bytes. This contract does not tie the two
        /// together, so setting one leaves the other as it was.
        /// </summary>
        ImageIdentifier ImageId { get; set; }

        byte[] ImageData { get; set; }

        GeneralizationBase GeneralizationBase { get; set; }

        Guid DataStorageGuid { get; set; }

        // UI:
        Location Location { get; set; }

        // Derived properties:
        IEnumerable<IAttr> Attributes { get; }

        /// <summary>
        /// Returned as an IList, but AddValidationRule, RemoveValidationRule and the move methods
        /// are the dedicated way to change the rules.
        /// </summary>
        IList<ValidationRule> ValidationRules { get; }

        /// <summary>
        /// Paired with AddEventHandler and RemoveEventHandler.
        /// </summary>
        IList<EventHandler> EventHandlers { get; }

        /// <summary>
        /// Paired with AddIndex and RemoveIndex. RemoveAttributeFromIndexes strips one attribute
        /// from all of them.
        /// </summary>
        IList<Index> Indexes { get; }

        EntityIdentifier Identifier { get; }

        Capabilities.IEntityCapabilities Capabilities { get; }

        /// <summary>
        /// Generalization and GeneralizationId are read-only views. SetGeneralization or the
        /// GeneralizationBase setter changes them.
        /// </summary>
        bool HasGeneralization { get; }

        IEntity Generalization { get; }

        EntityIdentifier GeneralizationId { get; }

        bool Persistable { get; }

        IDomainModel Container { get; set; }

        bool IsRemote { get; }

        bool IsViewEntity { get; }

        bool IsRemoteFileEntity { get; }

        EntitySource Source { get; set; }

        /// <summary>
        /// May be null, so check it before dereferencing.
        /// </summary>
        [CanBeNull]
        Zenranix.Modeler.Integration.DataContract.Schema.IEntity SchemaEntity { get; }

        /// <summary>
        /// With the defaults, the result holds inherited and own attributes but leaves out system
        /// attributes. Each call builds a new list.
        /// </summary>
        List<IAttr> GetAttributes(bool includeInherited = true, bool includeSelf = true, bool includeSystem = false);

        /// <summary>
        /// This gets the whole list of attributes into the provided `result`.
        /// the `<see cref="GetAttributes"/>` method is an adapter on top of this method that collects all results in a list.
        /// </summary>
        /// <param name="beenThere">A set of entities that have been processed already, so that we can search for cycles</param>
        /// <param name="result">A consumer of found attributes</param>
        void CollectAttributes(bool includeInherited, bool includeSelf, bool includeSystem, HashSet<IEntity> beenThere,
            List<IAttr> result);

        void AddAttribute(Attr attribute, int index = -1);

        void MoveAttributeUp(Attr attribute);

        void MoveAttributeDown(Attr attribute);

        void MoveAttributeToIndex(Attr attribute, int index);

        bool IsCreateAllowed(IUserRole userRole);

        void DeleteAttribute(Attr attribute);

        /// <summary>
        /// For string literal detection purposes, always suggest the same attribute 'Attribute', to detect unintentional usage of DefaultAttributeName
        /// </summary>
        string GetUniqueAttributeName(string prefix = "Attribute", bool allowNameCapture = false);

        /// <summary>
        /// Query that takes the owner side into account. AddAssociation itself takes no owner.
        /// </summary>
        bool CanAddAssociation(IEntity toEntity, AssociationOwner owner);

        /// <summary>
        /// Unnamed overload. allowNameCapture mirrors the flag of the same name on
        /// GetUniqueAttributeName.
        /// </summary>
        AbstractAssociation AddAssociation(IEntity child, bool allowNameCapture = false);

        /// <summary>
        /// Overload that takes an explicit association name instead.
        /// </summary>
        AbstractAssociation AddAssociation(IEntity child, string associationName);

        /// <summary>
        /// This gets the whole list of associations.
        /// </summary>
        List<IAssociation> GetAssociations(bool includeInherited = true,
            AssociationDirection direction = AssociationDirection.Normal,
            AllowedAssociationType allowedTypes = AllowedAssociationType.All,
            bool includeSystem = false,
            bool includeNonNavigable = false);

        /// <summary>
        /// This gets the whole list of associations into the provided `result`.
        /// the `<see cref="GetAssociations"/>` method is an adapter on top of this method that collects all results in a list.
        /// </summary>
        /// <param name="beenThere">A set provides a set of entities that have been processed already, so that we can detect cycles</param>
        /// <param name="result">A consumer for found associations</param>
        void CollectAssociations(bool includeInherited, AssociationDirection direction,
            AllowedAssociationType allowedTypes, bool includeSystem, bool includeNonNavigable,
            HashSet<IEntity> beenThere, List<IAssociation> result);

        /// <summary>
        /// IsParentOf, IsChildOf and IsOwnerOf all default includeGeneralizations to true. Pass
        /// false to limit the check to this entity alone.
        /// </summary>
        bool IsParentOf(IAssociation assoc, bool includeGeneralizations = true);

        bool IsChildOf(IAssociation assoc, bool includeGeneralizations = true);

        bool IsOwnerOf(IAssociation assoc, bool includeGeneralizations = true);

        /// <summary>
        /// Get all associations for which this entity is the child and which have its owner set to the parent
        /// </summary>
        IEnumerable<IAssociation> GetDirectlyParentedAssociations();

        void AddValidationRule(ValidationRule rule);

        void RemoveValidationRule(ValidationRule rule);

        void AddEventHandler(EventHandler eventHandler);

        void RemoveEventHandler(EventHandler eventHandler);

        void AddIndex(Index index);

        void RemoveIndex(Index index);

        void AddAccessRule(AccessRule accessRule);

        void RemoveAccessRule(AccessRule accessRule);

        /// <summary>
        /// Paired with AreAccessRulesUpToDate, which reports the state without changing anything.
        /// </summary>
        void UpdateAccessRules();

        bool AreAccessRulesUpToDate();

        bool HasSpecializations();

        /// <summary>
        /// Returns an IList, while the specialization variants return a List. The Collect variant
        /// below appends to a list the caller supplies instead of allocating one.
        /// </summary>
        IList<IEntity> GeneralizationsIncludingSelf();

        void CollectGeneralizationsIncludingSelf(List<IEntity> result);

        List<IEntity> SpecializationsIncludingSelf();

        /// <summary>
        /// Same set as SpecializationsIncludingSelf but sorted. The order key is not part of this
        /// contract.
        /// </summary>
        List<IEntity> SortedSpecializationsIncludingSelf();

        bool IsSpecializationOf(IEntity that);

        /// <summary>
        /// Does not update any dependencies (hence unsafe). In normal circumstances there's no need to use this method, except for internal use when loading a model.
        /// </summary>
        void UnsafeRename(string newName);

        /// <summary>
        /// Does not check issues by default, do this yourself using Check or a similar method.
        /// </summary>
        bool Rename(IRenamer renamer, ActionMode mode, string newName, bool confirm = true);

        /// <summary>
        /// Rename variant without an IRenamer. confirm defaults to true here as well.
        /// </summary>
        bool ObsoleteRename(ActionMode mode, string newName, bool confirm = true);

        [OldStyle("Use AttributePathConfig or EntityPathConfig instead of MemberTreeConfig")]
        Node GetMemberTree(IPath targetPath, MemberTreeConfig config);

        /// <summary>
        /// Overload that carries traversal state: the entity path walked so far, and whether a
        /// reference set has already been followed on it.
        /// </summary>
        Node GetMemberTree(MemberTreeConfig config, EntityPath pathSoFar, bool followedAReferenceSet, IPath targetPath);

        void SetGeneralization(IEntity generalization);

        /// <summary>
        /// write set to false asks about read access to the member, and true asks about write
        /// access.
        /// </summary>
        bool IsMemberAccessible(IUserRole userRole, Identifier memberId, bool write);

        void MoveValidationRuleDown(ValidationRule validationRule);

        void MoveValidationRuleUp(ValidationRule validationRule);

        void MoveAccessRuleDown(AccessRule accessRule);

        void MoveAccessRuleUp(AccessRule accessRule);

        void RemoveAttributeFromIndexes(Attr attribute);
    }

    /// <summary>
    /// Values are numbered explicitly, so reordering the members does not change the stored
    /// numbers.
    /// </summary>
    public enum IndexedAttributeType
    {
        Normal = 0,
        CreatedDate = 1,
        ChangedDate = 2,
    }

    /// <summary>
    /// Values are numbered explicitly, so reordering the members does not change them.
    /// </summary>
    public enum RangeType
    {
        GreaterThanOrEqualTo = 0,
        SmallerThanOrEqualTo = 1,
        Between = 2
    }

    /// <summary>
    /// The Description gives the bracket notation, e.g. OneToMany reads "[1 - *]". Members are
    /// numbered by position, so inserting one shifts every later value.
    /// </summary>
    public enum MultiplicityType
    {
        [Description("[1 - 1]")]
        OneToOne,
        [Description("[1 - *]")]
        OneToMany,
        [Description("[* - *]")]
        ManyToMany
    }

    /// <summary>
    /// Numbered by position, so BothDirections is the default value 0.
    /// </summary>
    public enum Navigability
    {
        BothDirections,
        ParentToChild
    }

    /// <summary>
    /// Explicit numbers keep the values fixed. Available has no Description, so it has no custom
    /// display text.
    /// </summary>
    public enum RemoteServiceState
    {
        Available = 0,
        [Description("Not available")]
        NotAvailable = 1,
        [Description("Contract changed")]
        ContractChanged = 2,
        [Description("Version changed, contract is the same")]
        VersionChanged = 3,
        [Description("Contract and version have changed")]
        VersionAndContractChanged = 4
    }

    /// <summary>
    /// Turns Integration schema entities and attributes into model entities and attributes.
    /// </summary>
    public interface IExternalEntityCreator
    {
        IEntity CreateEntity(Zenranix.Modeler.Integration.DataContract.Schema.IEntity schemaEntity, IDomainModel domainModel);

        /// <summary>
        /// suggestedName is only a proposal. The created attribute's final name is decided by the
        /// implementation.
        /// </summary>
        Attr CreateAttribute(Zenranix.Modeler.Integration.DataContract.Schema.IAttribute schemaAttribute, IEntity entity,
            RemoteEntitySource remoteEntitySource, string suggestedName);
    }

    public interface IRemoteAssociationsCreator
    {
        IEnumerable<AbstractAssociation> SelectAndAddRemoteAssociations(IEntity entity,
            IExternalEntityCreator externalEntityCreator);

        void AddAllRemoteAssociations(IEntity entity, IExternalEntityCreator externalEntityCreator);
    }

    /// <summary>
    /// Returns an Option, so callers must handle the case where no list comes back.
    /// </summary>
    public interface IRemoteAssociationsCreatorUI
    {
        Option<IList<RemoteAssociationInfo>> SelectSchemaAssociations(IEnumerable<RemoteAssociationInfo> viewModels);
    }

    public interface IExternalEntityCreatorFactory
    {
        IExternalEntityCreator Create(RemoteEntitySourceDocument remoteEntitySourceDocument);

        /// <summary>
        /// Overload that derives the creator from an existing entity instead of a source document.
        /// </summary>
        IExternalEntityCreator Create(IEntity entity);
    }

    internal interface IHasDefaultValue
    {
        string DefaultValue { get; set; }       
    }

    public interface IEntityImageIdentifierDeprecationResolver
    {
        void ResolveDeprecation(IEntity entity);
    }
}

namespace Zenranix.Modeler.DomainModels.Capabilities
{
    /// <summary>
    /// Bool members give a plain yes or no. Result members can also carry the cause when the answer
    /// is a Failure.
    /// </summary>
    public interface IEntityCapabilities
    {
        bool IsCountable { get; }

        bool IsTopSupported { get; }

        bool IsSkipSupported { get; }

        bool IsFilterableByIdentifier { get; }

        bool HasPersistable { get; }

        bool HasSystemMembers { get; }

        bool CanEdit { get; }

        bool CanEditIndexes { get; }

        bool CanEditPersistable { get; }

        bool CanEditAccessRules { get; }

        bool CanEditSystemMembers { get; }

        bool CanEditEventHandlers { get; }

        bool CanEditValidationRules { get; }

        bool CanHaveGeneralization { get; }

        bool CanHaveSpecialization { get; }

        bool CanAddAttributes { get; }

        /// <summary>
        /// Whether this entity can be part of a (non system) association
        /// </summary>
        bool CanBeAssociated { get; }

        bool CanAddAssociations { get; }

        /// <summary>
        /// Checked apart from CanAddAttributes.
        /// </summary>
        bool CanPasteAttributes { get; }

        /// <summary>
        /// Depends on the target entity, so it is a method.
        /// </summary>
        bool CanAddAssociation(IEntity toEntity);

        bool HasID { get; }

        /// <summary>
        /// Depends on the entity on the other side, so the answer is asked per association rather
        /// than stored as a property.
        /// </summary>
        Result CanOwnAssociation(IEntity otherSide);

        Result CanHaveAccessRuleXPathConstraints { get; }

        Result CanWrite { get; }

        Result CanCreate { get; }

        Result CanCommit { get; }

        Result CanRollback { get; }

        Result CanBeSent { get; }

        Result CanBeDeleted { get; }

        Result CanUseDeleteAction { get; }

        Result CanUseDeleteExternalAction { get; }

        Result CanBeUsedInOql { get; }

        /// <summary>
        /// Asked per XPath function name, since support can differ from one function to another.
        /// </summary>
        Result SupportsXPathFunction(string function);
    }
}
