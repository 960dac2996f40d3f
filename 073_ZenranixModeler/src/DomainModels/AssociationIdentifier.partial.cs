/*
 * Identifies an association by the identifier of its module and the association's name. Name
 * lookup covers both the module's associations and its cross-module associations. To find the
 * owning document, it resolves the module and takes that module's domain model.
 */
namespace Zenranix.Modeler.DomainModels
{
	using System;
	using System.Linq;
	using Zenranix.Modeler.Projects;
	using Zenranix.Modeler.Common;
	using System.Collections.Generic;
	using Zenranix.Modeler.Storage;
	using Zenranix.Modeler.Core;
	using Zenranix.Modeler.Utility;
	
	[UINameAttribute("Association")]
	public class AssociationIdentifier : IdentifierWithParent<AssociationIdentifier, IAssociation, IModule>
	{
		public  AssociationIdentifier(ModuleIdentifier moduleIdentifier, string assocName): base(moduleIdentifier,assocName)
		{
		}
	
		/// <summary>
		/// Parses stored text into an identifier whose parent part is read as a ModuleIdentifier.
		/// </summary>
		[FromStorage]
		public static AssociationIdentifier FromString(string text)
		{ return Identifier.FromString<AssociationIdentifier>(text, typeof(ModuleIdentifier)); }
	
		protected override IEnumerable<IAssociation> GetObjectsInSameScope(IModule parent)
		{
			// Cross associations are included, so a name is searched across both lists of the
			// module's domain model.
			return parent.DomainModel.Associations.Concat(parent.DomainModel.CrossAssociations);
		}
	
		public override Result<IDocument> GetDocument(IHasContext context)
		{
			// Any failure from resolving the module passes through Then, and only a successful
			// module is mapped to its domain model.
			Result<IIdentifiable> token = ParentId.ResolveUntypedUncached(context);
			return token.Then<IDocument>((identifiable) => ((IModule)identifiable).DomainModel);
		}
	
		public bool IsSystemAssociationIdentifier()
		{
			// True only for the names "owner" and "changedBy" in the system module.
			return ParentId.Equals(SystemModule.ModuleId) && (Name == "owner" || Name == "changedBy");
		}
	}
}
