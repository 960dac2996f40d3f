/*
 * Clears the search bar object of every grid data source in any form whose search bar type is
 * None.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids;

namespace Zenranix.Modeler.WebUI.Conversions
{
	internal class EmptySearchBarConversion : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertGridEmptySearchBar"; }
		}

		public override void Convert(IProject project)
		{
			foreach (var source in project
				.GetDocuments<FormBase>(false, true)
				.SelectMany(f => f.GetAllStorageObjects<GridBaseSource>()))
			{
				// Sources with any other search bar type keep their search bar untouched.
				if (source.SearchBarType == SearchBarTypeEnum.None)
				{
					source.SearchBar = null;
				}
			}
		}
	}
}
