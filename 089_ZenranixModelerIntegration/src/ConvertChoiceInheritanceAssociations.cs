/*
 * For every import mapping, walks each root mapping element tree depth first. Each object element
 * whose direct parent is a choice or inheritance type gets the parent's association id. FixIDs
 * runs on each import mapping after its tree is updated.
 */
using System.Linq;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration
{
	public class ConvertChoiceInheritanceAssociations : OneTimeConversionBase
	{
		public override string Name => nameof(ConvertChoiceInheritanceAssociations);

		public override void Convert(IProject project)
		{
			foreach (var importMapping in ProjectUtil.GetDocuments<IImportMapping>(project, false, true).ToList())
			{
				PerformConvert(importMapping);
				FixIDs(importMapping);
			}
		}

		public void PerformConvert(IImportMapping importMapping)
		{
			foreach (var rootMappingElement in importMapping.RootMappingElements)
			{
				UpdateAssociations(rootMappingElement);
			}
		}

		private void UpdateAssociations(IObjectMappingElement objectMappingElement)
		{
			// Roots and children of ordinary parents keep their own AssociationId. The copy
			// happens before recursing, so in a chain of choice parents each parent is already
			// updated when its child reads it.
			if (objectMappingElement.DirectParent != null && objectMappingElement.DirectParent.IsChoiceOrInheritanceType)
			{
				objectMappingElement.AssociationId = objectMappingElement.DirectParent.AssociationId;
			}

			foreach (var child in objectMappingElement.ObjectChildren)
			{
				UpdateAssociations(child);
			}
		}
	}
}
