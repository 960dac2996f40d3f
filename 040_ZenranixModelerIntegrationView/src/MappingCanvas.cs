/*
 * Drives an interactive canvas for editing a mapping document: it draws the mapping, handles
 * mouse, keyboard and drag-drop input, and turns that input into undoable model changes.
 * MappingViewCalculator holds the layout of view groups and answers hit tests, MappingDrawer
 * paints from that layout, and MappingDocumentNavigator steps between elements for the arrow keys.
 * After most model edits the code refreshes only the affected view groups, then realigns the
 * groups, resizes the canvas and invalidates the viewport, in that order. Two flags shared by all
 * handlers stop full rebuilds and painting while such edits or rebuilds are in progress.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.View
{
	/// <summary>
	/// Call EditorClosed when the editor closes, because that is the only place the project's
	/// DocumentContentsChanged subscription made in the constructor is removed; the canvas and
	/// selection subscriptions are not removed in this class.
	/// </summary>
	public class MappingCanvas
	{
		private readonly IIconManager iconManager;
		private readonly IToolWindowManager toolWindowManager;

		private readonly IMappingDocument mappingDocument;
		private readonly MappingDocumentEditor mappingDocumentEditor;
		private readonly AutoCanvas autoCanvas;

		/// <summary>
		/// The editor's own Selection object, so selection changes made here and by the editor are
		/// the same state, and each change repaints the viewport through SelectionOnChanged.
		/// </summary>
		public readonly Selection selection;

		private readonly MappingDrawer mappingDrawer;
		private readonly MappingViewCalculator mappingViewCalculator; 
		private readonly MappingDocumentNavigator mappingDocumentNavigator;

		/// <summary>
		/// While true, RebuildContents returns at once, so a rebuild requested during an edit, for
		/// example through Project_DocumentContentsChanged, is skipped and the targeted view
		/// updates that follow the edit do the refresh instead.
		/// </summary>
		private bool suppressRebuildContents;
		/// <summary>
		/// While true, Canvas_Paint draws nothing, so the drawer does not paint while the view
		/// groups are being recreated.
		/// </summary>
		private bool suppressPaint;

		public MappingCanvas(IMappingDocument mappingDocument, MappingDocumentEditor mappingDocumentEditor, AutoCanvas autoCanvas)
		{
			iconManager = ServiceLocator.Resolve<IIconManager>();
			toolWindowManager = ServiceLocator.Resolve<IToolWindowManager>();

			this.mappingDocument = mappingDocument;
			this.mappingDocumentEditor = mappingDocumentEditor;
			this.autoCanvas = autoCanvas;
			// When DpiUtil.DpiAware() returns 2 or more, the canvas starts at 200 percent zoom
			// instead of its default.
			if (DpiUtil.DpiAware() >= 2)
			{
				autoCanvas.ZoomPercentage = 200;
			}
			selection = mappingDocumentEditor.Selection;

			mappingViewCalculator = new MappingViewCalculator(mappingDocument);
			mappingDrawer = new MappingDrawer(this, mappingViewCalculator, mappingDocument);
			mappingDocumentNavigator = new MappingDocumentNavigator(mappingDocument);

			// The view groups are not built here; RebuildContents or another layout call must run
			// before painting or hit tests have anything to work with.
			selection.Changed += SelectionOnChanged;

			autoCanvas.CanvasPaint += Canvas_Paint;
			autoCanvas.CanvasDragOver += Canvas_DragOver;
			autoCanvas.CanvasDragDrop += Canvas_DragDrop;
			// Two MouseDown handlers are attached in this order, so Canvas_MouseDownMappingView
			// runs after Canvas_MouseDown and its selection of the parameter view group replaces
			// the one set by the general handler.
			autoCanvas.CanvasMouseDown += Canvas_MouseDown;
			autoCanvas.CanvasMouseDown += Canvas_MouseDownMappingView;
			autoCanvas.CanvasMouseDoubleClick += Canvas_MouseDoubleClick;
			autoCanvas.CanvasKeyDown += Canvas_KeyDown;

			mappingDocument.GetProject().DocumentContentsChanged += Project_DocumentContentsChanged;
		}

		private void Project_DocumentContentsChanged(IEnumerable<IDocumentBase> documents, bool onlyVisualChanges, ChangeSource source)
		{
			// Only changes to a domain model that are more than visual trigger a rebuild; for
			// example a batch with a changed microflow alone, or a visual-only domain model
			// change, is ignored.
			if (!documents.Any(document => document is DomainModel) || onlyVisualChanges)
			{
				return;
			}
			RebuildContents();
		}

		public void EditorClosed()
		{
			mappingDocument.GetProject().DocumentContentsChanged -= Project_DocumentContentsChanged;
		}

		public void RebuildContents()
		{
			if (suppressRebuildContents)
			{
				return;
			}
			// Both flags are raised before recreating the view groups, so a nested rebuild is
			// ignored and no paint sees a partial layout; they are lowered before the canvas size
			// is recalculated from the new groups.
			suppressPaint = true;
			suppressRebuildContents = true;
			mappingViewCalculator.CreateMappingViewGroups();
			suppressRebuildContents = false;
			suppressPaint = false;

			UpdateCanvasDimensions();
		}

		private void UpdateCanvasDimensions()
		{
			// The canvas rectangle always starts at the origin and takes its size from the current
			// layout, so the layout must be aligned before this runs.
			var canvasSize = mappingViewCalculator.CalculateCanvasSize();
			autoCanvas.SetCanvasDimensions(new Rectangle(new Point(0, 0), canvasSize), false);
		}

		private void SelectionOnChanged()
		{
			autoCanvas.ViewPort.Invalidate();
		}

		private void Canvas_Paint(object sender, PaintEventArgs e)
		{
			if (suppressPaint)
			{
				return;
			}
			mappingDrawer.DrawSchemaMapping(e.Graphics);
		}
		
		private void Canvas_DragOver(object sender, DragEventArgs e)
		{
			// Starts from no effect so every early return refuses the drop.
			e.Effect = DragDropEffects.None;

			var entity = DragDropUtil.GetModelerData<IEntity>(e.Data);
			if (entity == null)
			{
				return;
			}

			var point = new Point(e.X, e.Y);

			// if a (non-initialized) entity is dragged over the entity block of a MappingViewGroup, always accept
			var mappingViewGroup = mappingViewCalculator.FindMappingViewGroupAtEntity(point);
			if (mappingViewGroup == null)
			{
				return;
			}

			// Only an entity held over the entity block of a view group gets the Move effect; any
			// other data or position is refused.
			e.Effect = DragDropEffects.Move;
		}

		private void Canvas_DragDrop(object sender, DragEventArgs e)
		{
			var entity = DragDropUtil.GetModelerData<IEntity>(e.Data);

			var point = new Point(e.X, e.Y);

			// The same hit test as in Canvas_DragOver decides the target, so a drop outside an
			// entity block does nothing.
			var mappingViewGroup = mappingViewCalculator.FindMappingViewGroupAtEntity(point);
			if (mappingViewGroup == null)
			{
				return;
			}

			InitializeMappingElementEntity(mappingViewGroup, entity);

			// open properties form
			if (mappingViewGroup is ObjectMappingViewGroup objectMappingViewGroup && objectMappingViewGroup.ObjectMappingElement != null)
			{
				selection.Set(objectMappingViewGroup.ObjectMappingElement);
				ShowObjectElementPropertiesForm(objectMappingViewGroup.ObjectMappingElement);
			}
		}

		private void InitializeMappingElementEntity(MappingViewGroup mappingViewGroup, IEntity entity)
		{
			// For the import parameter group, setting the parameter entity and regenerating the
			// parameter mapping elements form one undo step named "update parameter entity".
			if (mappingViewGroup.IsImportParameter)
			{
				// The flag is raised around the undo step so the document change does not cause a
				// full RebuildContents; only the parameter view group is updated afterwards.
				suppressRebuildContents = true;
				UndoManager.Do(mappingDocument, "update parameter entity", () =>
					{
						mappingDocument.ParameterEntity = entity;
						var mappingElementGenerator = new MappingElementGenerator(mappingDocument);
						mappingElementGenerator.UpdateParameterMappingElements();
					});
				suppressRebuildContents = false;

				mappingViewCalculator.UpdateParameterViewGroup(mappingViewGroup);
			}

			// This check is independent of the parameter check above, so a group that is both a
			// parameter group and an object group gets both updates.
			if (mappingViewGroup is ObjectMappingViewGroup objectMappingViewGroup && objectMappingViewGroup.ObjectMappingElement != null)
			{
				suppressRebuildContents = true;
				UndoManager.Do(mappingDocument, "update entity", () =>
				{
					// Passing a null entity, as DeleteEntity does, goes through the same
					// Initialize call.
					objectMappingViewGroup.ObjectMappingElement.Initialize(entity);
				});
				suppressRebuildContents = false;

				// update this mapping view only
				mappingViewCalculator.CreateEntityObjectView(objectMappingViewGroup);
			}

			// Realign after any change, then resize the canvas from the new layout, then repaint;
			// the order matters because the size comes from the aligned groups.
			mappingViewCalculator.AlignMappingViewGroups();
			UpdateCanvasDimensions();

			autoCanvas.ViewPort.Invalidate();
		}

		private void Canvas_MouseDown(object sender, MouseEventArgs e)
		{
			// Clicking empty space clears the selection; clicking the parameter entity selects
			// both it and the parameter view group; anything else selects the hit item when
			// present, otherwise the hit object.
			var objectFindResult = mappingViewCalculator.FindObjectAt(e.Location);
			if (objectFindResult == null)
			{
				selection.Clear();
			}
			else if (objectFindResult.Object is ParameterEntity)
			{
				var mappingView = mappingViewCalculator.MappingViewGroups.FirstOrDefault(v => v.IsImportParameter);
				selection.SetMany(new List<object> { objectFindResult.Object, mappingView });
			}
			else
			{
				selection.Set(objectFindResult.Item ?? objectFindResult.Object);
			}

			if (e.Button == MouseButtons.Left)
			{
				// A left click on a collapse icon toggles that group, shows or hides its children,
				// and relayouts and resizes the canvas.
				var mappingViewGroup = mappingViewCalculator.FindMappingViewGroupAtCollapseIcon(e.Location);
				if (mappingViewGroup != null)
				{
					mappingViewGroup.Collapsed = !mappingViewGroup.Collapsed;
					mappingViewCalculator.SetChildrenVisible(mappingViewGroup);
					mappingViewCalculator.AlignMappingViewGroups();
					UpdateCanvasDimensions();
				}
			}

			if (e.Button == MouseButtons.Right)
			{
				// The context menu is chosen from the selection set at the top of this method, so
				// it reflects the object just clicked.
				var obj = selection.GetSingle();
				List<ToolStripItem> menuItems = new List<ToolStripItem>();
				if (obj is IMappingDocument)
				{
					menuItems = ContextMenuGenerator.GetLegacyMenuItems(obj, mappingDocumentEditor, e.Location.X, e.Location.Y);
				}
				else if (obj is IEntity)
				{
					// When an entity is selected, the menu comes from the object mapping element
					// under the cursor; if none is found the menu stays empty.
					var objectMappingElement = mappingViewCalculator.FindObjectMappingElementAt(e.Location);
					if (objectMappingElement != null)
					{
						menuItems = GetObjectMappingMenuItems(objectMappingElement);
					}
				}
				else if (obj is IObjectMappingElement)
				{
					menuItems = GetObjectMappingMenuItems((IObjectMappingElement) obj);
				}
				else if (obj is IValueMappingElement)
				{
					menuItems = GetValueMappingMenuItems((IValueMappingElement) obj);
				}
				else if (obj is ObjectHandling)
				{
					// Object handling offers microflow items only when the handling is Custom;
					// otherwise an empty menu is shown.
					var objectHandlingElement = (ObjectHandling) obj;
					var objectMappingElement = objectHandlingElement.objectMappingElement;
					menuItems = new List<ToolStripItem>();
					if (objectMappingElement.ObjectHandling == ObjectHandlingEnum.Custom)
					{
						menuItems = new List<ToolStripItem>();
						var selectMicroflowMenuItem = new ToolStripMenuItem("Select microflow…", iconManager.GetLegacyIcon(typeof(Microflow), IconSize.Small),
							(s, a) => SelectMicroflow(objectMappingElement));
						selectMicroflowMenuItem.Enabled = true;
						menuItems.Add(selectMicroflowMenuItem);

						var gotoMicroflowMenuItem = new ToolStripMenuItem("Go to microflow", iconManager.GetLegacyIcon(typeof(Microflow), IconSize.Small),
							(s, a) => DocumentUtil.Edit(objectMappingElement.MappingMicroflowCall.Microflow));
						gotoMicroflowMenuItem.Enabled = true;
						menuItems.Add(gotoMicroflowMenuItem);
					}
				}

				// The menu is shown even when it has no items.
				var menu = new SingleUseContextMenuStrip();
				menu.Items.AddRange(menuItems.ToArray());
				autoCanvas.ShowContextMenu(menu, e.Location);
			}

			autoCanvas.ViewPort.Invalidate();
		}

		private void Canvas_MouseDownMappingView(object sender, MouseEventArgs e)
		{
			// Reacts only to clicks on an entity block; clicks elsewhere are left to
			// Canvas_MouseDown.
			var mappingViewGroup = mappingViewCalculator.FindMappingViewGroupAtEntity(e.Location);
			if (mappingViewGroup == null)
			{
				return;
			}

			// right mouse button means context menu
			if (e.Button == MouseButtons.Right && mappingViewGroup.IsImportParameter && mappingViewGroup.HasParameter)
			{
				var removeParameterMenuItem = new ToolStripMenuItem("Remove parameter");
				removeParameterMenuItem.Click += (_, __) => RemoveParameter();
				var menu = new SingleUseContextMenuStrip();
				menu.Items.Add(removeParameterMenuItem);
				autoCanvas.ShowContextMenu(menu, e.Location);
				autoCanvas.ViewPort.Invalidate();
			}
			// left mouse button means selection
			else if (e.Button == MouseButtons.Left)
			{
				// With a parameter set, a left click selects the group together with the
				// ParameterEntity from the view collection; without one, on an import mapping it
				// opens the parameter dialog directly.
				if (mappingViewGroup.IsImportParameter && mappingViewGroup.HasParameter)
				{
					var objReference = mappingViewCalculator.ViewCollection.Select(x => x.Object).FirstOrDefault(x => x is ParameterEntity);
					selection.SetMany(new List<object> { mappingViewGroup, objReference });
				}
				else if (mappingDocument is ImportMapping importMapping && mappingViewGroup.IsImportParameter)
				{
					ShowMappingParameterDialog(importMapping);
				}
			}
		}

		private void Canvas_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Each check below is independent, so one double click can open several dialogs in
			// turn, for example the element properties and then the parameter dialog.
			if (e.Button != MouseButtons.Left)
			{
				return;
			}

			var objectMappingElement = mappingViewCalculator.FindObjectMappingElementAt(e.Location);
			if (objectMappingElement != null)
			{
				ShowObjectElementPropertiesForm(objectMappingElement);
			}

			var objectHandlingElement = mappingViewCalculator.FindObjectHandlingElementAt(e.Location);
			var handlingObjectMappingElement = objectHandlingElement?.objectMappingElement;
			if (handlingObjectMappingElement != null && handlingObjectMappingElement.ObjectHandling == ObjectHandlingEnum.Custom)
			{
				SelectMicroflow(handlingObjectMappingElement);
			}

			var objFindResult = mappingViewCalculator.FindObjectAt(e.Location);
			var mappingViewGroup = mappingViewCalculator.FindMappingViewGroupAtEntity(e.Location);
			var isParameter = objFindResult?.Object is ParameterEntity;
			var isParameterView = mappingViewGroup != null && mappingViewGroup.IsImportParameter;
			// The parameter dialog opens when the click hits either the parameter view group or
			// the parameter entity, but only for an import mapping.
			if (mappingDocument is ImportMapping importMapping && (isParameterView || isParameter))
			{
				ShowMappingParameterDialog(importMapping);
			}
		}

		private void ShowMappingParameterDialog(ImportMapping importMapping)
		{
			var importMappingParameter = new MappingParameterDialog(importMapping);

			// The dialog result decides the transaction: returning true after regenerating the
			// parameter mapping elements keeps the edit, returning false on cancel discards it.
			UndoManager.TransactionDo(importMapping, "edit parameter", () =>
			{
				if (DialogUtils.ShowDialog(importMappingParameter))
				{
					var mappingElementGenerator = new MappingElementGenerator(mappingDocument);
					mappingElementGenerator.UpdateParameterMappingElements();
					return true;
				}

				return false;
			});
		}
		
		private void Canvas_KeyDown(object sender, KeyEventArgs keyEventArgs)
		{
			// Null when the selection is not a single mapping element; Return then skips the
			// properties form, and Up or Down pass null to the navigator.
			var mappingElement = selection.GetSingle() as IMappingElement;

			switch (keyEventArgs.KeyCode)
			{
				case Keys.Return:
					if (mappingElement != null)
					{
						// A value element has no form of its own, so Return opens the form of its
						// parent object element.
						var objectMappingElement = mappingElement as IObjectMappingElement ?? mappingElement.DirectParent;
						ShowObjectElementPropertiesForm(objectMappingElement);
					}
					// Return also opens the parameter dialog when the parameter view group is part
					// of the selection on an import mapping.
					if (selection.Contains(mappingViewCalculator.MappingViewGroups.FirstOrDefault(v => v.IsImportParameter)) && mappingDocument is ImportMapping importMapping)
					{
						ShowMappingParameterDialog(importMapping);
					}
					break;
				case Keys.Up:
					SetSelection(mappingDocumentNavigator.Previous(mappingElement));
					break;
				case Keys.Down:
					SetSelection(mappingDocumentNavigator.Next(mappingElement));
					break;
				case Keys.Delete:
					// Delete here only removes the parameter; other selected elements are handled
					// by DeleteEntity.
					if (selection.Contains(mappingViewCalculator.MappingViewGroups.FirstOrDefault(v => v.IsImportParameter)))
					{
						RemoveParameter();
					}
					break;
			}
		}

		private void SetSelection(IObjectMappingElement objectMappingElement)
		{
			// The navigator returns null when there is no element to move to, and the selection is
			// then left as it is.
			if (objectMappingElement == null)
			{
				return;
			}

			selection.Set(objectMappingElement);
			// Centers the viewport on the entity rectangle of the newly selected element's group.
			autoCanvas.CenterOn(mappingViewCalculator.FindMappingViewGroup(objectMappingElement).EntityRect);
		}

		private void SelectMicroflow(IObjectMappingElement objectMappingElement)
		{
			// Rebuilds are suppressed while the form lets the user pick a handler microflow; only
			// the schema side of the group is refreshed afterwards.
			suppressRebuildContents = true;
			var MappingElementForm = objectMappingElement.IsImport ?
				(MappingElementForm) new ImportMappingElementForm(objectMappingElement) :
				new ExportMappingElementForm(objectMappingElement);
			MappingElementForm.SelectHandlerMicroflow();
			suppressRebuildContents = false;

			// Leaves the view alone when the element has no object view group.
			if (!(mappingViewCalculator.FindMappingViewGroup(objectMappingElement) is ObjectMappingViewGroup mappingViewGroup))
			{
				return;
			}
			mappingViewCalculator.CreateSchemaObjectView(mappingViewGroup);
			mappingViewCalculator.AlignMappingViewGroups();
			autoCanvas.ViewPort.Invalidate();
		}

		private void ShowObjectElementPropertiesForm(IObjectMappingElement objectMappingElement)
		{
			// Returns when the element allows none of association, attribute mapping or object
			// handling, since the form would have nothing to edit.
			if (!objectMappingElement.CanSetAssociation && !objectMappingElement.CanSetAttributeMapping &&
			    !objectMappingElement.CanSetObjectHandling)
			{
				// no properties to show
				return;
			}
			// for a new element, first pop-up the entity selection
			if (objectMappingElement.Entity == null)
			{
				var selectedEntity = CommonSelectors.SelectEntity(mappingDocument.GetModule(), null, false);
				// Cancelling the entity picker cancels the whole properties form.
				if (!selectedEntity.HasValue)
				{
					return;
				}
				
				var entityViewGroup = mappingViewCalculator.FindMappingViewGroup(objectMappingElement);
				InitializeMappingElementEntity(entityViewGroup, selectedEntity.Value);
			}

			// The form runs in its own transaction named "change mapping"; with rebuilds
			// suppressed, a cancelled dialog leaves the view as it was.
			suppressRebuildContents = true;
			var form = objectMappingElement.IsImport ? (IFormSpec) new ImportMappingElementForm(objectMappingElement) : new ExportMappingElementForm(objectMappingElement);
			bool dialogDone = form.ShowDialogInTransaction(objectMappingElement, "change mapping");
			suppressRebuildContents = false;
			if (!dialogDone)
			{
				return;
			}

			// update this mapping view only
			var mappingViewGroup = mappingViewCalculator.FindMappingViewGroup(objectMappingElement) as ObjectMappingViewGroup;
			if (mappingViewGroup == null)
			{
				return;
			}

			// Both the entity side and the schema side of the group are rebuilt because the form
			// can change either, then the groups are realigned.
			mappingViewCalculator.CreateEntityObjectView(mappingViewGroup);
			mappingViewCalculator.CreateSchemaObjectView(mappingViewGroup);
			mappingViewCalculator.AlignMappingViewGroups();
			autoCanvas.ViewPort.Invalidate();
		}

		public bool DeleteEntity()
		{
			// Returns true when it removed an entity: for a single selected object element it
			// clears that element's entity, otherwise for a selected parameter entity it clears
			// the parameter entity; false tells the caller nothing was handled.
			if (selection.GetSingle() is IObjectMappingElement objectMappingElement)
			{
				// The selection is cleared before the element is changed.
				selection.Clear();
				var mappingViewGroup = mappingViewCalculator.FindMappingViewGroup(objectMappingElement);
				InitializeMappingElementEntity(mappingViewGroup, entity: null);

				return true;
			}

			if (selection.Objects.FirstOrDefault(s => s is ParameterEntity) != null)
			{
				selection.Clear();
				var mappingViewGroup = mappingViewCalculator.MappingViewGroups.FirstOrDefault(v => v.IsImportParameter);
				InitializeMappingElementEntity(mappingViewGroup, entity: null);

				return true;
			}

			return false;
		}

		private List<ToolStripItem> GetValueMappingMenuItems(IValueMappingElement valueMappingElement)
		{
			List<ToolStripItem> toolStripItemList = new List<ToolStripItem>();
			
			// With an AttributeId of "Name" the item reads "Go to attribute (Name)"; without an id
			// it stays "Go to attribute".
			var gotoText = "Go to attribute";
			if (valueMappingElement.AttributeId != null)
			{
				gotoText += string.Format(" ({0})", valueMappingElement.AttributeId);
			}
			var gotoEntityMenuItem = new ToolStripMenuItem(gotoText, iconManager.GetLegacyIcon(typeof(Attr), IconSize.Small),
				(s, e) => GotoAttribute(valueMappingElement));
			// The item is shown but disabled when the attribute cannot be resolved, since
			// GotoAttribute opens the attribute's document.
			gotoEntityMenuItem.Enabled = valueMappingElement.Attribute != null;
			toolStripItemList.Add(gotoEntityMenuItem);

			return toolStripItemList;
		}

		private void GotoAttribute(IValueMappingElement valueMappingElement)
		{
			var attribute = valueMappingElement.Attribute;
			DocumentUtil.Edit(attribute.GetDocument(), new FocusInfo(attribute, true));
		}
		
		private List<ToolStripItem> GetObjectMappingMenuItems(IObjectMappingElement objectMappingElement)
		{
			List<ToolStripItem> toolStripItemList = new List<ToolStripItem>();
			var selectEntityMenuItem = new ToolStripMenuItem("Select entity…", iconManager.GetLegacyIcon(typeof(Entity), IconSize.Small),
				(s, e) => SelectEntity(objectMappingElement));
			toolStripItemList.Add(selectEntityMenuItem);

			// With an EntityId of "Shop.Order" the text becomes "Go to entity (Shop.Order)".
			var gotoText = "Go to entity";
			if (objectMappingElement.EntityId != null)
			{
				gotoText += string.Format(" ({0})", objectMappingElement.EntityId);
			}
			var gotoEntityMenuItem = new ToolStripMenuItem(gotoText, iconManager.GetLegacyIcon(typeof(Entity), IconSize.Small),
				(s, e) => GotoEntity(objectMappingElement));
			// Disabled when no entity is set, because GotoEntity reads the entity's document.
			gotoEntityMenuItem.Enabled = objectMappingElement.Entity != null;
			toolStripItemList.Add(gotoEntityMenuItem);

			var expandMenuItem = new ToolStripMenuItem("Expand all", null, (s, e) => ExpandAllChildren(objectMappingElement, true));
			// Expand and collapse are hidden for elements with no object children.
			expandMenuItem.Visible = objectMappingElement.ObjectChildren.Any();
			toolStripItemList.Add(expandMenuItem);

			var collapseMenuItem = new ToolStripMenuItem("Collapse all", null, (s, e) => ExpandAllChildren(objectMappingElement, false));
			collapseMenuItem.Visible = objectMappingElement.ObjectChildren.Any();
			toolStripItemList.Add(collapseMenuItem);

			return toolStripItemList;
		}

		private void ExpandAllChildren(IObjectMappingElement objectMappingElement, bool expand)
		{
			var rootMappingViewGroup = mappingViewCalculator.FindMappingViewGroup(objectMappingElement);
			// The root group's own state is set here, and the calculator applies the same state to
			// its descendants before the layout is realigned.
			rootMappingViewGroup.Collapsed = !expand;
			mappingViewCalculator.ExpandAllChildren(rootMappingViewGroup, expand);
			mappingViewCalculator.AlignMappingViewGroups();
			UpdateCanvasDimensions();
			autoCanvas.ViewPort.Invalidate();
		}

		private void SelectEntity(IObjectMappingElement objectMappingElement)
		{
			// The entity picker starts from the element's current entity and works within the
			// element's module.
			var selectedEntity = CommonSelectors.SelectEntity(objectMappingElement.GetModule(), objectMappingElement.Entity, true);
			if (selectedEntity.HasValue)
			{
				var mappingViewGroup = mappingViewCalculator.FindMappingViewGroup(objectMappingElement);
				InitializeMappingElementEntity(mappingViewGroup, selectedEntity.Value);
			}
		}

		private void GotoEntity(IObjectMappingElement objectMappingElement)
		{
			var entity = objectMappingElement.Entity;
			DocumentUtil.Edit(entity.GetDocument(), new FocusInfo(entity, true));
		}


		private void RemoveParameter()
		{
			var mappingDoc = mappingDocument;
			// Only import mappings have a parameter; for any other document this does nothing.
			if (!(mappingDoc is ImportMapping importMapping))
			{
				return;
			}
			UndoManager.TransactionDo(importMapping, "remove parameter", () =>
				{
					// remove parameter
					importMapping.ParameterType = new UnknownType(mappingDocument);

					var mappingElementGenerator = new MappingElementGenerator(mappingDocument);
					mappingElementGenerator.UpdateParameterMappingElements();
					return true;
				});
		}

		public void EditProperties(object obj)
		{
			// Object mapping elements get their own dialog; anything else brings up the properties
			// dock instead.
			if (!(obj is IObjectMappingElement objectMappingElement))
			{
				toolWindowManager.ActivatePropertiesDock();
				return;
			}
			ShowObjectElementPropertiesForm(objectMappingElement);
		}

		public void FocusElement(object obj)
		{
			// Ignores objects that are not stored in this mapping document, including objects that
			// are not storage objects at all.
			if (!StorageUtil.Contains(mappingDocument, obj as IStorageObject))
			{
				return;
			}
			// if a document is selected, clear the current selection (so the document can be shown in the properties)
			if (obj is IMappingDocument)
			{
				selection.Clear();
				return;
			}
			if (!(obj is IObjectMappingElement) && !(obj is IValueMappingElement))
			{
				// any other type: do nothing
				return;
			}
			selection.Set(obj);

			// center the canvas on the object in question
			var element = obj is IObjectMappingElement ? (IObjectMappingElement) obj : ((IValueMappingElement) obj).DirectParent;
			// The element is made visible before realigning, so its group has a position when its
			// Y is calculated.
			mappingViewCalculator.MakeVisible(element);

			mappingViewCalculator.AlignMappingViewGroups();
			UpdateCanvasDimensions();

			var y = mappingViewCalculator.CalculateY(element);
			// Only the vertical position is taken from the element; X stays 0.
			autoCanvas.CenterOn(new Point(0, y));
		}

		public void DoGenerateDomainModel()
		{
			// Both flags stay raised while the domain model is generated, so document change
			// events cannot rebuild or paint in between; a single rebuild follows once generation
			// has finished.
			suppressPaint = true;
			suppressRebuildContents = true;
			mappingDocument.DoGenerateDomainModel(ServiceLocator.Resolve<IDialogs>(), ServiceLocator.Resolve<IGlobalTransactionManager>(), ServiceLocator.Resolve<Utility.CommandLine.IOptionProvider>());
			suppressRebuildContents = false;
			suppressPaint = false;

			RebuildContents();
		}
	}
}
