/*
 * A one-time project conversion that sets UseExcelDateType to false on every export-to-Excel
 * button of a data grid in the project.
 */
using System;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.DataGrids.ControlBars.ExportToExcel
{
	class ExcelButtonUseDateTypeConversion : OneTimeConversionBase
	{
		public override string Name
		{
			// This fixed name identifies the conversion.
			get { return "ExcelButtonUseDateTypeConversion"; } 
		}
		
		public override void Convert(IProject project)
		{
			foreach (DataGridExportToExcelButton button in project.GetAllStorageObjects<DataGridExportToExcelButton>())
				button.UseExcelDateType = false;
		}
	}
}
