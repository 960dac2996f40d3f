/*
 * Hosts the tabbed editor for one microflow, nanoflow or rule: a toolbar, a zoomable canvas and
 * two status badges. Canvas mouse, key and drag events are forwarded to the current EditState,
 * which holds the active tool's behaviour; the assist view gets first refusal on left clicks.
 * Painting layers the microflow view, the edit-state overlay, the assist view and the running
 * animations. Copy and paste go through a cropped microflow stored on the clipboard, and paste
 * renames clashing variables inside a single undo step. Handlers attached to outside managers in
 * the constructor are detached again in EditorClosed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Recommendations;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.EditActions;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Animations;
using Zenranix.Modeler.Microflows.Debugger;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Microflows.ZenranixAssist;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Util = Zenranix.Modeler.Microflows.Util;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows
{
	/// <summary>
	/// Editor control for a single MicroflowBase document. It also acts as the image source,
	/// edit-action and selection handler, and the status sink for the assist view.
	/// </summary>
	internal class MicroflowEditor : TabbedEditorControl, ICreateImage, IMicroflowEditor, IEditActionHandler, ISelectionHandler, IAssistStatusReporter
	{
		public MicroflowBase Microflow { get; }

		public MicroflowView View { get; }

		private readonly Badge entityAccessBadge;
		private readonly Badge assistBadge;
		/// <summary>
		/// Padding around the objects' bounding box. It is used both for the scrollable canvas size
		/// and for the border of the image exported by CreateImage.
		/// </summary>
		private const int CANVAS_MARGIN = 160;
		/// <summary>
		/// Extra bottom margin, before DPI scaling, that lifts the assist badge above the
		/// entity-access badge when both are shown.
		/// </summary>
		private const int BADGE_VERTICAL_MARGIN = 35;
		/// <summary>
		/// Key under which Copy stores data and under which CanPaste and Paste look for it.
		/// </summary>
		private const string CLIPBOARD_TYPE = "microflow editor";

		private readonly IAnimationRendererManager animationRendererManager;

		private EditState editState;
		/// <summary>
		/// Last location reported by the canvas mouse-move event, used as the paste anchor. It is
		/// Point.Empty until the mouse first moves over the canvas.
		/// </summary>
		private System.Drawing.Point mouse = Point.Empty;

		private readonly IMicroflowActionManager microflowActionManager;
		private readonly IProjectManager projectManager;
		
		private readonly IKeysPressedProvider keysPressedProvider;
		private readonly IModelerSettingsManager modelerSettingsManager;
		private readonly IGuiThreadExecutor guiThreadExecutor;
		private readonly IDebuggerUI debuggerUI;
		private readonly IDragDropHelper dragDropHelper;
		private readonly IActiveProblemsManager activeProblemsManager;
		private readonly IPerformanceBotRecommendationsManager recommendationsManager;
		private readonly ITabbedEditorManager tabbedEditorManager;
		private readonly IToolWindowManager toolWindowManager;

		private readonly Debouncer debouncer;

		private readonly IZenranixAssistView zenranixAssistView;

		private readonly MicroflowEditorDragDropHandler microflowEditorDragDropHandler;

		private IContainer components;
		private AutoCanvas autoCanvas;
		private ToolStripEx toolStrip;
		private ToolStripButton btnPointer;
		private ToolStripComboBox cmbZoom;
		private ToolStripLabel lblZoom;
		private ToolStripLabel documentTypeLabel;
		private ToolStripSeparator documentTypeSeparator;

		public EditState EditState
		{
			get => editState;
			private set => editState = value;
		}

		/// <summary>
		/// Narrows the document's collection to the concrete type. It throws InvalidCastException
		/// if the microflow holds a different collection type.
		/// </summary>
		private MicroflowObjectCollection ObjectCollection => (MicroflowObjectCollection) Microflow.ObjectCollection;

		public MicroflowEditor(
			MicroflowBase microflow,
			IMicroflowActionManager microflowActionManager,
			IProjectManager projectManager,
			IKeysPressedProvider keysPressedProvider,
			IModelerSettingsManager modelerSettingsManager,
			IMicroflowActionCreatorManager microflowActionCreatorManager,
			IIconManager iconManager,
			IZenranixAssistViewFactory zenranixAssistViewFactory,
			IGuiThreadExecutor guiThreadExecutor,
			IAnimator animator,
			IDebuggerUI debuggerUI,
			IDragDropHelper dragDropHelper,
			IActiveProblemsManager activeProblemsManager,
			IPerformanceBotRecommendationsManager recommendationsManager,
			ITabbedEditorManager tabbedEditorManager,
			IToolWindowManager toolWindowManager) : base(microflow)
		{
			this.microflowActionManager = microflowActionManager;
			this.projectManager = projectManager;
			this.keysPressedProvider = keysPressedProvider;
			this.modelerSettingsManager = modelerSettingsManager;
			this.guiThreadExecutor = guiThreadExecutor;
			this.debuggerUI = debuggerUI;
			this.dragDropHelper = dragDropHelper;
			this.activeProblemsManager = activeProblemsManager;
			this.recommendationsManager = recommendationsManager;
			this.tabbedEditorManager = tabbedEditorManager;
			this.toolWindowManager = toolWindowManager;
			// Microflow is set before the event hooks and the View are created, so later steps can
			// read it.
			Microflow = microflow;
			microflowActionManager.ActionTypesChanged += RaiseToolsChanged;
			projectManager.ProjectDocumentContentsChanged += ProjectManagerOnProjectDocumentContentsChanged;
			modelerSettingsManager.SettingsSaved += ModelerOnSettingsSaved;
			debuggerUI.OnSelectedPausedMicroflowChanged += DebuggerMicroflowChanged;
			// The view is created before EditState, because the edit states and canvas_Paint both
			// draw through it.
			View = new MicroflowView(this, debuggerUI);
			EditState = new PointerState(this, keysPressedProvider, recommendationsManager, toolWindowManager);
			this.debouncer = new Debouncer();
			entityAccessBadge = new Badge();
			assistBadge = new Badge();
			// The badges are added to Controls before InitializeComponent adds the canvas and
			// toolbar. WinForms treats lower Controls indices as nearer the front, so the badges
			// sit above the canvas.
			Controls.Add(entityAccessBadge);
			Controls.Add(assistBadge);
			// Must run before InitializeBadges and the canvas event hooks, because both use
			// autoCanvas, which only exists after this call.
			InitializeComponent();
			InitializeBadges();
			// The animation manager is created first because the assist view factory takes it as
			// an argument.
			this.animationRendererManager = new MicroflowEditorAnimationRendererManager(animator, this);
			this.zenranixAssistView = zenranixAssistViewFactory.Create(new ZenranixAssistViewContainer(this), animationRendererManager, this);
			lblZoom.Image = Icons.ZoomIn;
			btnPointer.Image = Icons.Cursor;

			autoCanvas.CanvasPaint += canvas_Paint;
			autoCanvas.CanvasMouseDown += canvas_MouseDown;
			autoCanvas.CanvasMouseMove += canvas_MouseMove;
			autoCanvas.CanvasMouseUp += canvas_MouseUp;
			autoCanvas.CanvasKeyDown += canvas_KeyDown;
			autoCanvas.CanvasKeyPress += canvas_KeyPress;
			autoCanvas.CanvasMouseDoubleClick += canvas_MouseDoubleClick;
			autoCanvas.CanvasDragOver += canvas_DragOver;
			autoCanvas.CanvasDragDrop += canvas_DragDrop;
			autoCanvas.CanvasDragLeave += canvas_DragLeave;
			autoCanvas.CanvasZoom += canvas_Zoom;

			cmbZoom.Size = DpiUtil.DpiAware(new Size(80, 40));
			// Setting SelectedItem changes the combo text, which raises TextChanged and applies
			// the zoom through cmbZoom_TextChanged. On displays where one DPI-aware unit is 2 or
			// more pixels, the default becomes 200%.
			cmbZoom.SelectedItem = "100%";
			if (DpiUtil.DpiAware(1) >= 2)
			{
				cmbZoom.SelectedItem = "200%";
			}
			cmbZoom.KeyDown += autoCanvas.HandleZoomKeys;
			UpdateCanvasDimensions(false);
			// Starts the viewport 100 units right of and below the canvas origin.
			autoCanvas.ViewPortPosition = autoCanvas.CanvasDimensions.Location + new Size(100, 100);

			documentTypeLabel.Text = Microflow.DocumentType.Name;
			documentTypeLabel.Image = iconManager.GetLegacyIcon(microflow, IconSize.Small);

			// Insertion index 3 places the toolbox buttons after the document type label, its
			// separator and the pointer button. The zoom controls are right-aligned, so they stay
			// at the far end.
			var i = 3;
			foreach (var category in GetToolboxCategories(false))
			{
				// Each category gets a leading separator and then one image-only button per tool.
				// Actions are excluded here, so only the "Action activity" tool represents them.
				toolStrip.Items.Insert(i++, new ToolStripSeparator());
				foreach (var item in category.Tools)
				{
					var button = new ToolStripButton(item.Caption, item.LegacyIcon);
					button.DisplayStyle = ToolStripItemDisplayStyle.Image;
					button.ToolTipText = item.Caption;
					button.Click += (a, d) =>
					{
						// Any open undo transaction is rolled back before the new object is
						// created, so an unfinished add from a previous tool cannot leak into the
						// model.
						RollbackTransaction();
						MicroflowObject o = item.CreateObject<MicroflowObject>();
						// The new object follows the mouse from the middle of the visible viewport
						// until AddObjectState places it.
						EnterState(new AddObjectState(this, Zenranix.Modeler.Microflows.Util.GetMiddlePoint(this.Canvas.ViewPortBounds), o, keysPressedProvider));
						CheckToolStrips(button);
						Selection.Clear();
						Canvas.Invalidate();
					};
					toolStrip.Items.Insert(i++, button);
				}
			}
			toolStrip.KeyDown += autoCanvas.HandleZoomKeys;
			// Every selection change passes through FilterSelection before the canvas is
			// repainted.
			Selection.Changed += SelectionOnChanged;
			microflowEditorDragDropHandler = new MicroflowEditorDragDropHandler(this, microflowActionCreatorManager, keysPressedProvider, recommendationsManager, toolWindowManager);
			activeProblemsManager.ActiveProblemsChanged += InvalidateCanvas;
		}

		public AutoCanvas Canvas
		{
			get { return autoCanvas; }
		}

		public override bool IsInNeutralMode
		{
			// The editor counts as neutral only while the plain pointer tool is active.
			get { return EditState is PointerState; }
		}

		public override bool IsDragging
		{
			get { return Canvas.IsDragging; }
		}

		public bool Editable
		{
			// Editability comes from the module that contains the microflow, not from the document
			// itself.
			get { return Microflow.GetModule().IsEditable; }
		}

		protected override void EditorClosed()
		{
			// Detaches the five handlers attached to outside managers in the constructor and
			// disposes the assist view and the animation manager.
			base.EditorClosed();
			zenranixAssistView.Dispose();
			animationRendererManager.Dispose();
			debuggerUI.OnSelectedPausedMicroflowChanged -= DebuggerMicroflowChanged;
			microflowActionManager.ActionTypesChanged -= RaiseToolsChanged;
			projectManager.ProjectDocumentContentsChanged -= ProjectManagerOnProjectDocumentContentsChanged;
			modelerSettingsManager.SettingsSaved -= ModelerOnSettingsSaved;
			activeProblemsManager.ActiveProblemsChanged -= InvalidateCanvas;
		}

		public void EnterState(EditState newEditState)
		{
			// The cursor is reset before the new state's EnterState runs, so a cursor set by that
			// state is not overwritten.
			SetCursor(Cursors.Default);
			EditState = newEditState;
			EditState.EnterState();
			RaiseSelectedObjectChanged();
			InvalidateCanvas();
		}

		public void SetCursor(Cursor cursor)
		{
			Canvas.Cursor = cursor;
		}

		public void InvalidateCanvas()
		{
			Canvas.ViewPort.Invalidate();
		}

		private void CheckToolStrips(object sender)
		{
			foreach (var item in toolStrip.Items)
			{
				var button = item as ToolStripButton;
				if (button != null)
				{
					// Checks only the button that raised the click and unchecks every other
					// button. Labels, separators and the combo box are skipped.
					button.Checked = sender == item;
				}
			}
		}

		public override void RebuildContents()
		{
			// Recomputes the canvas bounds while keeping the current viewport, then refreshes the
			// badges.
			UpdateCanvasDimensions(true);
			UpdateBadges();
		}

		private void InitializeBadges()
		{
			SuspendLayout();

			entityAccessBadge.Name = "entityAccessBadge";
			entityAccessBadge.AttachTo = Side.Bottom | Side.Right;
			entityAccessBadge.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			entityAccessBadge.BackColor = Color.Transparent;
			entityAccessBadge.Text = "Entity Access";
			entityAccessBadge.Visible = false;
			entityAccessBadge.Icon = Icons.Key;
			// The bottom-right margin equals the scrollbar sizes, so the badge sits just inside
			// the scrollbars.
			entityAccessBadge.Margin = new Padding(0, 0, autoCanvas.VerticalScrollBarSize.Width, autoCanvas.HorizontalScrollBarSize.Height);

			assistBadge.Name = "assistBadge";
			assistBadge.AttachTo = Side.Bottom | Side.Right;
			assistBadge.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			assistBadge.BackColor = Color.Transparent;
			assistBadge.Visible = false;
			assistBadge.Icon = Icons.ZenranixAssistBadge;
			assistBadge.Text = "Thinking";

			//there has to be an initial call, so we can get the proper size
			UpdateBadges();

			// ResumeLayout(false) defers layout until the explicit PerformLayout, so all badge
			// changes are laid out in a single pass.
			ResumeLayout(false);
			PerformLayout();
		}

		public async void SetStatus(string status)
		{
			// The badge text is reassigned and repainted only when it differs from the current
			// text. The update runs through the editor's debouncer with a 200 delay value.
			await debouncer.Debounce(200, () =>
			{
				if (assistBadge.Text != status)
				{
					assistBadge.Text = status;
					assistBadge.Invalidate();
				}
			});
		}

		private void canvas_Paint(object sender, PaintEventArgs e)
		{
			try
			{
				// Drawing order decides stacking: the microflow first, then the edit-state
				// overlay, the assist view and finally the animations on top.
				View.DrawMicroflow(e.Graphics);
				EditState.Paint(e.Graphics);
				zenranixAssistView.Draw(e.Graphics);
				animationRendererManager.RenderAnimations(e.Graphics);
			}
			catch (OutOfMemoryException)
			{
				//nothing interesting to do here, just don't until it goes again
			}
		}

		private void canvas_Zoom(object sender, EventArgs e)
		{
			// Mirrors wheel or key zooming in the combo box. This changes its text, which
			// re-enters cmbZoom_TextChanged with the same value.
			cmbZoom.Text = autoCanvas.ZoomPercentage + "%";
		}

		private void canvas_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Only left double-clicks reach the edit state. Other buttons are ignored.
			if (e.Button == MouseButtons.Left)
			{
				EditState.MouseDoubleClick(e);
			}
		}

		private void canvas_KeyPress(object sender, KeyPressEventArgs e)
		{
			EditState.KeyPress(e);
		}

		private void canvas_KeyDown(object sender, KeyEventArgs e)
		{
			EditState.KeyDown(e);
		}

		/// <summary>
		/// Drops any selected object that lies inside another selected loop, so a selected loop is
		/// never accompanied by its own contents. The loop itself is kept.
		/// </summary>
		private void FilterSelection()
		{
			// Removals are collected first, because changing Selection while enumerating it would
			// break the enumeration.
			var remove = new HashSet<MicroflowObject>();
			foreach (MicroflowObject o1 in Selection.Objects.OfType<MicroflowObject>())
			{
				foreach (LoopedActivity loop in Selection.GetAll<LoopedActivity>())
				{
					//doing ReferenceEquals check cause we don't want to count the activity itself as being contained
					if (!ReferenceEquals(loop, o1) && loop.Contains(o1))
					{
						remove.Add(o1);
					}
				}
			}
			foreach (var o2 in remove)
			{
				Selection.Remove(o2);
			}
		}

		private void SelectionOnChanged()
		{
			FilterSelection();
			InvalidateCanvas();
		}

		private void canvas_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// A left click goes to the assist view when it claims the point. Otherwise the
				// edit state gets it. Right clicks always go to the edit state, and middle clicks
				// are ignored.
				if (zenranixAssistView.CanHandleClick(e.Location))
				{
					zenranixAssistView.MouseClick(e.Location);
				}
				else
				{
					EditState.MouseDown(e);
				}
			}
			else if (e.Button == MouseButtons.Right)
			{
				EditState.RightMouseDown(e);
			}
		}

		public void SelectAll()
		{
			// Selects the collection's top-level objects only. Flows are not added.
			var objects = this.Microflow.ObjectCollection.Objects.Cast<object>().ToList();
			Selection.SetMany(objects);
		}

		private void canvas_MouseMove(object sender, MouseEventArgs e)
		{
			EditState.MouseMove(e);
			zenranixAssistView.MouseMove(e.Location);
			// Stored after the handlers run, so the edit state and assist view see the new event
			// while this field still holds the previous location.
			mouse = e.Location;
		}

		private void canvas_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				EditState.MouseUp(e);
			}
		}

		private void canvas_DragOver(object sender, DragEventArgs e)
		{
			var point = new Point(e.X, e.Y);
			var data = dragDropHelper.GetSingle<object>(e.Data);
			// The drag handler alone decides the allowed drop effect. The assist view is only
			// notified.
			e.Effect = microflowEditorDragDropHandler.OnDrag(point, data);
			
			zenranixAssistView.OnDragOver();
		}

		private void canvas_DragDrop(object sender, DragEventArgs e)
		{
			var x = e.X;
			var y = e.Y;
			var data = dragDropHelper.GetSingle<object>(e.Data);

			// This editor is made the active tab before the drop is handled, so the drop applies
			// with this editor active.
			tabbedEditorManager.ActivateEditor(this);
			microflowEditorDragDropHandler.OnDrop(x, y, data);

			zenranixAssistView.OnDragDrop();
			
			RaiseSelectedObjectChanged();
		}

		private void canvas_DragLeave(object sender, EventArgs e)
		{
			microflowEditorDragDropHandler.OnLeave();
			// Leaving the canvas sends the assist view the same OnDragDrop call as a real drop.
			zenranixAssistView.OnDragDrop();
		}

		private void UpdateCanvasDimensions(bool retainViewPort)
		{
			var allObjects = new List<IMicroflowObject>(ObjectCollection.Objects);
			// Canvas bounds come from the rectangles of the top-level objects, widened by
			// CANVAS_MARGIN. With no objects the list is empty, and AutoCanvas decides the size.
			var rectangles = allObjects.ConvertAll(obj => obj.GetRectangle());
			autoCanvas.DetermineCanvasDimensions(rectangles, CANVAS_MARGIN, retainViewPort);
		}

		public override void FocusElement(FocusInfo focusInfo)
		{
			object element = focusInfo.Element;
			// Focus requests for objects in other documents, or for objects that are not document
			// objects, are ignored.
			if (element is IDocumentObject documentObject && documentObject.GetDocument() == Microflow)
			{
				SelectAndCenter(element);
			}
		}

		private void SelectAndCenter(object focusObject)
		{
			Selection.Set(focusObject);
			System.Drawing.Point loc = System.Drawing.Point.Empty;
			var microflowObj = focusObject as MicroflowObject;
			if (microflowObj != null)
			{
				loc = microflowObj.GetMiddlePoint();
			}
			else
			{
				var flow = focusObject as Flow;
				if (flow != null)
				{
					loc = flow.GetMiddlePoint();
				}
			}
			// Objects that are neither a MicroflowObject nor a Flow are still selected, but the
			// canvas centres on Point.Empty.
			autoCanvas.CenterOn(loc);
		}

		public void SelectPointer()
		{
			// Rolls back any unfinished transaction before switching to the pointer tool, so a
			// half-completed add or connect is undone.
			RollbackTransaction();
			CheckToolStrips(btnPointer);
			EnterState(new PointerState(this, keysPressedProvider, recommendationsManager, toolWindowManager));
		}

		public void RollbackTransaction()
		{
			// The "== true" test treats a missing undo manager as "no transaction". After a
			// rollback the canvas bounds and badges are rebuilt to match the restored model.
			if (Microflow.GetUndoManager()?.IsInTransaction == true)
			{
				UndoManager.RollbackTransaction(Microflow);
				RebuildContents();
			}
		}

		public Flow FindFlowAt(Point location)
		{
			// The 10-unit hit tolerance is adjusted for the zoom level, so thin flows stay
			// clickable when zoomed out. The first flow closer than the tolerance wins.
			float hitMargin = Util.AdjustForZoomOut(autoCanvas.ZoomPercentage, 10);
			foreach (Flow flow in Microflow.Flows)
			{
				if (flow.GetDistance(location) < hitMargin)
					return flow;
			}
			return null;
		}

		public IMicroflowObject FindObjectAt(Point location, MicroflowObject objectToIgnore = null)
		{
			// Among the matching objects, the last one in the returned order wins, and
			// objectToIgnore is skipped. Only if none match are nested activities checked, and
			// there the first match wins. Null means nothing was hit.
			var foundObject = Microflow.GetAllMicroflowObjects(false).LastOrDefault(obj => obj.Contains(location) && !ReferenceEquals(obj, objectToIgnore));
			if (foundObject != null)
				return foundObject;

			var foundLoop = Microflow.GetAllNestedActivities(false).FirstOrDefault((loop) => loop.Contains(location));
			if (foundLoop != null)
				return foundLoop;

			return null;
		}

		public override void EditProperties(object obj)
		{
			// Microflow objects and the microflow itself open their own property editors. Anything
			// else falls back to the base editor.
			if (obj is MicroflowObject mfo)
			{
				mfo.EditProperties();
			}
			else if (obj is MicroflowBase microflow)
			{
				microflow.EditProperties();
			}
			else
			{
				base.EditProperties(obj);
			}
		}

		protected override bool CanCopy()
		{
			// An empty selection cannot be copied. Otherwise every selected item must be ICopyable
			// and report that it can be copied.
			return Selection.Objects.Any() && Selection.Objects.All(o =>
			{
				var copyable = o as ICopyable;
				return copyable != null && copyable.CanBeCopied();
			});
		}

		protected override void Copy(IClipboard clipboard, IModule originModule)
		{
			// The selection is cropped into a stand-alone microflow and stored as a one-element
			// list, which Paste reads back as the first MicroflowBase.
			var cropped = this.Microflow.Crop(Selection.GetAll<IMicroflowObject>());
			clipboard.SetClipboard(CLIPBOARD_TYPE, originModule, cropped.Singleton());
		}

		protected override bool CanPaste(IClipboard clipboard, IProject targetProject)
		{
			// Only checks that data of this editor's type is present. The target project is not
			// consulted.
			return clipboard.HasData(CLIPBOARD_TYPE);
		}

		protected override void Paste(IClipboard clipboard, IProject targetProject)
		{
			var (objects, _) = clipboard.GetObjectsAndFilesFromClipboard(CLIPBOARD_TYPE, targetProject);
			// First throws if the clipboard data contains no MicroflowBase, so Paste relies on
			// data stored by Copy.
			var mfClipboard = objects.OfType<MicroflowBase>().First();
			System.Drawing.Point pasteLocation = Util.SnapToGrid(mouse);
			// All changes run inside one undo action named "paste", so one undo removes the whole
			// paste.
			UndoManager.Do(ObjectCollection, "paste", () =>
			{
				// Find the upper-left of all pasted objects
				var minPasteLocation = new System.Drawing.Point(int.MaxValue, int.MaxValue);
				// X and Y minima are taken independently. For example, middles (100,50) and
				// (180,20) give (100,20), which need not be any object's middle.
				foreach (var obj in mfClipboard.ObjectCollection.Objects)
				{
					var p = obj.GetMiddlePoint();
					if (p.X < minPasteLocation.X)
						minPasteLocation.X = p.X;
					if (p.Y < minPasteLocation.Y)
						minPasteLocation.Y = p.Y;
				}

				var existingVariableNames = Microflow.GetVariableNames();
				// Both name sets are combined, so a generated name clashes neither with this
				// microflow nor with another pasted variable.
				var allUsedVariableNames = existingVariableNames.Concat(mfClipboard.GetVariableNames()).ToList();
				// All variable definitions in mfClipboard that potentially need to be renamed.
				var preRenameVariableDefinitions = mfClipboard.GetAllMicroflowObjects(true).SelectNotNull(VariableSourceUtil.GetVariableDefinition).ToList();

				// Check for name conflicts, possibly renaming the variable in the copied objects
				foreach (var existingVariableName in mfClipboard.GetVariableNames())
				{
					// Only clipboard names already used in this microflow are renamed.
					// RenameVariable then updates the references inside the pasted objects.
					if (existingVariableNames.Contains(existingVariableName))
					{
						var variableName = GetUniqueVariableName(allUsedVariableNames, existingVariableName);
						// rename all definitions of the variable originally named existingVariableName
						var name = existingVariableName;
						foreach (var variableDefinition in preRenameVariableDefinitions.Where(variable => variable.Name == name))
						{
							variableDefinition.Name = variableName;
						}
						mfClipboard.RenameVariable(existingVariableName, variableName);
					}
				}
				Selection.Clear();
				var objectsToPaste = mfClipboard.ObjectCollection.Objects;

				// Take over the return type of the pasted objects if they bring an end event and this microflow has no return type or no end event yet
				if ((Microflow.ReturnType == DataType.Void) || !Microflow.ObjectCollection.Objects.Any(o => o is EndEvent))
				{
					if (objectsToPaste.Any(o => o is EndEvent))
					{
						Microflow.ReturnType = mfClipboard.ReturnType;
					}
				}

				foreach (var mfObject in objectsToPaste)
				{
					var desiredLocation = pasteLocation;
					var middle = mfObject.GetMiddlePoint();
					// Each object keeps its offset from the shared minimum. With the anchor
					// snapped to (400,300) and the minimum (100,50), an object whose middle is
					// (180,90) lands at (480,340).
					desiredLocation.X += (middle.X - minPasteLocation.X);
					desiredLocation.Y += (middle.Y - minPasteLocation.Y);

					var actionAct = mfObject as ActionActivity;
					// The action is told whether the target document is a nanoflow, so it can
					// adjust itself to that document type.
					actionAct?.Action?.OnPaste(Document is Nanoflow);

					// The target collection is the one found at the new location, for example a
					// loop's, ignoring the pasted object itself.
					var find = Microflow.FindCollectionAt(desiredLocation, mfObject);
					find.AddMicroflowObject(mfObject, desiredLocation);

					Selection.Add(mfObject);
				}
				// Flows are added after all objects are in place, so their end points already
				// exist in this microflow.
				foreach (var flow in mfClipboard.Flows)
				{
					Microflow.AddFlow(flow);
				}

				Canvas.Invalidate();
			});
		}

		/// <summary>
		/// Appends _1, _2 and so on until the name is unused. For example, with "count" and
		/// "count_1" taken, the result is "count_2". An unused prefix is returned unchanged.
		/// </summary>
		private static string GetUniqueVariableName(List<string> existingVariableNames, string prefix)
		{
			string name = prefix;
			int suffixIndex = 1;
			while (existingVariableNames.Contains(name))
			{
				name = prefix + "_" + (suffixIndex++);
			}
			return name;
		}

		public Image CreateImage()
		{
			var allObjects = new List<IMicroflowObject>(ObjectCollection.Objects);
			var rectangles = allObjects.ConvertAll(obj => obj.GetRectangle());
			// The image bounds are the union of all top-level object rectangles. An empty
			// microflow gives Rectangle.Empty, so the bitmap is just the margins.
			var dim = rectangles.Count == 0 ? Rectangle.Empty : rectangles.Aggregate(Rectangle.Union);
			var image = new Bitmap(dim.Width + (CANVAS_MARGIN * 2), dim.Height + (CANVAS_MARGIN * 2));
			var gfx = Graphics.FromImage(image);
			// The translation maps the top-left of the padded box to pixel (0,0). For bounds at
			// (100,50) sized 300×200, the bitmap is 620×520 and the origin shifts by (60,110). The
			// fill at (-60,-110) then covers the whole bitmap.
			gfx.TranslateTransform(CANVAS_MARGIN - dim.X, CANVAS_MARGIN - dim.Y);
			// Rules get a light blue background, and every other document type gets white.
			Brush brush = (Microflow is Rule) ? Brushes.LightBlue : Brushes.White;
			gfx.FillRectangle(brush, new Rectangle(dim.X - CANVAS_MARGIN, dim.Y - CANVAS_MARGIN, dim.Width + (CANVAS_MARGIN * 2), dim.Height + (CANVAS_MARGIN * 2)));
			View.DrawMicroflow(gfx);
			return image;
		}

		private void cmbZoom_TextChanged(object sender, EventArgs e)
		{
			// An empty text falls back to the selected item. A null result is ignored.
			string s = (cmbZoom.Text == "") ? (string) cmbZoom.SelectedItem : cmbZoom.Text;
			if (s == null)
			{
				return;
			}
			// A trailing % is optional, so "150%" and "150" both parse as 150.
			if ((s.Length > 0) && (s[s.Length - 1] == '%'))
			{
				s = s.Substring(0, s.Length - 1);
			}
			int i;
			if (int.TryParse(s, out i))
			{
				// Values outside 10–400, and text that is not a number such as "abc", leave the
				// zoom unchanged.
				if ((i >= 10) && (i <= 400))
				{
					autoCanvas.ZoomPercentage = i;
					UpdateCanvasDimensions(false);
				}
			}
		}

		/// <summary>
		/// Lazily yields the toolbox categories. With includeActions, action tools are grouped by
		/// category caption. Without it, one "Action activity" tool stands in for all actions.
		/// </summary>
		private IEnumerable<ToolboxCategory> GetToolboxCategories(bool includeActions)
		{
			// Captured by the "Action activity" factory, so each new activity is created in this
			// microflow's collection.
			var container = Microflow.ObjectCollection;
			if (includeActions)
			{
				foreach (var group in ActionActivity.GetTools(Microflow).GroupBy(category => category.Caption))
				{
					yield return new ToolboxCategory(group.Key, group.SelectMany(category => category.Tools));
				}
			}
			else
			{
				yield return new Common.ToolboxCategory("Activities",
					new List<ToolboxTool>
					{
						new ToolboxTool(
							"Action activity",
							EtoIcons.Activity,
							EtoIcons.Activity,
							Theming.Icons.Activity,
							() => new ActionActivity(container)),
					});
			}

			// The remaining categories are filtered through GetTools, so a category can end up
			// empty when the document type allows none of its objects.
			yield return new ToolboxCategory(
				"Decisions",
				GetTools(
					Microflow,
					new List<ToolInfo>
					{
						new ToolInfo(typeof(ExclusiveSplit), "Decision", Theming.Icons.Decision, EtoIcons.Decision),
						new ToolInfo(typeof(InheritanceSplit), "Object type decision", Theming.Icons.DecisionObjectType, EtoIcons.DecisionObjectType),
						new ToolInfo(typeof(ExclusiveMerge), "Merge", Theming.Icons.DecisionMerge, EtoIcons.DecisionMerge)
					}));

			yield return new ToolboxCategory(
				"Other",
				GetTools(
					Microflow,
					new List<ToolInfo>
					{
						new ToolInfo(typeof(Annotation), "Annotation", Theming.Icons.Annotate, EtoIcons.Annotate),
						new ToolInfo(typeof(MicroflowParameter), "Parameter", Theming.Icons.InputObject, EtoIcons.InputObject),
						new ToolInfo(typeof(LoopedActivity), "Loop", Theming.Icons.LoopedActivity, EtoIcons.LoopedActivity)
					}));

			yield return new ToolboxCategory(
				"Events",
				GetTools(
					Microflow,
					new List<ToolInfo>
					{
						new ToolInfo(typeof(StartEvent), "Start event", Theming.Icons.EventStart, EtoIcons.EventStart),
						new ToolInfo(typeof(EndEvent), "End event", Theming.Icons.EventEnd, EtoIcons.EventEnd),
						new ToolInfo(typeof(ErrorEvent), "Error event", Theming.Icons.EventError, EtoIcons.EventError),
						new ToolInfo(typeof(ContinueEvent), "Continue event", Theming.Icons.EventContinue, EtoIcons.EventContinue),
						new ToolInfo(typeof(BreakEvent), "Break event", Theming.Icons.EventBreak, EtoIcons.EventBreak)
					}));
		}

		/// <summary>
		/// Pairs a microflow object type with its caption and both icon formats, before GetTools
		/// filters and turns it into a ToolboxTool.
		/// </summary>
		private class ToolInfo
		{
			public Type MicroflowObjectType { get; }
			public string Caption { get; }
			public System.Drawing.Image LegacyIcon { get; }
			public Eto.Drawing.Image Icon { get; }

			public ToolInfo(
				Type microflowObjectType,
				string caption,
				System.Drawing.Image legacyIcon,
				Eto.Drawing.Image icon)
			{
				MicroflowObjectType = microflowObjectType;
				Caption = caption;
				LegacyIcon = legacyIcon;
				Icon = icon;
			}
		}

		private static IEnumerable<ToolboxTool> GetTools(MicroflowBase microflow, IEnumerable<ToolInfo> toolInfos)
		{
			// Keeps only the types the microflow allows, and materialises the list once. Each
			// factory constructs the type by reflection.
			return toolInfos
				.Where(toolInfo => microflow.MicroflowObjectIsAllowed(toolInfo.MicroflowObjectType))
				.Select(toolInfo => new ToolboxTool(
					toolInfo.Caption,
					toolInfo.Icon,
					toolInfo.Icon,
					toolInfo.LegacyIcon,
					() => (MicroflowObject) TypeUtil.InvokeConstructor(
						toolInfo.MicroflowObjectType,
						new[] { typeof(MicroflowObjectCollection) },
						new object[] { microflow.ObjectCollection })))
				.ToList();
		}

		private ToolboxEditorType ToolboxEditorType =>
			Microflow is Nanoflow ? ToolboxEditorType.Nanoflow : Microflow is Rule ? ToolboxEditorType.Rule : ToolboxEditorType.Microflow;

		public override IEnumerable<ToolboxTab> GetTools()
		{
			// The toolbox tab includes actions, unlike the toolbar buttons built in the
			// constructor.
			yield return new ToolboxTab(ToolboxEditorType, "Microflow elements", GetToolboxCategories(true));
		}

		private void btnPointer_Click(object sender, EventArgs e)
		{
			SelectPointer();
		}

		private void DebuggerMicroflowChanged(PausedMicroflow pausedMicroflow)
		{
			RebuildContents();
		}

		private void ProjectManagerOnProjectDocumentContentsChanged(DocumentContentsChangedEventArgs args)
		{
			// Contents changes to other documents are ignored.
			if (args.Document == Microflow)
			{
				UpdateBadges();
			}
		}

		private void ModelerOnSettingsSaved()
		{
			// Settings-saved notifications are sent to the GUI thread before the badges are
			// touched, because WinForms controls must be updated on their own thread.
			guiThreadExecutor.Execute(UpdateBadges);
		}

		private void UpdateBadges()
		{
			// The entity-access badge shows only for server-side microflows that apply entity
			// access. Other document types never show it.
			bool showEntityAccess = (Microflow as ServerSideMicroflow)?.ApplyEntityAccess ?? false;
			bool showAssist = ZenranixAssistUtils.CanUseZenranixAssist(this) && modelerSettingsManager.Settings.EnableZenranixAssist;

			var newMargin = new Padding(0, 0, autoCanvas.VerticalScrollBarSize.Width, autoCanvas.HorizontalScrollBarSize.Height);
			if (showEntityAccess)
			{
				// When the entity-access badge is shown, the assist badge moves up by the scaled
				// badge margin. At 100% scaling with a 17-pixel scrollbar, the bottom margin
				// becomes 35 + 17 = 52.
				newMargin = new Padding(0, 0, autoCanvas.VerticalScrollBarSize.Width, BADGE_VERTICAL_MARGIN.DpiAware() + autoCanvas.HorizontalScrollBarSize.Height);
			}
			bool marginChanged = newMargin != assistBadge.Margin;
			bool showChanged = showAssist != assistBadge.Visible;
			// Properties are set and repainted only when something changed, so repeated calls from
			// events do not cause needless redraws.
			if (marginChanged || showChanged)
			{
				assistBadge.Margin = newMargin;
				assistBadge.Visible = showAssist;
				assistBadge.Invalidate();
			}

			if (showEntityAccess != entityAccessBadge.Visible)
			{
				entityAccessBadge.Visible = showEntityAccess;
				entityAccessBadge.Invalidate();
			}
		}

		internal static Cursor HandleToCursor(DragHandle handle)
		{
			// Diagonal corner handles map to the matching diagonal resize cursor. All other
			// handles get the plain arrow.
			switch (handle)
			{
				case DragHandle.TopLeft:
				case DragHandle.BottomRight:
					return Cursors.SizeNWSE;

				case DragHandle.TopRight:
				case DragHandle.BottomLeft:
					return Cursors.SizeNESW;

				default:
					return Cursors.Arrow;
			}
		}

		public void EditCaption(IHasMultilineCaption hasCaption)
		{
			var form = new StringEditorForm("Caption", hasCaption.Caption);
			// The caption changes only if the dialog is confirmed, and it is applied through
			// PropDo so it can be undone.
			if (DialogUtils.ShowDialog(form))
			{
				UndoManager.PropDo(
					hasCaption.GetDocument(),
					"caption",
					() => hasCaption.Caption = form.Text);
			}
		}

		public void RenameVariable(object selectedObject)
		{
			Pointer<string> namePointer = null;

			// A selected object that is itself a variable source takes precedence. An action
			// activity is then checked for a source action, or for an action whose optional
			// variable is set. Other selections do nothing.
			if (selectedObject is IVariableSource variableSource)
			{
				namePointer = NamePointerFromVariableSource(variableSource);
			}
			else if (selectedObject is ActionActivity activity)
			{
				if (activity.Action is IVariableSource actionVariableSource)
				{
					namePointer = NamePointerFromVariableSource(actionVariableSource);
				}
				else if (activity.Action is IMaybeVariableSource variableProvider && variableProvider.Variable != null)
				{
					namePointer = variableProvider.Variable.NamePointer;
				}
			}

			if (namePointer != null)
			{
				// The rename dialog runs inside a transaction named "rename variable" on this
				// microflow.
				FormSpecUtil.ShowEtoDialogInTransaction(
					new RenameVariableForm(Microflow, namePointer),
					Microflow,
					"rename variable");
			}
		}

		/// <summary>
		/// Parameters are renamed through Rename (forced: the form checks the name) instead of a plain assignment.
		/// Other sources set VariableName directly.
		/// </summary>
		private Pointer<string> NamePointerFromVariableSource(IVariableSource source)
		{
			if (source is MicroflowParameter parameter)
			{
				// Both pointers read the live value when called, not a snapshot taken when the
				// pointer was built.
				return PointerUtil.New(
					() => parameter.Name,
					v => parameter.Rename(ActionMode.Do, v));
			}

			return PointerUtil.New(() => source.VariableName, v => source.VariableName = v);
		}

		public void EditSelection()
		{
			// When the selection holds one object it is treated first. A single flow is handled
			// otherwise. In all other cases nothing happens.
			var @object = Selection.GetSingle() as IMicroflowObject;
			var flow = Selection.GetSingle() as Flow;
			if (@object != null)
			{
				@object.OnDoubleClick();
			}
			else if (flow != null)
			{
				flow.OnDoubleClick();
			}
		}

		protected override void Dispose(bool disposing)
		{
			// The designer container is disposed only on an explicit Dispose, not during
			// finalisation.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the canvas and toolbar. The toolbar holds the document type label, a separator,
		/// the pointer button and the right-aligned zoom combo and label; the constructor inserts
		/// the tool buttons after the pointer. The combo's TextChanged handler is wired here,
		/// before the constructor sets its initial value.
		/// </summary>
		private void InitializeComponent()
		{
			autoCanvas = new AutoCanvas();
			toolStrip = new ToolStripEx();
			documentTypeLabel = new ToolStripLabel();
			documentTypeSeparator = new ToolStripSeparator();
			btnPointer = new ToolStripButton();
			cmbZoom = new ToolStripComboBox();
			lblZoom = new ToolStripLabel();
			toolStrip.SuspendLayout();
			SuspendLayout();

			autoCanvas.AllowDrop = true;
			autoCanvas.BackColor = SystemColors.Control;
			autoCanvas.Dock = DockStyle.Fill;
			autoCanvas.Location = new Point(0, 44);
			autoCanvas.Margin = new Padding(6, 6, 6, 6);
			autoCanvas.Name = "autoCanvas";
			autoCanvas.Size = new Size(729, 472);
			autoCanvas.TabIndex = 0;

			toolStrip.ClickThrough = true;
			toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			toolStrip.Items.AddRange(new ToolStripItem[]
			{
				documentTypeLabel,
				documentTypeSeparator,
				btnPointer,
				cmbZoom,
				lblZoom
			});
			toolStrip.Location = new Point(0, 0);
			toolStrip.Name = "toolStrip";
			toolStrip.SuppressHighlighting = false;
			toolStrip.TabIndex = 2;

			documentTypeLabel.Name = "documentTypeLabel";
			documentTypeLabel.Padding = new Padding(4, 0, 8, 0);
			documentTypeLabel.Size = new Size(197, 37);
			documentTypeLabel.Text = "Document Type";

			documentTypeSeparator.Name = "documentTypeSeparator";
			documentTypeSeparator.Size = new Size(6, 40);

			btnPointer.DisplayStyle = ToolStripItemDisplayStyle.Image;
			btnPointer.ImageTransparentColor = Color.Black;
			btnPointer.Name = "btnPointer";
			btnPointer.Size = new Size(36, 37);
			btnPointer.Text = "Pointer";
			btnPointer.Click += btnPointer_Click;

			cmbZoom.Alignment = ToolStripItemAlignment.Right;
			cmbZoom.DropDownWidth = 121;
			cmbZoom.Items.AddRange(new object[] { "10%", "25%", "50%", "75%", "100%", "150%", "200%" });
			cmbZoom.Name = "cmbZoom";
			cmbZoom.Size = new Size(80, 40);
			cmbZoom.TextChanged += cmbZoom_TextChanged;

			lblZoom.Alignment = ToolStripItemAlignment.Right;
			lblZoom.Name = "lblZoom";
			lblZoom.Size = new Size(110, 37);
			lblZoom.Text = "Zoom";

			AutoScaleDimensions = new SizeF(192F, 192F);
			AutoScaleMode = AutoScaleMode.Dpi;
			Controls.Add(autoCanvas);
			Controls.Add(toolStrip);
			Name = "MicroflowEditor";
			Size = new Size(729, 516);
			toolStrip.ResumeLayout(false);
			toolStrip.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
