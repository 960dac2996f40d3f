/*
 * Names an association within a module, with the module identifier as its parent. Name lookup
 * covers both the module's Associations and CrossAssociations, so the two kinds share one naming
 * scope. IsSystemAssociationIdentifier is true only for "owner" or "changedBy" in the system
 * module.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
	[UIName("Association")]
	public class AssociationIdentifier : IdentifierWithParent<AssociationIdentifier, IAssociation, IModule>
	{
		public AssociationIdentifier(ModuleIdentifier moduleIdentifier, string assocName) : base(moduleIdentifier, assocName)
		{}

		[FromStorage]
		public new static AssociationIdentifier FromString(string text)
		{
			return Identifier.FromString<AssociationIdentifier>(text, typeof(ModuleIdentifier));
		}

		protected override IEnumerable<IAssociation> GetObjectsInSameScope(IModule parent)
		{
			return parent.DomainModel.Associations.Concat(parent.DomainModel.CrossAssociations);
		}

		public bool IsSystemAssociationIdentifier()
		{
			return ParentId.Equals(SystemModule.ModuleId) && (Name == "owner" || Name == "changedBy");
		}
	}
}
