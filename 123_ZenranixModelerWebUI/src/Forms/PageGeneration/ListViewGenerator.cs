/*
 * Fills a list view with generated widgets for an entity and rebuilds its search setup. Editable
 * list views on writable entities get an editor; all others get a viewer. Any existing sort order
 * is cleared. Search paths are added only for read-only list views outside native documents, and
 * only for attribute types the database source allows.
 */
using System;
using System.Linq;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.PageGeneration
{
	public static class ListViewGenerator
	{
		public static void GenerateContentOf(ListView listView, IEntity entity, string languageCode)
		{
			if (listView.Editable && listView.Entity.Capabilities.CanWrite.Successful)
				DataViewGenerator.GenerateEntityEditor(entity, listView, listView.Widgets, languageCode);
			else
				DataViewGenerator.GenerateEntityViewer(entity, listView, listView.Widgets, languageCode);

			(listView.DataSource as SortableEntityPathSource)?.SortBar.Clear();

			DataSource source = listView.DataSource;
			IHaveListViewSearch sourceWithSearch = source as IHaveListViewSearch;
			if (sourceWithSearch != null)
			{
				// Search is cleared whenever the source supports it, so an editable list view, or
				// one inside a native document, ends with no search paths.
				sourceWithSearch.Search.Clear();

				if (!listView.Editable && !listView.InsideNativeDocument())
					PageGeneratorUtil.GetAttributesToGenerate(entity, listView)
						.Where(a => ListViewDatabaseSource.AllowedSearchTypes.Contains(a.Type.GetType()))
						.ForEach(a => sourceWithSearch.Search.AddSearchPath(new AttributePath(a)));
			}
		}
	}
}
