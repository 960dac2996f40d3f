/*
 * Replaces the Arial and Tahoma font families with Helvetica throughout the project's document
 * templates. Convert passes each template to convertDocumentTemplate, which fixes the template's
 * own style and then hands every widget from GetAllWidgets to convertWidget. That method fixes any
 * widget with styling, and for data grids also fixes each column's style and its even-row and
 * odd-row cell styles. Every check reads the shared UnsupportedFonts list, so adding a family
 * there widens the replacement everywhere.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DocumentTemplates.Documents;
using Zenranix.Modeler.DocumentTemplates.Documents.Styling;
using Zenranix.Modeler.DocumentTemplates.Documents.Widgets;
using Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Grids;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Utility;


namespace Zenranix.Modeler.DocumentTemplates.Conversions
{
	public class FontConversion : OneTimeConversionBase
	{
		/// <summary>
		/// This list is public and mutable, so any change to it alters which families every later
		/// conversion replaces.
		/// </summary>
		public static readonly List<MxFontFamily> UnsupportedFonts = new List<MxFontFamily> { MxFontFamily.Arial, MxFontFamily.Tahoma };

		public override string Name => nameof(FontConversion);

		public override void Convert(IProject project)
		{
			project.GetDocuments<DocumentTemplate>(false, true).ForEach(convertDocumentTemplate);
		}

		private void convertDocumentTemplate(DocumentTemplate documentTemplate)
		{
			if (UnsupportedFonts.Contains(documentTemplate.Style.FontFamily))
			{
				documentTemplate.Style.FontFamily = MxFontFamily.Helvetica;
			}
			documentTemplate.GetAllWidgets().ForEach(convertWidget);
		}

		private void convertWidget(Widget widget)
		{
			var styledWidget = widget as IHasStyling;
			// Widgets without styling are skipped here but can still be data grids, so the grid
			// check below runs regardless.
			if (styledWidget != null && UnsupportedFonts.Contains(styledWidget.Style.FontFamily))
			{
				styledWidget.Style.FontFamily = MxFontFamily.Helvetica;
			}

			var dataGrid = widget as MxDataGrid;
			if (dataGrid != null)
			{
				dataGrid.Columns.ForEach(column =>
				{
					if (UnsupportedFonts.Contains(column.Style.FontFamily))
					{
						column.Style.FontFamily = MxFontFamily.Helvetica;
					}
					// Row cells may be null, so they are checked before their style is read; a
					// column without them has only its own style replaced.
					if (column.EvenRowsCell != null && UnsupportedFonts.Contains(column.EvenRowsCell.Style.FontFamily))
					{
						column.EvenRowsCell.Style.FontFamily = MxFontFamily.Helvetica;
					}
					if (column.OddRowsCell != null && UnsupportedFonts.Contains(column.OddRowsCell.Style.FontFamily))
					{
						column.OddRowsCell.Style.FontFamily = MxFontFamily.Helvetica;
					}
				});
			}
		}
	}
}
