/*
 * Describes a grid property whose string value is a count summary of the objects, and whose
 * control is a Grid<T> over the object factory, tagged with this spec. The spec subscribes to grid
 * events and reacts by asking the owning control to rebuild its contents. During a grid batch
 * operation the per-change handlers are detached, and only the finish event rebuilds. When an
 * equivalent new spec replaces this one, UpdateInnerControl moves the event subscriptions and the
 * batch counter to it, then resyncs editability, selection and data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework.Properties;
using Zenranix.Modeler.Utility;
using Eto.Forms;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.UIFramework
{
	public class GridSpec<T> : FluentPropertySpec<string, GridSpec<T>>, IPropertyEditor
		where T : class
	{
		/// <summary>
		/// Serves both as the default value and as the summary shown for an empty grid.
		/// </summary>
		private readonly LocalizableString NONE = "(none)";

		private readonly Func<IEnumerable<T>> getObjects;
		private readonly Action<IEtoGridConfig<T>> initEtoGrid;
		private readonly int height;

		private T initialSelection;
		/// <summary>
		/// Stays null unless TrackSelection(Pointer) is called; while null, selection changes are
		/// neither monitored nor written back.
		/// </summary>
		private Pointer<IEnumerable<T>> selection;
		/// <summary>
		/// Compared in InnerEquals, so specs with different targets are not equivalent.
		/// </summary>
		private object equatable;
		private IUIFrameworkControlInner uiFrameworkControl;
		/// <summary>
		/// Above zero while a rebuild started by a selection or filter change is running;
		/// UpdateInnerControl on the next spec reads it and then skips grid.Refresh.
		/// </summary>
		private int skipReloadingObjects;
		/// <summary>
		/// Number of open batch operations; UpdateInnerControl copies it and reattaches the change
		/// handlers only when it is zero.
		/// </summary>
		private int withinBatchOperation;
		private bool enableVirtualization = true;

		public GridSpec(LocalizableString name, Func<IEnumerable<T>> getObjects, Action<IEtoGridConfig<T>> initEtoGrid, int height)
			: base(name)
		{
			this.getObjects = getObjects;
			this.initEtoGrid = initEtoGrid;
			this.height = height;
			ShowLabel(false);
			// The default getter summarizes the object count instead of reading a stored value.
			Getter = DefaultGetStringProperty;
			DefaultValue((string) NONE);
		}

		internal override bool HasDynamicWidth
		{
			get { return true; }
		}

		internal override bool StretchVertically
		{
			get { return IsResizable; }
		}

		internal void InitEtoGrid(IEtoGridConfig<T> config)
		{
			initEtoGrid(config);
		}

		internal IEnumerable<T> GetObjects()
		{
			return getObjects();
		}

		internal override Control CreateInnerControl(IUIFrameworkControlInner propertiesControl)
		{
			uiFrameworkControl = propertiesControl;

			var grid = new Grid<T>(getObjects, config =>
			{
				initEtoGrid(config);
				// A read-only grid must not pick a first row by itself.
				if (!editable)
				{
					config.AutoSelectFirstRow = false;
				}
			})
			{
				Tag = this
			};
			if (height != 0)
			{
				grid.Height = height;
			}
			grid.EnableVirtualization = enableVirtualization;
			grid.SelectItem(initialSelection, false);
			grid.BatchOperationStarted += OnGridBatchOperationStarted;
			grid.BatchOperationFinished += OnGridBatchOperationFinished;
			// The selection handler is attached only when a selection pointer exists.
			MonitorGridChanges(grid, this);

			return grid;
		}

		protected override IPropertyViewState GetPropertyViewState()
		{
			return new ActionButtonPropertyViewState(true);
		}

		private void OnGridBatchOperationStarted(object sender, EventArgs e)
		{
			// The counter is raised before the change handlers are detached, so a spec that takes
			// over mid-batch sees the batch as open.
			withinBatchOperation++;

			var grid = sender as Grid<T>;
			if (grid != null)
			{
				StopMonitorGridChanges(grid, this);
			}
		}

		private void OnGridBatchOperationFinished(object sender, EventArgs e)
		{
			var grid = sender as Grid<T>;
			if (grid != null)
			{
				UpdateSelection(grid);
			}

			withinBatchOperation--;
			// One rebuild replaces the per-change rebuilds suppressed during the batch; the change
			// handlers are not reattached here, since UpdateInnerControl reattaches them once the
			// copied counter is zero.
			uiFrameworkControl.RebuildContents();
		}

		private static void MonitorGridChanges(Grid<T> grid, GridSpec<T> gridSpec)
		{
			if (gridSpec.selection != null)
			{
				grid.SelectionChanged += gridSpec.OnGridSelectionChanged;
			}
			grid.FilterChanged += gridSpec.OnGridFilterChanged;
			grid.ToolBarButtonClicked += gridSpec.OnGridToolBarButtonClicked;
			grid.RowValueChanged += gridSpec.OnGridRowValueChanged;
		}

		private static void StopMonitorGridChanges(Grid<T> grid, GridSpec<T> gridSpec)
		{
			grid.SelectionChanged -= gridSpec.OnGridSelectionChanged;
			grid.FilterChanged -= gridSpec.OnGridFilterChanged;
			grid.ToolBarButtonClicked -= gridSpec.OnGridToolBarButtonClicked;
			grid.RowValueChanged -= gridSpec.OnGridRowValueChanged;
		}

		private void OnGridSelectionChanged(object sender, IEnumerable<T> e)
		{
			UpdateSelection((Grid<T>)sender);
			try
			{
				// The counter is raised only around the rebuild so that the grid is not refreshed
				// by it, and finally restores the counter even if the rebuild throws.
				skipReloadingObjects++;
				uiFrameworkControl.RebuildContents();
			}
			finally
			{
				skipReloadingObjects--;
			}
		}

		private void OnGridFilterChanged(object sender, EventArgs e)
		{
			try
			{
				skipReloadingObjects++;
				uiFrameworkControl.RebuildContents();
			}
			finally
			{
				skipReloadingObjects--;
			}
		}

		private void OnGridToolBarButtonClicked(object sender, EventArgs e)
		{
			uiFrameworkControl.RebuildContents();
		}

		private void OnGridRowValueChanged(object sender, T rowValue)
		{
			uiFrameworkControl.RebuildContents();
		}

		private void UpdateSelection(Grid<T> grid)
		{
			if (selection != null)
			{
				IList<T> selectedItems = grid.GetSelectedItems();
				// Writes back only when the selection really differs, so an unchanged selection
				// causes no Set call.
				if (!selection.Get().SequenceEqual(selectedItems))
				{
					selection.Set(selectedItems);
				}
			}
		}

		internal override void UpdateInnerControl(IUIFrameworkControlInner propertiesControl, Control innerControl, FormElement oldElement)
		{
			var grid = (Grid<T>)innerControl;

			var oldGridSpec = oldElement as GridSpec<T>;
			if (oldGridSpec != null)
			{
				// The grid is reused, so its subscriptions move from the old spec to this one;
				// otherwise the grid would keep calling the old spec's handlers.
				grid.BatchOperationStarted -= oldGridSpec.OnGridBatchOperationStarted;
				grid.BatchOperationFinished -= oldGridSpec.OnGridBatchOperationFinished;
				StopMonitorGridChanges(grid, oldGridSpec);
				grid.BatchOperationStarted += OnGridBatchOperationStarted;
				grid.BatchOperationFinished += OnGridBatchOperationFinished;
				// Inside an open batch, the change handlers stay detached until the batch
				// finishes.
				if (oldGridSpec.withinBatchOperation == 0)
				{
					MonitorGridChanges(grid, this);
				}

				// This spec never ran CreateInnerControl, so it takes the batch counter and the
				// owning control from the spec it replaces.
				withinBatchOperation = oldGridSpec.withinBatchOperation;
				uiFrameworkControl = oldGridSpec.uiFrameworkControl;
			}

			grid.Editable = editable;
			if (!editable)
			{
				// A read-only grid is left with no selected item.
				grid.SelectItem(default(T), false);
			}
			else if (selection != null)
			{
				List<T> expected = selection.Get().ToList();
				if (!grid.GetSelectedItems().SequenceEqual(expected))
				{
					grid.SelectItems(expected, false);
				}
			}

			// The refresh is skipped only when this rebuild came from the old spec's own selection
			// or filter handler.
			if (oldGridSpec == null || oldGridSpec.skipReloadingObjects < 1)
			{
				grid.Refresh();
			}
		}

		protected override PropertyKind Kind
		{
			get { return PropertyKind.HorizontalLabelVerticalControl; }
		}

		protected override bool InnerEquals(PropertySpec<string> otherPropertySpec)
		{
			var otherGridSpec = otherPropertySpec as GridSpec<T>;
			return
				otherGridSpec != null &&
				FuncUtil.CompareDelegates(otherGridSpec.getObjects, getObjects) &&
				FuncUtil.CompareDelegates(otherGridSpec.initEtoGrid, initEtoGrid) &&
				otherGridSpec.height == height &&
				Equals(equatable, otherGridSpec.equatable)
				;
		}

		internal override void CommitEdit()
		{
			// Pending cell edits in the grid are committed before the base commit runs.
			var grid = GetInnerControl() as Grid<T>;
			if (grid != null)
			{
				grid.CommitEdit();
			}

			base.CommitEdit();
		}

		/// <summary>
		/// This generates the default property for this grid, for example: "(1 item)" or "(none)".
		/// </summary>
		private string DefaultGetStringProperty()
		{
			// Calls the object factory on every read; e.g. 0 objects give "(none)", 3 give the
			// plural form "(3 items)".
			int count = getObjects().Count();
			return (string) (count == 0
					? NONE
					: Localizations.I18nPlural("({0} item)", "({0} items)", count, count));
		}

		/// <summary>
		/// Sets an 'instance' of target of this grid.
		/// If this instance changes, it means that this property should be updated.
		///
		/// Property spec objects with the same instance are equivalent.
		/// </summary>
		public GridSpec<T> InitLambdaTarget(object _equatable)
		{
			equatable = _equatable;
			return this;
		}

		/// <summary>
		/// Initializes the grid so that it selects the given item initialy. The user can change the grid selection afterwards.
		/// </summary>
		public GridSpec<T> TrackSelection(T _initialSelection)
		{
			initialSelection = _initialSelection;
			return this;
		}

		/// <summary>
		/// Binds the grid selection to the selection of the given <param name="_selection">external item holder</param>.
		/// </summary>
		public GridSpec<T> TrackSelection(Pointer<T> _selection)
		{
			// Adapts a single-item pointer to a sequence pointer: reading maps the held item
			// through Apply to a one-item or empty sequence, and writing stores the first element,
			// or default(T) when the sequence is empty.
			selection = PointerUtil.New<IEnumerable<T>>(
				() => _selection.Get().Apply(s => s.Singleton(), Enumerable.Empty<T>()),
				v => _selection.Set(v.FirstOrDefault())
			);
			return this;
		}

		internal GridSpec<T> EnableVirtualization(bool enable)
		{
			enableVirtualization = enable;
			return this;
		}

		protected override void DisposeInnerFormElement(Control innerControl)
		{
			// The handlers are detached before the base disposal, so a disposed grid no longer
			// calls into this spec.
			var grid = innerControl as Grid<T>;
			if (grid != null)
			{
				grid.BatchOperationStarted -= OnGridBatchOperationStarted;
				grid.BatchOperationFinished -= OnGridBatchOperationFinished;
				StopMonitorGridChanges(grid, this);
			}

			base.DisposeInnerFormElement(innerControl);
		}

		[CanBeNull]
		public object EditValue(IPropertyContext propertyContext)
		{
			// The cast throws unless the context's properties object is a
			// PropertiesObjectFromFormSpec.
			var pcfs = (PropertiesObjectFromFormSpec) propertyContext.PropertiesObject;
			GridEditorForm<T> editor = new GridEditorForm<T>(pcfs.FormSpec, this, propertyContext.PropertyInfo.IsEditable);
			IDialogManager dialogManager = DIContainer.ServiceLocator.ObsoleteResolve<IDialogManager>();
			dialogManager.ShowEtoDialogInTransaction(editor, pcfs.UndoManagerProvider, Localizations.I18n("edit {0}", Name));

			// The value is read again after the dialog closes, so edits made in the dialog are
			// returned.
			return GetValue();
		}
	}
}
