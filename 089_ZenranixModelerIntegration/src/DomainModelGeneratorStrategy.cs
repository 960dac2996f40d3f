/*
 * Generates new entities in a domain model from mapping elements. The type of the first element
 * chooses an import or export generator. All elements go to that one generator, and positions are
 * set once afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.WebServices;

namespace Zenranix.Modeler.Integration
{
	public class DomainModelGeneratorStrategy : IDomainModelMappingStrategy
	{
		public Element RootElement { get; set; }
		public SystemEntityType SystemEntityType { get; set; }


		public IEntity Map(IList<IObjectMappingElement> mappingElements, IDomainModel domainModel, IDictionary<string, IEntity> predefinedParameterNameMapping = null)
		{
			IObjectMappingElement d = mappingElements.FirstOrDefault();
			
			if (d is ImportMappingObjectElement)
			{
				ImportMappingDomainModelGenerator generator = new ImportMappingDomainModelGenerator(RootElement, domainModel);

				foreach (IObjectMappingElement element in mappingElements)
					generator.Generate(element as ImportMappingObjectElement, SystemEntityType);
				generator.SetPositions();
			}
			else if (d is ExportMappingObjectElement)
			{
				ExportMappingDomainModelGenerator generator = new ExportMappingDomainModelGenerator(RootElement, domainModel);

				foreach (IObjectMappingElement element in mappingElements)
					generator.Generate(element as ExportMappingObjectElement, SystemEntityType);
				generator.SetPositions();

				// Only the export branch returns a root entity; the import branch and an empty
				// list yield null.
				return generator.Root;
			}
			return null;
		}
	}
}
