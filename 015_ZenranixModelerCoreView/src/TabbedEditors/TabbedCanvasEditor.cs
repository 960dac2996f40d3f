/*
 * Abstract base for tab editors that draw on a Canvas. The constructor creates the canvas and
 * forwards its paint, drag, key, mouse and shown events to virtual hooks. Mouse and drop locations
 * are first converted with the current zoom. The layout stacks an optional conflict status bar,
 * then the toolbar, then the canvas, which takes the remaining space. The toolbar starts with a
 * Pointer radio button and a zoom combo box that stays in step with the canvas in both directions.
 * Subclasses must implement OnPaint, which receives a graphics wrapper from the factory and the
 * visible area in canvas units.
 */
using System;
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Core.View.Drawing;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Platform;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Main;
using HorizontalAlignment = Eto.Forms.HorizontalAlignment;
using ToolBar = Zenranix.Modeler.Controls.ToolBar.ToolBar;

namespace Zenranix.Modeler.Core.View.TabbedEditors
{
	public abstract class TabbedCanvasEditor : TabbedEditor
	{
		/// <summary>
		/// The Pointer button and every button from AddToolBoxButton share this group, so they form
		/// one radio group with one selection at a time.
		/// </summary>
		private const string TOOLBOX_BUTTONS_GROUP = "ToolBoxItems";
		public Canvas Canvas { get; }
		/// <summary>
		/// An empty Option means the status bar is left out of the layout.
		/// </summary>
		private readonly Option<Control> conflictStatusBar;
		public IToolBar ToolBar { get; } = new ToolBar();
		protected RadioButtonViewModel PointerButtonViewModel { get; private set; }

		protected abstract void OnPaint(IGraphics graphics, RectangleF visibleRect);

		protected TabbedCanvasEditor(
				IDocument document,
				IGraphicsFactory graphicsFactory,
				IPlatformProvider platformProvider,
				IKeysPressedProvider keysPressedProvider,
				ICrossPlatformYesNo crossPlatformYesNo,
				IProjectManager projectManager,
				IStorageUI storageUI,
				IToolWindowManager toolWindowManager,
				IClipboard clipboard,
				IModelerSettingsManager modelerSettingsManager,
				IConflictStatusBarFactory conflictStatusBarFactory
			)
			: base(document, projectManager, storageUI, toolWindowManager, clipboard, modelerSettingsManager)
		{
			Canvas = new Canvas(platformProvider, keysPressedProvider, crossPlatformYesNo);
			// A new graphics wrapper is created from the factory for each paint.
			Canvas.Paint += (s, paintParams) => OnPaint(graphicsFactory.Create(paintParams.Graphics), paintParams.VisibleRect);
			Canvas.DragOver += (s, e) => OnDragOver(e);
			// Dropped locations go through the drag overload of TransformMouseLocation, which
			// divides by zoom without adding scroll; DragOver locations are passed on raw.
			Canvas.DragDrop += (s, e) => OnDragDrop(TransformMouseLocation(e));
			Canvas.Shown += (s, e) => OnShown();
			Canvas.KeyDown += (s, e) => OnCanvasKeyDown(e);
			// Both hooks are attached to KeyDown, so each key press calls OnCanvasKeyDown and then
			// OnCanvasKeyPress.
			Canvas.KeyDown += (s, e) => OnCanvasKeyPress(e);
			Canvas.KeyUp += (s, e) => OnCanvasKeyUp(e);
			Canvas.MouseDoubleClick += (s, e) => OnCanvasMouseDoubleClick(TransformMouseLocation(e));
			// Mouse down goes through a visibility check before reaching OnCanvasMouseDown.
			Canvas.MouseDown += (s, e) => OnCanvasMouseDownInternal(e);
			Canvas.MouseEnter += (s, e) => OnCanvasMouseEnter(TransformMouseLocation(e));
			Canvas.MouseLeave += (s, e) => CanvasOnMouseLeave(TransformMouseLocation(e));
			Canvas.MouseMove += (s, e) => OnCanvasMouseMove(TransformMouseLocation(e));
			Canvas.MouseUp += (s, e) => OnCanvasMouseUp(TransformMouseLocation(e));

			conflictStatusBar = conflictStatusBarFactory.CreateStatusBar(Document);
			var stackLayout = new StackLayout();

			if (conflictStatusBar.HasValue)
			{
				stackLayout.Items.Add(new StackLayoutItem(conflictStatusBar.Value, HorizontalAlignment.Stretch));
			}
			stackLayout.Items.Add(new StackLayoutItem((Control)ToolBar, HorizontalAlignment.Stretch));
			// The true flag lets the canvas expand to fill the space left below the status bar and
			// toolbar.
			stackLayout.Items.Add(new StackLayoutItem(Canvas, HorizontalAlignment.Stretch, true));
			
			// The toolbar is filled before it is shown as part of Content.
			InitializeBaseToolBar();
			Content = stackLayout;
		}

		private void InitializeBaseToolBar()
		{
			ToolBar.AddSeparatorIfNecessary();
			// The Pointer button starts selected; its view model is kept so subclasses can
			// reselect it.
			PointerButtonViewModel = ToolBar.AddRadioButton(TOOLBOX_BUTTONS_GROUP, EtoIcons.Cursor, OnSelectButtonClicked, toolTip: "Pointer", isInitiallySelected: true);
			ToolBar.AddSeparatorIfNecessary();

			AddZoomComboBox();

			((Control)ToolBar).KeyDown += Canvas.HandleZoomKeys;
		}
		
		protected virtual void OnDragOver(DragEventArgs e) { }
		
		protected virtual void OnDragDrop(DragEventArgs e) { }

		/// <summary>
		/// Canvas skips the update when the dimensions equal the current ones.
		/// </summary>
		protected void SetCanvasDimensions(RectangleF dimensions, bool retainViewPortPosition)
		{
			Canvas.SetCanvasDimensions(dimensions, retainViewPortPosition);
		}
		
		protected virtual void OnShown() { }

		protected virtual void OnCanvasMouseDoubleClick(MouseEventArgs e) { }

		protected virtual void OnCanvasMouseUp(MouseEventArgs e) { }

		protected virtual void OnCanvasMouseMove(MouseEventArgs e) { }

		protected virtual void CanvasOnMouseLeave(MouseEventArgs e) { }

		protected virtual void OnCanvasMouseEnter(MouseEventArgs e) { }

		private void OnCanvasMouseDownInternal(MouseEventArgs e)
		{
			// The press location plus the scroll offset is tested against VisibleRect. Only then
			// is the zoom-converted location handed to OnCanvasMouseDown.
			var clickedPosOnCanvas = (Point) e.Location + Canvas.ScrollPosition;
			if (Canvas.VisibleRect.Contains(clickedPosOnCanvas))
			{
				OnCanvasMouseDown(TransformMouseLocation(e));
			}
		}

		protected virtual void OnCanvasMouseDown(MouseEventArgs e) { }

		protected virtual void OnCanvasKeyUp(KeyEventArgs e) { }

		protected virtual void OnCanvasKeyDown(KeyEventArgs e) { }
		protected virtual void OnCanvasKeyPress(KeyEventArgs e) { }

		protected virtual void OnSelectButtonClicked() { }

		protected ToolBarItemViewModel AddToolBoxButton(Image icon, Action action, string label = "", string toolTip = "")
		{
			return ToolBar.AddRadioButton(TOOLBOX_BUTTONS_GROUP, icon, action, label, toolTip);
		}
		
		private void AddZoomComboBox()
		{
			// Each factor is shown with the P0 format, so 1.5 appears as a whole percentage such
			// as 150%. The change handler strips the percent sign to parse it back.
			var zoomFactors = new[] {0.1, 0.25, 0.5, 0.75, 1.0, 1.5, 2.0, 4.0};
			var zoomComboBoxViewModel = ToolBar.AddComboBox(
				icon: EtoIcons.ZoomIn,
				label: "Zoom",
				items: zoomFactors.Select(f => (Internationalization.LocalizableString) f.ToString("P0")),
				selectedItem: Canvas.DEFAULT_ZOOM_FACTOR.ToString("P0"),
				alignment: ToolBarItemAlignment.Right);

			Binding.AddPropertyEvent(zoomComboBoxViewModel, vm => vm.SelectedValue, (s, e) =>
			{
				// A value of "150%" parses to 150 and gives a zoom of 1.5; text that does not
				// parse leaves the zoom unchanged.
				if (int.TryParse(((string) zoomComboBoxViewModel.SelectedValue)?.Replace("%", "").Trim(), out var zoomFactor))
				{
					var zoomFactorRelative = zoomFactor/100f;
					// Remove the event while zooming to disable the recursiveness of this event
					Canvas.Zoom -= HandleCanvasZoomedAndChanged;
					Canvas.ZoomTo(zoomFactorRelative);
					Canvas.Zoom += HandleCanvasZoomedAndChanged;
				}
			});

			// Zooms from keys, the wheel or ZoomTo write the new percentage back into the combo
			// box, including values not in the list, such as 1.3 shown as 130%.
			Canvas.Zoom += HandleCanvasZoomedAndChanged;

			void HandleCanvasZoomedAndChanged(object sender, ZoomEventArgs e)
			{
				zoomComboBoxViewModel.SelectedValue = e.ZoomFactor.ToString("P0");
			}
		}

		private MouseEventArgs TransformMouseLocation(MouseEventArgs args)
		{
			// ToViewportCoordinates adds the canvas scroll and then divides by the zoom, so
			// subclass hooks receive content positions in unscaled units.
			var zoomedLocation = Canvas.ToViewportCoordinates(args.Location);

			return new MouseEventArgs(args.Buttons, args.Modifiers, zoomedLocation, args.Delta, args.Pressure);
		}

		private DragEventArgs TransformMouseLocation(DragEventArgs args)
		{
			var zoomedLocation = Canvas.ToCanvasCoordinates(args.Location);
			return new DragEventArgs(args.Source, args.Data, args.AllowedEffects, zoomedLocation, args.Modifiers, args.Buttons, args.ControlObject);
		}

		/// <summary>
		/// Focus is passed to the canvas, which hands it to its inner drawable.
		/// </summary>
		public override void Focus()
		{
			Canvas.Focus();
		}

		public void ShowContextMenu(ContextMenu contextMenu)
		{
			Canvas.ShowContextMenu(contextMenu);
		}
	}
}
