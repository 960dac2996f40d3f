/*
 * A one-time conversion that copies capability flags from cached schema data onto stored objects.
 * Mapped values get Sortable and Filterable, entity sources get Countable, and association sources
 * get navigability. An object with no matching schema data is left unchanged, and FixIDs is not
 * called for it.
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
	public class ConvertCapabilitiesToSource : OneTimeConversionBase
	{
		public override string Name => "ConvertCapabilitiesToSource";

		public override void Convert(IProject project)
		{
			project.GetAllStorageObjects<ODataMappedValue>()
				.ForEach(Convert);

			project.GetAllStorageObjects<ODataRemoteEntitySource>()
				.ForEach(Convert);
			
			project.GetAllStorageObjects<ODataRemoteAssociationSource>()
				.ForEach(Convert);
		}

		private void Convert(ODataMappedValue mappedValue)
		{
			// The schema attribute is matched by RemoteName on the entity source two containers
			// up. A missing schema entity or a missing match skips the value.
			var schemaAttribute = mappedValue.Container.Container.SchemaEntity
				?.Attributes.FirstOrDefault(attr => attr.RemoteName == mappedValue.RemoteName);

			if (schemaAttribute != null)
			{
				mappedValue.Sortable   = schemaAttribute.Sortable;
				mappedValue.Filterable = schemaAttribute.Filterable;
				FixIDs(mappedValue);
			}
		}
		
		private void Convert(ODataRemoteEntitySource entitySource)
		{
			if (entitySource.SchemaEntity != null)
			{
				entitySource.Countable = entitySource.SchemaEntity.Countable;
				FixIDs(entitySource);
			}
		}

		private void Convert(ODataRemoteAssociationSource associationSource)
		{
			var schemaEntity = associationSource.SchemaAssociation;
			if (schemaEntity != null)
			{
				// The schema's navigability value is cast into the domain model's Navigability
				// enum by its underlying value.
				associationSource.AssociationNavigability = (Zenranix.Modeler.DomainModels.Navigability)schemaEntity.Navigability;
				FixIDs(associationSource);
			}
		}
	}
}
