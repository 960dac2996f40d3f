/*
 * Adds a missing enumeration definition to each business event message attribute whose type is an
 * enumeration attribute type, copying the names of that type's values into new items.
 * Convert(IProject) collects every BusinessEventService document from the project's source
 * modules. The private Convert walks its definition's channels and messages down to their
 * attributes, and ConvertAttribute does the work for each attribute.
 */
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.BusinessEvents.Model;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.BusinessEvents.Conversions
{
	public class ConvertBusinessEventsEnumerationSnapshot : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertBusinessEventsEnumerationSnapshot"; }
		}

		public override void Convert(IProject project)
		{
			project.GetModules(ModuleTypeFilter.Source, AppStoreModuleFilter.Both).ToList()
					.SelectMany(m => m.GetDocuments<BusinessEventService>(true))
					.ForEach(Convert);
		}

		private static void Convert(BusinessEventService businessEventService)
		{
			// A service with no definition has no channels to visit.
			if (businessEventService.Definition == null) return;
			businessEventService.Definition.Channels.SelectMany(i => i.Messages)
				.SelectMany(k => k.Attributes)
				.ForEach(ConvertAttribute);
		}

		private static void ConvertAttribute(MessageAttribute attribute)
		{
			var attributeType = attribute.AttributeType as DomainModels.EnumerationAttributeType;
			// An attribute that already holds a definition is left alone, so a second run adds no
			// duplicate items.
			if (attributeType == null || attribute.EnumerationDefinition != null) return;

			attribute.EnumerationDefinition = new AttributeEnumeration(attribute);

			foreach (var enumValue in attributeType.GetEnumerationValues())
			{
				attribute.EnumerationDefinition.Items.Add(new AttributeEnumerationItem(attribute.EnumerationDefinition)
				{
					Value = enumValue.Name
				});
			}
		}
	}
}
