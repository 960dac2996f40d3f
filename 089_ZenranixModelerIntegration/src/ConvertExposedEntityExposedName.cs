/*
 * For every message definition collection, converts each entity message definition that has an
 * exposed entity. It swaps the entity's external item name and external name, and fills blank
 * exposed attribute names with their default external names. It then writes the entity's exposed
 * name onto the root elements of mapping documents that reference that message definition. The
 * mapping documents are loaded once and shared by all collections.
 */
using System.Collections.Generic;
using System.Linq;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration
{
	public class ConvertExposedEntityExposedName : OneTimeConversionBase
	{
		public override string Name => nameof(ConvertExposedEntityExposedName);

		public override void Convert(IProject project)
		{
			// Loaded once and reused for every collection instead of being queried per collection.
			var mappingDocuments = Projects.ProjectUtil.GetDocuments<MappingDocument>(project, false, true).ToList();

			foreach (var messageDefinitionCollection in Projects.ProjectUtil.GetDocuments<MessageDefinitionCollection>(project, false, true).ToList())
			{
				PerformConvert(messageDefinitionCollection, mappingDocuments);
				FixIDs(messageDefinitionCollection);
			}
		}

		public static void PerformConvert(MessageDefinitionCollection messageDefinitionCollection, List<MappingDocument> mappingDocuments)
		{
			foreach (var entityMessageDefinition in messageDefinitionCollection.MessageDefinitions.OfType<EntityMessageDefinition>().Where(m => m.ExposedEntity != null))
			{
				// A three-step swap through a temporary: item name "A" and external name "B"
				// become "B" and "A".
				string exposedName = entityMessageDefinition.ExposedEntity.ExternalItemName;
				entityMessageDefinition.ExposedEntity.ExternalItemName = entityMessageDefinition.ExposedEntity.ExternalName;
				entityMessageDefinition.ExposedEntity.ExternalName = exposedName;

				ConvertAttributes(entityMessageDefinition.ExposedEntity);
				ConvertMappingDocuments(mappingDocuments, entityMessageDefinition);
			}
		}

		private static void ConvertAttributes(ExposedEntity exposedEntity)
		{
			foreach (var item in exposedEntity.Children.OfType<ExposedAttribute>())
			{
				// Both null and empty names count as blank; attributes that already have a name
				// keep it.
				if (string.IsNullOrEmpty(item.ExposedName))
				{
					item.ExposedName = item.DefaultExternalName;
				}
			}
		}

		private static void ConvertMappingDocuments(List<MappingDocument> mappingDocuments, EntityMessageDefinition entityMessageDefinition)
		{
			// Mapping documents without a message definition id are skipped. Matching uses Equals
			// against the definition's Identifier, and every root element of a match gets the
			// entity's current ExposedName.
			foreach (var mappingDocument in mappingDocuments.Where(m => m.MessageDefinitionId != null && m.MessageDefinitionId.Equals(entityMessageDefinition.Identifier)))
			{
				foreach (var rootObjectMappingElement in mappingDocument.RootMappingElements)
				{
					rootObjectMappingElement.ExposedName = entityMessageDefinition.ExposedEntity.ExposedName;
				}
			}
		}
	}
}
