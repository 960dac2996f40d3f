using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.DataGrids
{
	using DataSource = Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.DataSource;

	/// <summary>
	/// A grid that shows the objects of its data source (the database, an XPath query, a microflow,
	/// a nanoflow or an association) as rows of columns.
	/// </summary>
	[ModelClass("Forms", "DataGrid", SdkName = "Pages$DataGrid")]
	public sealed class DataGrid : ColumnGrid
	{
		public DataGrid(IWidgetContainer container) : base(container)
		{
		}

		/// <summary>
		/// With init the grid gets its default data source, as a grid placed on a page does.
		/// </summary>
		public DataGrid(IWidgetContainer container, bool init) : this(container)
		{
			if (init)
				UndoManager.JustDo(this, InitializeDataSource);
		}

		public override IList<Type> AllowedDataSources => new[] { typeof(GridDatabaseSource), typeof(GridXPathSource), typeof(MicroflowSource), typeof(NanoflowSource), typeof(AssociationSource) };

		protected override DataSource GetDefaultDataSource() => new GridDatabaseSource(this);

		public override string GetNamePrefix() => "dataGrid";

		public override string GetHelpPageName() => "data-grid";
	}
}
