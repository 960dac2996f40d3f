/*
 * Moves the wait-for-search flag and search bar type from each grid-based data source onto its
 * Search object. It then runs FixIDs once for each document that holds a SearchBar.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Util;
using System.Linq;

namespace Zenranix.Modeler.WebUI.Conversions
{
  class ExtendsGridSearchBarConversion : OneTimeConversionBase
  {
    public override string Name => nameof(ExtendsGridSearchBarConversion);

    public override void Convert(IProject project)
    {
      project.GetAllStorageObjects<GridBaseSource>().ForEach(source =>
      {
        // The copy below reads source.Search, so it relies on this SearchBar assignment to fill
        // Search when it was null.
        if (source.Search == null)
          source.SearchBar = new SearchBar(source);

        source.Search.WaitForSearch = source.WaitForSearch;
        source.Search.Type = source.SearchBarType;
      });

      // Distinct makes a document that holds several search bars reach FixIDs only once.
      project.GetAllStorageObjects<SearchBar>().Select(x => x.GetDocument()).Distinct().ForEach(FixIDs);
    }
  }
}
