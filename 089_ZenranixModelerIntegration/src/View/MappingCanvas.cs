/*
 * Ties a mapping document's editor to an AutoCanvas. It subscribes to the canvas's paint, drag,
 * mouse and double-click events and to the project's document-change event, and routes them to a
 * MappingDrawer, the shared Selection and mapping-element dialogs. Hit testing reads the public
 * viewCollection and viewGroups fields, which this class never assigns, so they must be set before
 * any mouse or drag event arrives. Most actions end by invalidating the viewport, so the next
 * paint redraws through the drawer. EditorClosed must be called to remove the project
 * subscription, which otherwise keeps this canvas referenced by the project.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.MicroFlows.PropertyEditors;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.Utility.UIFramework.Forms;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.View
{
	public class MappingCanvas
	{
		private readonly MappingDocument mappingDocument;
		private readonly MappingDocumentEditor mappingDocumentEditor;
		private readonly AutoCanvas autoCanvas;

		/// <summary>
		/// The editor's own Selection instance, so a selection change made anywhere on it repaints
		/// this canvas through SelectionOnChanged.
		/// </summary>
		public readonly Selection selection;
		public readonly MappingDrawer mappingDrawer;

		/// <summary>
		/// Searched by FindObjectAt for mouse hit tests; a click tests against whatever this holds
		/// at that moment.
		/// </summary>
		public ObjectViewCollection viewCollection;
		/// <summary>
		/// Each group supplies an EntityDropZone rectangle, its ObjectMappingElement and an Entity;
		/// the drag, double-click and delete handlers walk it in list order and stop at the first
		/// match.
		/// </summary>
		public List<MappingViewGroup> viewGroups;

		public MappingCanvas(MappingDocument mappingDocument, 
			MappingDocumentEditor mappingDocumentEditor, 
			AutoCanvas autoCanvas)
		{
			this.mappingDocument = mappingDocument;
			this.mappingDocumentEditor = mappingDocumentEditor;
			this.autoCanvas = autoCanvas;

			selection = mappingDocumentEditor.Selection;
			mappingDrawer = new MappingDrawer(this, mappingDocument);

			selection.Changed += SelectionOnChanged;

			autoCanvas.CanvasPaint += Canvas_Paint;
			autoCanvas.CanvasDragOver += Canvas_DragOver;
			autoCanvas.CanvasDragDrop += Canvas_DragDrop;
			autoCanvas.CanvasMouseDown += Canvas_MouseDown;
			autoCanvas.CanvasMouseDoubleClick += Canvas_MouseDoubleClick;

			// The project outlives this canvas, so this handler is detached again in EditorClosed.
			ModelerGui.Instance.Project.DocumentContentsChanged+=Project_DocumentContentsChanged;
		}

		/// <summary>
		/// Only domain model changes are handled, since those can alter the entities the drawer
		/// caches; other document types are ignored.
		/// </summary>
		void Project_DocumentContentsChanged(IDocument document)
		{
			if (document is DomainModel)
			{
				this.mappingDrawer.UpdateEntityCache();				
				this.RebuildContents();
			}
		}

		public void EditorClosed()
		{
			ModelerGui.Instance.Project.DocumentContentsChanged -=Project_DocumentContentsChanged;
		}

		/// <summary>
		/// Refreshes the entity cache, then resizes the scrollable area to the size the drawer
		/// reports, anchored at the origin.
		/// </summary>
		public void RebuildContents() {
			mappingDrawer.UpdateEntityCache();
			UpdateCanvasDimensions();
		}

		private void UpdateCanvasDimensions() {
			var canvasSize = mappingDrawer.CalculateCanvasSize();
			autoCanvas.SetCanvasDimensions(new Rectangle(new Point(0, 0), canvasSize), false);
		}

		private void SelectionOnChanged() {
			autoCanvas.ViewPort.Invalidate();
		}

		private void Canvas_Paint(object sender, PaintEventArgs e) {
			mappingDrawer.DrawXmlMapping(e.Graphics);
		}

		private void Canvas_DragOver(object sender, DragEventArgs e)
		{
			// Starts from None, so the drop is refused unless the data carries an IEntity and the
			// point lies inside some group's drop zone.
			e.Effect = DragDropEffects.None;
			IEntity entity = DragDropUtil.GetModelerData<IEntity>(e.Data);

			if (entity == null) {
				return;
			}

			Point location = new Point(e.X, e.Y);
			foreach (var viewGroup in viewGroups) {
				if (viewGroup.EntityDropZone.Contains(location)) {
					e.Effect = DragDropEffects.Move;
					break;
				}
			}
		}

		/// <summary>
		/// Groups are tried in order; the first drop zone containing the point gets the entity, and
		/// its object mapping element becomes the selection.
		/// </summary>
		private void Canvas_DragDrop(object sender, DragEventArgs e) {
			IEntity entity = DragDropUtil.GetModelerData<IEntity>(e.Data);
			Point location = new Point(e.X, e.Y);
			foreach (var viewGroup in viewGroups) {
				if (viewGroup.EntityDropZone.Contains(location))
				{
					selection.Set(viewGroup.ObjectMappingElement);
					viewGroup.ObjectMappingElement.Entity = entity;
					autoCanvas.ViewPort.Invalidate();
					break;
				}
			}
		}

		/// <summary>
		/// Selection is updated before the context menu is built, so the menu always describes what
		/// was just clicked; clicking empty space clears it, and a right-click there then gets no
		/// menu.
		/// </summary>
		private void Canvas_MouseDown(object sender, MouseEventArgs e)
		{
			ObjectFindResult findResult = FindObjectAt(e.Location);
			if (findResult == null)
			{
				selection.Clear();
			}
			else
			{
				// A hit on an item inside an object is preferred over the object itself.
				selection.Set(findResult.Item ?? findResult.Object);
			}

			if (e.Button == MouseButtons.Right)
			{
				object singleSelection = selection.GetSingle();
				// Menus appear only for a single mapping element or the document itself; any other
				// selection gets none.
				if (singleSelection is IMappingElement || singleSelection is MappingDocument)
				{
					SingleUseContextMenuStrip contextMenu = new SingleUseContextMenuStrip();
					List<ToolStripItem> menuItems = GetContextMenuItems(singleSelection, e);
					contextMenu.Items.AddRange(menuItems.ToArray());
					autoCanvas.ShowContextMenu(contextMenu, e.Location);
				}
			}

			autoCanvas.ViewPort.Invalidate();
		}

		private ObjectFindResult FindObjectAt(Point location) {
			return ObjectPainter.FindObjectAt(location, viewCollection);
		}

		/// <summary>
		/// Only a left double-click on a hit object acts: an object mapping element opens its
		/// dialog directly, otherwise the group whose drop zone holds the point supplies the
		/// element.
		/// </summary>
		private void Canvas_MouseDoubleClick(object sender, MouseEventArgs e) {
			if (e.Button != MouseButtons.Left)
			{
				return;
			}

			var objectAt = FindObjectAt(e.Location);
			if (objectAt == null)
			{
				return;
			}

			if (objectAt.Object is IObjectMappingElement)
			{
				ShowObjectElementPropertiesForm((IObjectMappingElement) objectAt.Object);
			}
			else
			{				
				foreach (var viewGroup in this.viewGroups)
				{
					if (viewGroup.EntityDropZone.Contains(e.Location))
					{
						this.ShowObjectElementPropertiesForm(viewGroup.ObjectMappingElement);
						break;
					}
				}
			}
		}

		/// <summary>
		/// With no entity yet, the user is asked to pick one first; cancelling returns without
		/// opening the dialog. The chosen entity is assigned before the undo transaction starts.
		/// </summary>
		private void ShowObjectElementPropertiesForm(IObjectMappingElement objectMappingElement) 
		{
			IEntity entity = objectMappingElement.Entity;

			if (entity == null)
			{
				var selectedEntity = CommonSelectors.SelectEntity(mappingDocument.GetModule(), null, false);
				if (!selectedEntity.HasValue)
				{
					return;
				}

				entity = selectedEntity.Value;
				objectMappingElement.Entity = entity;
			}

			// The dialog runs inside an undo transaction labelled "change mapping", and the
			// lambda's result is whatever ShowDialogInTransaction returns.
			UndoManager.TransactionDo(objectMappingElement, "change mapping", () => 
			{
				MappingElementForm dialog = new MappingElementForm(objectMappingElement);
				return dialog.ShowDialogInTransaction(objectMappingElement, "change mapping");
			});
			autoCanvas.ViewPort.Invalidate();
		}

		/// <summary>
		/// Returns true only when the single selection is an entity, after the removal has been run
		/// through UndoManager.Do under "delete"; otherwise nothing changes and false is returned.
		/// </summary>
		public bool DeleteEntity()
		{
			IEntity entity = selection.GetSingle() as IEntity;
			if (entity != null)
			{
				UndoManager.Do(mappingDocument, "delete", () => this.DeleteEntity(entity));
				return true;
			}

			return false;
		}

		private void DeleteEntity(IEntity entity) 
		{
			// Because of the break, only the first group whose Entity matches is emptied; the
			// selection is cleared first, as the selected entity leaves the mapping.
			foreach (var viewGroup in this.viewGroups.Where(viewGroup => viewGroup.Entity == entity))
			{
				selection.Clear();
				viewGroup.ObjectMappingElement.RemoveEntity();
				autoCanvas.ViewPort.Invalidate();
				break;
			}
		}

		/// <summary>
		/// Checks object mapping first, then value mapping; anything else, such as the document
		/// itself, falls to the generic generator.
		/// </summary>
		private List<ToolStripItem> GetContextMenuItems(object singleSelection, MouseEventArgs e) {
			IObjectMappingElement objectMappingElement = singleSelection as IObjectMappingElement;
			if (objectMappingElement != null) {
				return GetObjectMappingMenuItems(objectMappingElement);
			}

			IValueMappingElement valueMappingElement = singleSelection as IValueMappingElement;
			if (valueMappingElement != null) {
				return GetValueMappingMenuItems(valueMappingElement);
			}

			return ContextMenuGenerator.Generate(singleSelection, mappingDocumentEditor, e.Location);
		}

		private List<ToolStripItem> GetValueMappingMenuItems(IValueMappingElement valueMappingElement) {
			var menuItems = new List<ToolStripItem>();

			// Go to attribute
			string goToAttributeNameFormat = "Go to attribute";
			// The label shows the id in parentheses when one exists, but the item is enabled only
			// when Attribute is non-null.
			if (valueMappingElement.AttributeId != null) {
				goToAttributeNameFormat += String.Format(" ({0})", valueMappingElement.AttributeId);
			}

			var goToAttribute = new ToolStripMenuItem(
				goToAttributeNameFormat, 
				ImageRegistry.Get(typeof(Attr)), 
				(s, a) => {
					var attr = valueMappingElement.AttributeId.Resolve(valueMappingElement);
					attr.GetDocument().Edit(attr);
				});
			goToAttribute.Enabled = (valueMappingElement.Attribute != null);
			menuItems.Add(goToAttribute);

			menuItems.Add(new ToolStripSeparator());

			// Go to converter
			string goToConverterNameFormat = "Go to converter";
			// Label and enabled state follow separate properties: ConverterId for the text,
			// Converter for whether the item can be clicked.
			if (valueMappingElement.ConverterId != null) {
				goToConverterNameFormat += String.Format(" ({0})", valueMappingElement.ConverterId);
			}

			var goToConverter = new ToolStripMenuItem(
				goToConverterNameFormat,
				ImageRegistry.Get(typeof(Microflow)),
				(s, a) => DocumentUtil.Edit(valueMappingElement.Converter));
			goToConverter.Enabled = (valueMappingElement.Converter != null);
			menuItems.Add(goToConverter);

			return menuItems;
		}

		private List<ToolStripItem> GetObjectMappingMenuItems(IObjectMappingElement objectMappingElement) {
			List<ToolStripItem> menuItems = new List<ToolStripItem>();

			menuItems.Add(new ToolStripMenuItem("Select entity...", ImageRegistry.Get(typeof(Entity)), 
				(s, a) =>
				{
					// The current entity is passed as the preselected choice; cancelling leaves
					// the mapping unchanged.
					var selectedEntity = CommonSelectors.SelectEntity(objectMappingElement.GetModule(),
						objectMappingElement.Entity, 
						true);
					if (selectedEntity.HasValue) {
						objectMappingElement.Entity = selectedEntity.Value;
					}
				}
				));

			// Go to entity
			string goToEntityNameFormat = "Go to entity";
			if (objectMappingElement.EntityId != null) {
				goToEntityNameFormat += String.Format(" ({0})", objectMappingElement.EntityId);
			}

			var goToEntity = new ToolStripMenuItem(
				goToEntityNameFormat, 
				ImageRegistry.Get(typeof(Entity)),
				(sender, args)
				=>
				{
					IEntity entity = objectMappingElement.Entity;
					entity.GetDocument().Edit(entity);
				});
			goToEntity.Enabled = (objectMappingElement.Entity != null);
			menuItems.Add(goToEntity);

			menuItems.Add(new ToolStripSeparator());

			// Go to mapping microflow
			string goToMappingMicroflowNameFormat = "Go to microflow";
			// Read once while the menu is built; the click handler opens this captured value
			// rather than reading it again.
			var microflow = objectMappingElement.MappingMicroflowCall?.Microflow;
			if (microflow != null) {
				goToMappingMicroflowNameFormat += String.Format(" ({0})", microflow);
			}

			var goToMappingMicroflow = new ToolStripMenuItem(
				goToMappingMicroflowNameFormat, 
				ImageRegistry.Get(typeof(Microflow)),
				(sender, args)
				=> DocumentUtil.Edit((IDocument)microflow));
			goToMappingMicroflow.Enabled = (microflow != null);
			menuItems.Add(goToMappingMicroflow);

			// Go to custom object handler
			string goToObjectHandlerFormat = "Go to custom object handler";
			// Unlike the microflow item, this one reads MappingMicroflowCall again when clicked
			// and labels itself with MicroflowId.
			if (objectMappingElement.MappingMicroflowCall != null 
				&& objectMappingElement.MappingMicroflowCall.MicroflowId != null) {
				goToObjectHandlerFormat += String.Format(" ({0})", objectMappingElement.MappingMicroflowCall.MicroflowId);
			}

			var goToObjectHandler = new ToolStripMenuItem(goToObjectHandlerFormat, ImageRegistry.Get(typeof(Microflow)),
				(s, e) => DocumentUtil.Edit(objectMappingElement.MappingMicroflowCall.Microflow));

			goToObjectHandler.Enabled = objectMappingElement.MappingMicroflowCall != null 
				&& objectMappingElement.MappingMicroflowCall.Microflow != null;

			menuItems.Add(goToObjectHandler);

			return menuItems;
		}

		/// <summary>
		/// Object mapping elements get their dialog; anything else, including null, only brings the
		/// properties dock forward.
		/// </summary>
		public void EditProperties(object obj) {
			IObjectMappingElement objectMappingElement = obj as IObjectMappingElement;
			if (objectMappingElement == null) {
				ModelerGui.Instance.MainForm.ActivatePropertiesDock();
				return;
			}

			ShowObjectElementPropertiesForm(objectMappingElement);
		}

		/// <summary>
		/// Objects outside this document are ignored, the document itself clears the selection, and
		/// only mapping elements are selected and scrolled to.
		/// </summary>
		public void FocusElement(IDocumentObject obj) {
			if (!mappingDocument.Contains(obj, true)) {
				return;
			}

			if (obj is MappingDocument) {
				selection.Clear();
				return;
			}

			if (!(obj is IObjectMappingElement || obj is IValueMappingElement)) {
				return;
			}

			selection.Set(obj);
			// A value element is centred through its Container, which is cast to an object mapping
			// element, so its group's row is what comes into view.
			IObjectMappingElement objectToFocus = obj is IObjectMappingElement 
				? (IObjectMappingElement) obj 
				: (IObjectMappingElement) ((IMappingElement) obj).Container;
			int y = mappingDrawer.CalculateY(objectToFocus);
			// Only the vertical position is derived; x is always 0, so focusing never scrolls
			// sideways to the element.
			autoCanvas.CenterOn(new Point(0, y));
		}
	}
}
