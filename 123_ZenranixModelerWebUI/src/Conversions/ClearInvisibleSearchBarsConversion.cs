/*
 * One-time project conversion that empties the item lists of search bars whose type is None.
 * Search bars of any other type, and None bars that are already empty, are left untouched.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars;


namespace Zenranix.Modeler.WebUI.Conversions
{
    class ClearInvisibleSearchBarsConversion : OneTimeConversionBase
    {

        public override string Name
        {
            get { return "ClearInvisibleSearchBarsConversion"; }
        }


        public override void Convert(IProject project)
        {
            foreach (var searchBar in project.GetAllStorageObjects<SearchBar>())
                if (searchBar.Type == SearchBarTypeEnum.None && searchBar.Items.Any())
                    searchBar.ClearItems();
        }
    }
}
