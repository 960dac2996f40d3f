using System;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels.Util;
using Zenranix.Modeler.DomainModels.Operations.Impl;
using Zenranix.Modeler.DomainModel;
using Zenranix.Modeler.DomainModels.Operations;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects.Objects.Impl.Mutable;
using Zenranix.Modeler.Util;
using Zenranix.Modeler.DomainModel.Extensibility;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.XsdReader;
using Zenranix.Modeler.DomainModels.Relationships;
using Zenranix.Modeler.DomainModels.Rules;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects.Objects;
using Zenranix.Modeler.Log;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.DataGrids.ControlBars.ExportToExcel
{
	/// <summary>
	/// One-time project upgrade that turns UseExcelDateType off on every export-to-spreadsheet
	/// button in the project.
	/// </summary>
	class ExcelButtonUseDateTypeConversion : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ExcelButtonUseDateTypeConversion"; } 
		}
		
		public override void Convert(IProject project)
		{
			// No per-button condition: a button already set to true is reset as well.
			foreach (DataGridExportToExcelButton button in ((IStorageObject) project).GetAllStorageObjects<DataGridExportToExcelButton>())
				button.UseExcelDateType = false;
		}
	}
}
