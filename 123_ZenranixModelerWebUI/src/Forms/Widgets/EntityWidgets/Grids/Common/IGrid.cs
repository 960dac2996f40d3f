using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SortBars;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common
{
	/// <summary>
	/// Common contract for grid widgets. Entity is redeclared with new to narrow it to IEntity,
	/// hiding the inherited member of the same name.
	/// </summary>
	public interface IGrid : IFormsElementContainer, IGridSortBarContainer, IEntityContext
	{
		/// <summary>
		/// Gets a value indicating whether the control bar (new button) is visible.
		/// </summary>
		bool IsControlBarVisible { get; }

		/// <summary>
		/// Gets the selection mode.
		/// </summary>
		GridSelectionMode SelectionMode { get; }

		/// <summary>
		/// Gets the paging bar type.
		/// </summary>
		ShowPagingBarType ShowPagingBar { get; }

		/// <summary>
		/// Gets a value indicating whether multiple buttons are visible in the grid.
		/// </summary>
		bool MultiSelect { get; }

		/// <summary>
		/// Gets the entity.
		/// </summary>
		new IEntity Entity { get; }

		/// <summary>
		/// Gets the data source.
		/// </summary>
		DataSource DataSource { get; }
	}
}
