using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DomainModels
{
	using System;
	using System.Collections.Generic;
	using Common;
	using Gateway;
	using Utility;
	using Zenranix.Modeler.Security;
	using Zenranix.Modeler.Storage;
	using Zenranix.Modeler.Core;
	using Zenranix.Modeler.Core.ModelIntegration;
	using Zenranix.Modeler.Utility.Image;

	/// <summary>
	/// Interface IEntity
	///</summary>
	[ModelInterface("DomainModels", "Entity")]
	public partial interface IEntity
		:
			IDocumentedObject,
			IDocumentObject,
			IUndoManagerProvider,
			Zenranix.Modeler.Storage.IStorageObject,
			Zenranix.Modeler.Common.IHelpPageNameProvider,
			Zenranix.Modeler.Projects.IHasContext,
			Zenranix.ModelSDK.Structures.IElement,
			IAccessRuleContainer, IDynamicImageProvider, IDomainElement,
			Zenranix.Modeler.Common.ICheckable
	{
		/// <summary>
		/// Gets the full name.
		/// </summary>
		/// <value>The full name.</value>
		[UINameProperty]
		string FullName
		{
			// Marked as the UI name; shown wherever the entity is named in the interface.
			get;
		}
		
		/// <summary>
		/// Gets or sets the image id.
		/// </summary>
		/// <value>The image id.</value>
		Zenranix.Modeler.Images.ImageIdentifier ImageId
		{
			// Icon shown for this entity.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the generalization id.
		/// </summary>
		/// <value>The generalization id.</value>
		GeneralizationBase GeneralizationBase
		{
			// The generalization data. Set the parent entity through SetGeneralization.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the GUID.
		/// </summary>
		/// <value>The GUID.</value>
		Guid Guid
		{
			// Settable, unlike the read-only Identifier.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the location.
		/// </summary>
		/// <value>The location.</value>
		Location Location
		{
			// Position on the diagram.
			get;
			set;
		}

		/// <summary>
		/// Gets the attr.
		/// </summary>
		/// <value>The attr.</value>
		IEnumerable<IAttr> Attributes
		{
			// Only this entity's own attributes. Use GetAttributes to include inherited or system
			// attributes.
			get;
		}

		/// <summary>
		/// Gets the validation rules.
		/// </summary>
		/// <value>The validation rules.</value>
		IList<ValidationRule> ValidationRules
		{
			// Live list; change it through AddValidationRule, RemoveValidationRule and the Move
			// methods.
			get;
		}

		/// <summary>
		/// Gets the event handlers.
		/// </summary>
		/// <value>The event handlers.</value>
		ReadOnlyList<EventHandler> EventHandlers
		{
			// A read-only list; change it only through AddEventHandler and RemoveEventHandler.
			get;
		}

		/// <summary>
		/// Gets the indexes.
		/// </summary>
		/// <value>The indexes.</value>
		IList<Index> Indexes
		{
			// Change through AddIndex and RemoveIndex. RemoveAttributeFromIndexes cleans up after
			// an attribute is deleted.
			get;
		}

		/// <summary>
		/// Typed identifier of this entity.
		/// </summary>
		EntityIdentifier Identifier
		{
			get;
		}

		/// <summary>
		/// Ask here what a caller may do with the entity before changing it.
		/// </summary>
		IEntityCapabilities Capabilities { get; }

		/// <summary>
		/// Check this before using Generalization.
		/// </summary>
		bool HasGeneralization { get; }
		/// <summary>
		/// The direct parent entity, if there is one. Read HasGeneralization first.
		/// </summary>
		IEntity Generalization { get; }

		/// <summary>
		/// Gets the generalization id.
		/// </summary>
		/// <value>The generalization id.</value>
		EntityIdentifier GeneralizationId { get; }

		/// <summary>
		/// Gets a value indicating whether this <see cref="IEntity" /> is persistable.
		/// </summary>
		/// <value><c>true</c> if persistable; otherwise, <c>false</c>.</value>
		bool Persistable
		{
			// Read-only here. CanEditPersistable tells whether the value may be changed.
			get;
		}

		/// <summary>
		/// Gets or sets the container.
		/// </summary>
		/// <value>The container.</value>
		IDomainModel Container
		{
			// Settable, so an entity can be moved to another domain model. See IEntityMover.
			get;
			set;
		}

		/// <summary>
		/// Gets a value indicating whether this instance is remote.
		/// </summary>
		/// <value><c>true</c> if this instance is remote; otherwise, <c>false</c>.</value>
		bool IsRemote { get; }

		/// <summary>
		/// A narrower case alongside IsRemote.
		/// </summary>
		bool IsRemoteFileEntity { get; }
		/// <summary>
		/// Gets or sets the source.
		/// </summary>
		/// <value>The source.</value>
		EntitySource Source { get; set; }

		/// <summary>
		/// Gets the schema entity.
		/// </summary>
		/// <value>The schema entity.</value>
		[CanBeNull]
		Zenranix.Modeler.Integration.DataContract.Schema.IEntity SchemaEntity { get; }

		/// <summary>
		/// Gets the attributes.
		/// </summary>
		/// <param name="includeInherited">if set to <c>true</c> [include inherited].</param>
		/// <param name="includeSelf">if set to <c>true</c> [include self].</param>
		/// <param name="includeSystem">if set to <c>true</c> [include system attributes].</param>
		/// <returns>System.Collections.Generic.List&lt;IAttribute&gt;.</returns>
		List<IAttr> GetAttributes(bool includeInherited = true, bool includeSelf = true, bool includeSystem = false);

		/// <summary>
		/// Gets the additional attributes of this entity.
		/// </summary>
		void CollectAttributes(bool includeInherited, bool includeSelf, bool includeSystem, HashSet<IEntity> beenThere, List<IAttr> result);
		
		/// <summary>
		/// Adds the attribute.
		/// </summary>
		/// <param name="attribute">The attribute.</param>
		/// <param name="index">The index.</param>
		void AddAttribute(Attr attribute, int index = -1);

		/// <summary>
		/// Moves the attribute up.
		/// </summary>
		/// <param name="attribute">The attribute.</param>
		void MoveAttributeUp(Attr attribute);

		/// <summary>
		/// Moves the attribute down.
		/// </summary>
		/// <param name="attribute">The attribute.</param>
		void MoveAttributeDown(Attr attribute);

		/// <summary>
		/// Determines whether is accessible by the specified user role so that it can be used in a page
		/// pursuant to the rules in the entity access rule <b>if</b> someone with <b>userRole</b> calls this page.
		/// </summary>
		/// <param name="userRole">The user role.</param>
		/// <returns><c>true</c> if the specified user role is create allowed; otherwise, <c>false</c>.</returns>
		bool IsCreateAllowed(IUserRole userRole);

		/// <summary>
		/// Deletes the attribute.
		/// </summary>
		/// <param name="attribute">The attribute.</param>
		void DeleteAttribute(Attr attribute);

		/// <summary>
		/// Creates a unique name for an attribute within this entity.
		/// </summary>
		/// <param name="prefix">The prefix.</param>
		/// <param name="allowNameCapture">if set to <c>true</c> [allow name capture].</param>
		string UniqueAttributeName(string prefix = "Attribute", bool allowNameCapture = false);

		/// <summary>
		/// Adds the association.
		/// </summary>
		/// <param name="child">The child.</param>
		/// <param name="allowNameCapture">if set to <c>true</c> [allow name capture].</param>
		/// <returns>IAssociation.</returns>
		AbstractAssociation AddAssociation(IEntity child, bool allowNameCapture = false);

		/// <summary>
		/// Adds the association.
		/// </summary>
		/// <param name="child">The child.</param>
		/// <param name="associationName">The association name.</param>
		/// <returns>IAssociation.</returns>
		AbstractAssociation AddAssociation(IEntity child, string associationName);

		/// <summary>
		/// Gets the associations.
		/// </summary>
		/// <param name="includeInherited">if set to <c>true</c> [include inherited].</param>
		/// <param name="direction">The direction.</param>
		/// <param name="allowedTypes">The allowed types.</param>
		/// <param name="includeSystem">if set to <c>true</c> [include system]. Specifies whether to include associations with a system owner</param>
		/// <returns>List&lt;IAssociation&gt;.</returns>
		List<IAssociation> GetAssociations(bool includeInherited = true, AssociationDirection direction = AssociationDirection.Normal, AllowedAssociationType allowedTypes = AllowedAssociationType.All, bool includeSystem = false);

		/// <summary> Get all associations of this entity. </summary>
		/// <param name="includeInherited"> Whether to include inherited associations. </param>
		/// <param name="direction"> Whether to look only at parent associations, only child associations or both. </param>
		/// <param name="allowedTypes"> Specify to only include certain associations types. </param>
		/// <param name="includeSystem"> Whether to include system associations (Changed by, created by etc.). </param>
		/// <param name="beenThere"> Set of entities already visited, used to recursively find all associations exactly once (even though they are circular) </param>
		/// <param name="result"> List of associations to add found associations to. </param>
		void CollectAssociations(bool includeInherited, AssociationDirection direction,
			AllowedAssociationType allowedTypes, bool includeSystem, HashSet<IEntity> beenThere,
									 List<IAssociation> result);

		/// <summary>
		/// Determines whether the given entity is the parent of the specified association.
		/// </summary>
		/// <param name="assoc">The association.</param>
		/// <returns>
		/// 	<c>true</c> if the given entity is a parent of the specified association; otherwise, <c>false</c>.
		/// </returns>
		bool IsParentOf(IAssociation assoc);

		/// <summary>
		/// Determines whether the given entity is the child of the specified association.
		/// </summary>
		/// <param name="assoc">The association.</param>
		/// <returns>
		/// 	<c>true</c> if the given entity is a child of the specified association; otherwise, <c>false</c>.
		/// </returns>
		bool IsChildOf(IAssociation assoc);

		/// <summary>
		/// Returns true iff this entity is the owner of the given association.
		/// </summary>
		/// <param name="assoc">The association.</param>
		/// <returns>
		/// 	<c>true</c> if the given entity is an owner of the specified association; otherwise, <c>false</c>.
		/// </returns>
		bool IsOwnerOf(IAssociation assoc);

		/// <summary>
		/// Returns an non live view of the associations owned by this entity. <b>Only directly owned associations</b>.
		/// </summary>
		IEnumerable<IAssociation> GetDirectlyParentedAssociations();

		/// <summary>
		/// Adds the validation rule.
		/// </summary>
		/// <param name="rule">The rule.</param>
		void AddValidationRule(ValidationRule rule);

		/// <summary>
		/// Removes the validation rule.
		/// </summary>
		/// <param name="rule">The rule.</param>
		void RemoveValidationRule(ValidationRule rule);

		/// <summary>
		/// Adds the event handler.
		/// </summary>
		/// <param name="eventHandler">The event handler.</param>
		void AddEventHandler(EventHandler eventHandler);

		/// <summary>
		/// Removes the event handler.
		/// </summary>
		/// <param name="eventHandler">The event handler.</param>
		void RemoveEventHandler(EventHandler eventHandler);

		/// <summary>
		/// Adds the index.
		/// </summary>
		/// <param name="index">The index.</param>
		void AddIndex(Index index);

		/// <summary>
		/// Removes the index.
		/// </summary>
		/// <param name="index">The index.</param>
		void RemoveIndex(Index index);
		/// <summary>
		/// Adds a rule to AccessRules. UpdateAccessRules can also add rules.
		/// </summary>
		void AddAccessRule(AccessRule accessRule);
		/// <summary>
		/// Removes a rule from AccessRules.
		/// </summary>
		void RemoveAccessRule(AccessRule accessRule);
		/// <summary>
		/// Updates the entity access rules so that an entity has rules for all the roles in the app, and that the TO rules correspond to the FROM rules in all associations (of type Reference) that they are involved in.
		/// No changes are made to existing rules, other than adding the association to rules in the associations, if that is missing.
		/// </summary>
		void UpdateAccessRules();
		/// <summary>
		/// Determines whether all rules that should exist exist for the entity.
		/// </summary>
		bool AreAccessRulesUpToDate();

        /// <summary>
        /// Returns true iff one or more other entities have this entity in their generalization chain.
        /// </summary>
        bool HasSpecializations();

		/// <summary>
		/// Gets a collection of the generalizations of this entity, including self, in no particular order.
		/// </summary>
		/// <returns>IList&lt;IEntity&gt;.</returns>
		IList<IEntity> GeneralizationsIncludingSelf();
		/// <summary>
		/// Fills the given list and does not return a new one. Starting with an empty list gives
		/// the same set as GeneralizationsIncludingSelf.
		/// </summary>
		void CollectGeneralizationsIncludingSelf(List<IEntity> result);

		/// <summary>
		/// Gets a collection of the specializations (direct and indirect) of this entity, including self, in no particular order.
		/// </summary>
		/// <returns>List&lt;IEntity&gt;.</returns>
		List<IEntity> SpecializationsIncludingSelf();

		/// <summary>
		/// Gets a collection of the specializations (direct and indirect) of this entity, including self, in alphabetical order.
		/// </summary>
		/// <returns>List&lt;IEntity&gt;.</returns>
		List<IEntity> SortedSpecializationsIncludingSelf();

		/// <summary>
		/// Determines whether this entity is a specialization of the specified entity.
		/// </summary>
		/// <param name="that">The entity to check for.</param>
		/// <returns>
		/// 	<c>true</c> if this instance is specialization of the specified that; otherwise, <c>false</c>.
		/// </returns>
		bool IsSpecializationOf(IEntity that);

		/// <summary>Renames the given entity to newName without checking if an entity with that name already exists.
		/// </summary>
		/// <param name="newName">The new name.</param>
		/// <exception cref="CircularReferenceException"><c>CircularReferenceException</c>.</exception>
		/// <exception cref="EntityException"><c>EntityException</c>.</exception>
		void UnsafeRename(string newName);
		/// <summary>
		/// Checks name clashes, unlike UnsafeRename. Returns whether the rename happened.
		/// </summary>
		bool Rename(ActionMode mode, string newName);

		/// <summary>
		/// Gets the member tree. The config.PathConfig.Enclosing and the config.PathConfig.ContextType are not used here,
		/// so these can be null.
		/// </summary>
		/// <param name="targetPath">The target path.</param>
		/// <param name="config">The config.</param>
		/// <returns>Node.</returns>
		[OldStyle("Use AttributePathConfig or EntityPathConfig instead of MemberTreeConfig")]
		Utility.Trees.Node GetMemberTree(Paths.IPath targetPath, MemberTreeConfig config);

		/// <summary>
		/// Recursive step. pathSoFar and followedAReferenceSet carry the walk's state from one
		/// level to the next.
		/// </summary>
		Utility.Trees.Node GetMemberTree(MemberTreeConfig config, Paths.EntityPath pathSoFar, 
			bool followedAReferenceSet, Paths.IPath targetPath);

		/// <summary>
		/// Sets the parent entity. A chain that loops back can raise the CircularReferenceException
		/// that UnsafeRename documents.
		/// </summary>
		void SetGeneralization(IEntity generalization);
		
		/// <summary>
		/// Determines whether a particular role in the app can access, as provided by a member of (e.g. attribute or association) of this entity.
		/// This function does not take into account entity access rules, and if a role here has access, it doesn't necessarily mean that he can actually, in practice, access the member.
		/// </summary>
		bool IsMemberAccessible(IUserRole userRole, Identifier memberId, bool write);

		/// <summary>
		/// Moves a rule one place later in ValidationRules; order is kept.
		/// </summary>
		void MoveValidationRuleDown(ValidationRule validationRule);

		/// <summary>
		/// Moves a rule one place earlier in ValidationRules.
		/// </summary>
		void MoveValidationRuleUp(ValidationRule validationRule);

		/// <summary>
		/// If the given attribute is included in any index of this entity, it is removed.
		/// </summary>
		void RemoveAttributeFromIndexes(Attr attribute);
	}

	/// <summary>
	/// What may be done with an entity. A Result member carries its reason when the answer is no.
	/// </summary>
	public interface IEntityCapabilities
	{
		/// <summary>
		/// Whether objects of this entity can be counted.
		/// </summary>
		bool IsCountable { get; }

		/// <summary>
		/// General edit permission; the other members check parts on their own.
		/// </summary>
		bool CanEdit { get; }

		/// <summary>
		/// Whether this entity can have a parent.
		/// </summary>
		bool CanHaveGeneralization { get; }
		/// <summary>
		/// Whether other entities can have this one as their parent.
		/// </summary>
		bool CanHaveSpecialization { get; }

		/// <summary>
		/// Depends on the other side, so it is a method; a refusal carries its reason.
		/// </summary>
		Result CanOwnAssociation(IEntity otherSide);

		/// <summary>
		/// Whether system members can be changed.
		/// </summary>
		bool CanEditSystemMembers { get; }

		/// <summary>
		/// Permission to change Persistable.
		/// </summary>
		bool CanEditPersistable { get; }

		/// <summary>
		/// Kept apart from CanPasteAttributes.
		/// </summary>
		bool CanAddAttributes { get; }

		/// <summary>
		/// Checked apart from CanAddAttributes.
		/// </summary>
		bool CanPasteAttributes { get; }

		/// <summary>
		/// Depends on the target entity, so it is a method.
		/// </summary>
		bool CanAddAssociation(IEntity toEntity);

		/// <summary>
		/// Guards the validation rule Add, Remove and Move methods.
		/// </summary>
		bool CanEditValidationRules { get; }

		/// <summary>
		/// Guards AddEventHandler and RemoveEventHandler.
		/// </summary>
		bool CanEditEventHandlers { get; }

		/// <summary>
		/// Guards AddIndex and RemoveIndex.
		/// </summary>
		bool CanEditIndexes { get; }

		/// <summary>
		/// Guards AddAccessRule and RemoveAccessRule.
		/// </summary>
		bool CanEditAccessRules { get; }

		/// <summary>
		/// Checked apart from CanEditAccessRules.
		/// </summary>
		Result CanHaveAccessRuleXPathConstraints { get; }

		/// <summary>
		/// Whether objects of this entity can be committed; a refusal carries its reason.
		/// </summary>
		Result CanCommit { get; }

		/// <summary>
		/// Whether objects of this entity can be created; a refusal carries its reason.
		/// </summary>
		Result CanCreate { get; }

		/// <summary>
		/// Whether objects of this entity can be deleted; a refusal carries its reason.
		/// </summary>
		Result CanDelete { get; }

		/// <summary>
		/// Whether changes to objects of this entity can be rolled back; a refusal carries its
		/// reason.
		/// </summary>
		Result CanRollback { get; }

		/// <summary>
		/// Whether the entity can be written; a refusal carries its reason.
		/// </summary>
		Result CanWrite { get; }
		
		/// <summary>
		/// Checked apart from CanWrite.
		/// </summary>
		Result CanWriteAttributes { get; }

		/// <summary>
		/// Whether this entity can be used in OQL; a refusal carries its reason.
		/// </summary>
		Result CanBeUsedInOql { get; }
		/// <summary>
		/// Support depends on the function name passed in, so it is a method.
		/// </summary>
		Result SupportsXPathFunction(string function);
	}
}
