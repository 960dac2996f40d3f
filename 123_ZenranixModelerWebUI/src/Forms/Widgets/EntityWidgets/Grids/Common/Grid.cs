using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.PageGeneration;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SortBars;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common
{
	using DataSource = Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.DataSource;

	/// <summary>
	/// A widget that shows the objects of its data source as rows (a data grid, template grid or
	/// reference set selector), with a control bar of buttons that act on the selected rows.
	/// </summary>
	[ModelClass("Forms", "Grid", SdkName = "Pages$Grid")]
	public abstract class Grid : EntityWidget, IGrid, IGridBaseSourceContainer, IListWidget
	{
		private readonly UndoAware<GridControlBar> _controlBar;
		private readonly UndoAware<bool> _isControlBarVisible;
		private readonly UndoAware<bool> _isPagingEnabled;
		private readonly UndoAware<ShowPagingBarType> _showPagingBar;
		private readonly UndoAware<GridSelectionMode> _selectionMode;
		private readonly UndoAware<bool> _selectFirst;
		private readonly UndoAware<ClickTypeType> _defaultButtonTrigger;
		private readonly UndoAware<int> _refreshTime;

		protected Grid(IWidgetContainer container) : base(container)
		{
			_controlBar = new UndoAware<GridControlBar>(this, null);
			_isControlBarVisible = new UndoAware<bool>(this, true);
			_isPagingEnabled = new UndoAware<bool>(this, true);
			_showPagingBar = new UndoAware<ShowPagingBarType>(this, ShowPagingBarType.YesWithTotalCount);
			_selectionMode = new UndoAware<GridSelectionMode>(this, GridSelectionMode.Single);
			_selectFirst = new UndoAware<bool>(this, false);
			_defaultButtonTrigger = new UndoAware<ClickTypeType>(this, ClickTypeType.Double);
			_refreshTime = new UndoAware<int>(this, 0);
			ControlBar = new GridControlBar(this);
		}

		[ModelProperty("ControlBar", RetentionType.Owned, SdkName = "controlBar")]
		public GridControlBar ControlBar
		{
			get { return _controlBar.Value; }
			set
			{
				_controlBar.Value = value;
				if (value != null)
					value.Container = this;
			}
		}

		[ModelProperty("IsControlBarVisible", RetentionType.Persistent, SdkName = "showControlBar")]
		public bool IsControlBarVisible
		{
			get { return _isControlBarVisible.Value; }
			set { _isControlBarVisible.Value = value; }
		}

		[ModelProperty("IsPagingEnabled", RetentionType.Persistent, SdkName = "isPagingEnabled")]
		public bool IsPagingEnabled
		{
			get { return _isPagingEnabled.Value; }
			set { _isPagingEnabled.Value = value; }
		}

		[ModelProperty("ShowPagingBar", RetentionType.Persistent, SdkName = "showPagingBar", IsPublic = true)]
		public ShowPagingBarType ShowPagingBar
		{
			get { return _showPagingBar.Value; }
			set { _showPagingBar.Value = value; }
		}

		[ModelProperty("SelectionMode", RetentionType.Persistent, SdkName = "selectionMode", IsPublic = true)]
		public GridSelectionMode SelectionMode
		{
			get { return _selectionMode.Value; }
			set { _selectionMode.Value = value; }
		}

		[ModelProperty("SelectFirst", RetentionType.Persistent, SdkName = "selectFirst", IsPublic = true)]
		public bool SelectFirst
		{
			get { return _selectFirst.Value; }
			set { _selectFirst.Value = value; }
		}

		[ModelProperty("DefaultButtonTrigger", RetentionType.Persistent, SdkName = "defaultButtonTrigger", IsPublic = true)]
		public ClickTypeType DefaultButtonTrigger
		{
			get { return _defaultButtonTrigger.Value; }
			set { _defaultButtonTrigger.Value = value; }
		}

		[ModelProperty("RefreshTime", RetentionType.Persistent, SdkName = "refreshTime", IsPublic = true)]
		public int RefreshTime
		{
			get { return _refreshTime.Value; }
			set { _refreshTime.Value = value; }
		}

		/// <summary>
		/// More than one row can be selected (multi-selection or simple multi-selection).
		/// </summary>
		public bool MultiSelect
		{
			get { return SelectionMode == GridSelectionMode.Multi || SelectionMode == GridSelectionMode.SimpleMulti; }
		}

		/// <summary>
		/// A search bar that can be folded (open or closed) is opened by a search button.
		/// </summary>
		public bool NeedsSearchButton
		{
			get
			{
				var search = (DataSource as IHaveGridSearch)?.Search;
				return search != null && (search.Type == SearchBarTypeEnum.FoldableOpen || search.Type == SearchBarTypeEnum.FoldableClosed);
			}
		}

		/// <summary>
		/// The sort bar of a sortable data source; null for the other sources.
		/// </summary>
		public GridSortBar SortBar
		{
			get { return (DataSource as SortableEntityPathSource)?.SortBar; }
		}

		/// <summary>
		/// The grid's rows are the entity context of its buttons.
		/// </summary>
		public bool SkipContext
		{
			get { return false; }
		}

		/// <summary>
		/// A grid shows its objects; it does not edit them, and assigning this property throws.
		/// </summary>
		public bool Editable
		{
			get { return false; }
			set { throw new System.InvalidOperationException(); }
		}

		/// <summary>
		/// The search bar a new database source of the grid starts with: folded, behind a search
		/// button.
		/// </summary>
		public virtual SearchBarTypeEnum DefaultSearchBarType
		{
			get { return SearchBarTypeEnum.FoldableClosed; }
		}

		public override bool DataSourceIsList
		{
			get { return true; }
		}

		/// <summary>
		/// The control bar, the search fields and the columns or contents generated for the entity.
		/// </summary>
		public override void GenerateContents(Zenranix.Modeler.DomainModels.IEntity entity)
		{
			GridGenerator.GenerateContents(this, entity, this.GetProject().Settings.LanguageSettings.DefaultLanguageCode);
		}

		public virtual void RemoveChild(IFormsElement child)
		{
			if (child == ControlBar)
				ControlBar = null;
		}
	}
}
