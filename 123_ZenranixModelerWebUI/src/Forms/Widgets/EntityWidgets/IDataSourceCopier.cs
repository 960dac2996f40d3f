/*
 * Copies settings between database and XPath data sources for grids and list views, in both
 * directions; each method name gives the direction, with the first argument as the source and the
 * second as the target.
 */
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Database;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.XPath;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets
{
	internal interface IDataSourceCopier
	{
		void CopyGridDatabaseToXPath(GridDatabaseSource databaseSource, GridXPathSource xpathSource);
		void CopyListViewDatabaseToXPath(ListViewDatabaseSource databaseSource, ListViewXPathSource xpathSource);
		void CopyGridXPathToDatabase(GridXPathSource xpathSource, GridDatabaseSource databaseSource);
		void CopyListViewXPathToDatabase(ListViewXPathSource xpathSource, ListViewDatabaseSource databaseSource);
	}
}
