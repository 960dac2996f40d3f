/*
 * Walks every import mapping's object elements depth first. For each choice element, it pushes the
 * element's object handling, backup handling and mapping microflow call down to its direct object
 * children. It then resets the choice itself to Create with no microflow call. Each child gets its
 * own copy of the microflow call from Replicator.MakeCopy, with the child as owner. FixIDs runs on
 * each mapping only after its whole tree is done.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Opens all export mappings and fixes the ObjectHandling value of choices.
	/// children get the choices ObjectHandling and the choices ObjectHandling is set to Create
	/// </summary>
	public class ConvertExportMappingForChoiceObjectHandling : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertExportMappingForChoiceObjectHandling"; }
		}

		public override void Convert(IProject project)
		{
			var importMappings = project.GetDocuments<IImportMapping>(false, true).ToList();
			foreach(var importMapping in importMappings)
			{
				foreach (var objectMappingElement in importMapping.RootMappingElements)
				{
					MoveChoiceObjectHandling(objectMappingElement);
				}
				FixIDs(importMapping);
			}
		}

		private void MoveChoiceObjectHandling(IObjectMappingElement objectMappingElement)
		{
			if (objectMappingElement.IsChoiceType)
			{
				foreach (var childObjectMappingElement in objectMappingElement.ObjectChildren)
				{
					childObjectMappingElement.ObjectHandling = objectMappingElement.ObjectHandling;
					childObjectMappingElement.ObjectHandlingBackup = objectMappingElement.ObjectHandlingBackup;
					// A null parent call gives a null child call, so any call the child had before
					// is replaced either way.
					IMappingMicroflowCall parentMicroflowCall = null;
					if (objectMappingElement.MappingMicroflowCall != null)
					{
						parentMicroflowCall = Zenranix.Modeler.Common.Replicator.MakeCopy(objectMappingElement.MappingMicroflowCall, childObjectMappingElement, typeof(IObjectMappingElement));
					}
					childObjectMappingElement.MappingMicroflowCall = parentMicroflowCall;
				}
				// The choice is reset only after the loop, because the children must read its
				// values first.
				objectMappingElement.ObjectHandling = ObjectHandlingEnum.Create;
				objectMappingElement.ObjectHandlingBackup = ObjectHandlingBackupEnum.Create;
				objectMappingElement.MappingMicroflowCall = null;
			}
			// Recursion runs after the choice is reset, so a choice nested under a choice is
			// processed with the values it has just received.
			foreach (var childObjectMappingElement in objectMappingElement.ObjectChildren)
			{
				MoveChoiceObjectHandling(childObjectMappingElement);
			}
		}
	}
}
