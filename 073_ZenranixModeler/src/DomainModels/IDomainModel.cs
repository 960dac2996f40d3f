/*
 * Declares a domain model owned by a module. It lists entities, associations, cross associations
 * and annotations, and offers methods to add, look up and delete them and to produce unique names.
 */
#nullable disable
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DomainModels
{ 
	public interface IDomainModel : IDocument, IDocumentBase, IHasContext, IUndoManagerProvider, IStorageUnit, IStorageObject, IDocumentObject, IHelpPageNameProvider, Zenranix.ModelSDK.Structures.IElement, IDocumentedObject
	{
		Zenranix.Modeler.Core.IModule Container {get;}
		IEnumerable<IEntity> Entities { get; }
		IEnumerable<IAssociation> Associations { get; }
		IEnumerable<IAssociation> CrossAssociations { get; }
		IEnumerable<IAnnotation> Annotations { get; }
		bool Editable { get; }
		/// <summary>
		/// Entities can be added either by name, which returns the new IEntity, or as a ready-made
		/// entity.
		/// </summary>
		IEntity AddEntity(string entityName);
		void AddEntity(IEntity entity);
		void AddAssociation(Association association);
		void AddCrossAssociation(CrossAssociation crossAssociation);
		/// <summary>
		/// Returns a list rather than a single association, so more than one match can come back
		/// for a name.
		/// </summary>
		List<IAssociation> AssociationsByName(string assocName);
		void AddAnnotation(IAnnotation annotation);
		/// <summary>
		/// The prefix defaults to "Entity", and allowNameCapture defaults to false.
		/// </summary>
		string GetUniqueEntityName(string prefix = "Entity", bool allowNameCapture = false);
		/// <summary>
		/// namePattern is a two-slot format string that defaults to "{0}_{1}". The overload below
		/// takes a finished suggested name instead of parent and child names.
		/// </summary>
		string GetUniqueAssociationName(string parentName, string childName, bool allowNameCapture = false, string namePattern = "{0}_{1}");
		string GetUniqueAssociationName(string suggestedName, bool allowNameCapture = false);
		IEnumerable<string> GetExistingNames();
		bool IsNameInUse(string name);
		void DeleteEntity(IEntity entity);
		/// <summary>
		/// Each kind of element has its own delete method, matching the separate add methods above.
		/// </summary>
		void DeleteAssociation(IAssociation association); 
 		void DeleteAnnotation(IAnnotation annotation);
		void UpdateSecurity();
	}
}
