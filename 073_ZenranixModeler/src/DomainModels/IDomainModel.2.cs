namespace Zenranix.Modeler.DomainModels
{
	using System;
	using System.Collections.Generic;

	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.UserInterface;
	using System.ComponentModel.Design.Serialization;

	/// <summary> 
	/// Interface IDomainModel
	///</summary>
	public interface IDomainModel
		:
			IDocument,
			Zenranix.Modeler.Storage.IStorageUnit,
			Zenranix.Modeler.Storage.IStorageObject,
			Zenranix.Modeler.Common.IDocumentObject,
			Zenranix.Modeler.Utility.IUndoManagerProvider,
			Zenranix.Modeler.Common.IHelpPageNameProvider,
			Zenranix.Modeler.Projects.IHasContext,
			Zenranix.ModelSDK.Structures.IElement,
			Zenranix.Modeler.Common.IDocumentedObject

	{
		/// <summary>
		/// Gets the container.
		/// </summary>
		/// <value>The container.</value>
		Core.IModule Container
		{
			// The module that holds this domain model.
			get;
		}

		/// <summary>
		/// Gets the entities.
		/// </summary>
		/// <value>The entities.</value>
		IEnumerable<IEntity> Entities
		{
			// Entities declared in this model; add through AddEntity and remove through
			// DeleteEntity.
			get;
		}

		/// <summary>
		/// Gets the associations.
		/// </summary>
		/// <value>The associations.</value>
		IEnumerable<IAssociation> Associations
		{
			// Associations in this model; add through AddAssociation and remove through
			// DeleteAssociation.
			get;
		}

		/// <summary>
		/// Kept apart from Associations and added through AddCrossAssociation, so callers needing
		/// both must read both.
		/// </summary>
		IEnumerable<IAssociation> CrossAssociations
		{
			get;
		}

		/// <summary>
		/// Gets the annotations.
		/// </summary>
		/// <value>The annotations.</value>
		IEnumerable<IAnnotation> Annotations
		{
			// Annotations in this model; remove through DeleteAnnotation.
			get;
		}

		/// <summary>
		/// Gets a value indicating whether this instance is editable.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is editable; otherwise, <c>false</c>.
		/// </value>
		bool Editable
		{
			// Read-only; when false, callers should make no changes to this model.
			get;
		}
		
		/// <summary>
		/// Adds the entity.
		/// </summary>
		/// <param name="entityName">Name of the entity.</param>
		/// <returns>IEntity.</returns>
		IEntity AddEntity(string entityName);

		/// <summary>
		/// Adds the entity.
		/// </summary>
		/// <param name="entity">The entity.</param>
		void AddEntity(IEntity entity);
		/// <summary>
		/// Takes the concrete Association type; cross associations go through AddCrossAssociation.
		/// </summary>
		void AddAssociation(Association association);

		/// <summary>
		/// Adds a cross association; it shows up in CrossAssociations, not in Associations.
		/// </summary>
		void AddCrossAssociation(CrossAssociation crossAssociation);

		/// <summary>
		/// Gets the associations by name.
		/// </summary>
		/// <param name="assocName">The name of the association.</param>
		List<IAssociation> AssociationsByName(string assocName);

		/// <summary>
		/// Creates a unique name for an entity
		/// </summary>
		/// <param name="prefix">The prefix of the new name.</param>
		/// <param name="allowNameCapture">if set to <c>true</c> [allow name capture].</param>
		/// <returns>System.String.</returns>
		string UniqueEntityName(string prefix = "Entity", bool allowNameCapture = false);

		/// <summary>
		/// Creates a unique name for an association.
		/// </summary>
		/// <param name="parentName">Name of the parent.</param>
		/// <param name="childName">Name of the child.</param>
		/// <param name="allowNameCapture">if set to <c>true</c> [allow name capture].</param>
		/// <param name="namePattern">The name pattern.</param>
		/// <returns>System.String.</returns>
		string UniqueAssociationName(string parentName, string childName, bool allowNameCapture = false, string namePattern = "{0}_{1}");

		/// <summary>
		/// Creates a unique name for an association with the given base name.
		/// </summary>
		string UniqueAssociationName(string suggestedName, bool allowNameCapture = false);

		/// <summary>
		/// Returns the names of all entities and associations in any domain model.
		/// </summary>
		IEnumerable<string> GetExistingNames();

		/// <summary>
		/// Determines whether a name is in use.
		/// </summary>
		/// <param name="name">The name to be used by an entity</param>
		/// <returns>
		/// 	<c>true</c> if the name is in use; otherwise, <c>false</c>.
		/// </returns>
		bool IsNameInUse(string name);

		/// <summary>
		/// Raises the ApiChanged event, propagating a change in the 'published API' of the module this domain model is containd in 
		/// </summary>
		void RaiseApiChanged(bool updateSecurity = false);

		/// <summary>
		/// Deletes the entity.
		/// </summary>
		/// <param name="entity">The entity.</param>
		void DeleteEntity(IEntity entity);

		/// <summary>
		/// Deletes the association.
		/// </summary>
		/// <param name="association">The association.</param>
		void DeleteAssociation(IAssociation association);
		/// <summary>
		/// Removes the annotation from this model.
		/// </summary>
		void DeleteAnnotation(IAnnotation annotation);
	}
}
