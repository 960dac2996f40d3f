/*
 * Turns off schema validation on import and export actions in every microflow whose mapping comes
 * from an imported web service. ConvertInternal does the work and returns the microflows it looked
 * at. Convert then calls FixIDs on each of them.
 */
using System.Collections.Generic;
using System.Linq;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Set validation of schema to false when webservice mapping is wsdl.
	/// </summary>
	public class ConvertWsdlValidateSchemaNotSupported : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertWsdlValidateSchemaNotSupported"; }
		}

		public override void Convert(IProject project)
		{
			foreach (var converted in ConvertInternal(project))
			{
				FixIDs(converted);
			}
		}

		/// <summary>
		/// This method is not an iterator, so all microflows are converted before it returns. The
		/// returned array holds every microflow, whether or not any of its actions changed.
		/// </summary>
		public static IEnumerable<IStorageObject> ConvertInternal(IProject project)
		{
			var microflows = project.GetDocuments<Zenranix.Modeler.Microflows.Microflow>(false, true).ToArray();
			foreach (var microflow in microflows)
			{
				foreach (var action in microflow.GetAllStorageObjects<Zenranix.Modeler.Microflows.ActionActivity>())
				{
					// Both casts are tried on each activity's action, so import and export actions
					// are found in one pass.
					var importAction = action.Action as ImportAction;
					if (importAction != null)
					{
						ConvertImportAction(importAction);
					}
					var exportAction = action.Action as ExportAction;
					if (exportAction != null)
					{
						ConvertExportAction(exportAction);
					}
				}
			}
			return microflows;
		}

		private static void ConvertImportAction(ImportAction importAction)
		{
			// A null mapping makes the ?. chain null, so the action is skipped. Validation is
			// switched off only when the mapping has an ImportedWebServiceId.
			if (importAction.ImportMapping?.ImportedWebServiceId != null && importAction.IsValidationRequired)
			{
				importAction.IsValidationRequired = false;
			}
		}

		private static void ConvertExportAction(ExportAction exportAction)
		{
			if (exportAction.ExportMapping?.ImportedWebServiceId != null && exportAction.IsValidationRequired)
			{
				exportAction.IsValidationRequired = false;
			}
		}
	}
}
