/*
 * A one-time conversion that copies Creatable and Deletable flags from cached schema data onto
 * entity sources, association sources and mapped values. An object with no matching schema data is
 * left unchanged, and FixIDs is not called for it.
 */
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Integration
{
	public class ConvertCreatableDeletable : OneTimeConversionBase
	{
		public override string Name => "ConvertCreatableDeletable";

		public override void Convert(IProject project)
		{
			project.GetAllStorageObjects<ODataRemoteEntitySource>()
				.ForEach(Convert);

			project.GetAllStorageObjects<ODataRemoteAssociationSource>()
				.ForEach(Convert);

			project.GetAllStorageObjects<ODataMappedValue>()
				.ForEach(Convert);
		}

		private void Convert(ODataRemoteEntitySource entitySource)
		{
			var schemaEntity = entitySource.SchemaEntity;
			if (schemaEntity != null)
			{
				entitySource.Creatable = schemaEntity.Creatable;
				entitySource.Deletable = schemaEntity.Deletable;
				FixIDs(entitySource);
			}
		}
		
		private void Convert(ODataRemoteAssociationSource associationSource)
		{
			// The owning service is reached through the parent entity's source. This works only
			// when that source is an OData remote entity source, and null otherwise.
			var schemaService = (associationSource.Container.Parent.Source as ODataRemoteEntitySource)?.ConsumedODataService;
			// The schema association is matched by its Id against the source's RemoteId, and both
			// creatable-from-child and creatable-from-parent are then copied across.
			var schemaAssociation = schemaService?.Schema.Associations.FirstOrDefault(a => a.Id == associationSource.RemoteId);
			if (schemaAssociation != null)
			{
				associationSource.AssociationCreatableFromChild = schemaAssociation.CreatableFromChild;
				associationSource.AssociationCreatableFromParent= schemaAssociation.CreatableFromParent;
				FixIDs(associationSource);
			}
		}
		
		private void Convert(ODataMappedValue mappedValue)
		{
			// The schema attribute is matched by RemoteName, and only its Creatable flag is
			// copied.
			var schemaAttribute = mappedValue.Container.Container.SchemaEntity
				?.Attributes.FirstOrDefault(attr => attr.RemoteName == mappedValue.RemoteName);
			if (schemaAttribute != null)
			{
				mappedValue.Creatable = schemaAttribute.Creatable;
				FixIDs(mappedValue);
			}
		}
	}
}
