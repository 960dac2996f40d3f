/*
 * Shows an import mapping as a tree of XML object elements drawn on the left of a canvas, each
 * with an arrow to the entity it maps to on the right, or to a dashed drop zone when no entity is
 * linked. Users can drag entities onto those zones, select and edit elements, unlink entities, and
 * open context menus. Every paint rebuilds the list of view groups and the view collection, and
 * drag, click and double-click hit testing reads whatever the last paint produced. The entity
 * cache keeps one entry per object element, built from the element's entity, and is refreshed
 * whenever a domain model document changes. Canvas sizing and scroll positions are computed
 * separately from the same layout constants, so they must stay in step with DrawObjectElement.
 */
namespace Zenranix.Modeler.Integration.ImportMappings
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.DomainModels;
	using Zenranix.Modeler.Integration.ImportMappings.MappingElements;
	using Zenranix.Modeler.Integration.XmlSchemas;
	using Zenranix.Modeler.Properties;
	using Zenranix.Modeler.Storage;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.Utility.Forms;
	using Zenranix.Modeler.Utility.UIFramework;
	using Zenranix.Modeler.Utility.Collections;

	public class MappingEditor : TabbedEditorControl, ICreateImage
	{
		// used for presentation only
		private class ViewGroup
		{
			/// <summary>
			/// Pairs one object element with the entity drawn beside it (null when none is shown)
			/// and the rectangle of that right-hand slot, for hit testing.
			/// </summary>
			private readonly MappingObjectElement objectElement;
			private readonly Entity metaObject;
			/// <summary>
			/// Canvas rectangle of the entity slot; when an entity is drawn, its height is the
			/// entity view's height rather than the XML box height.
			/// </summary>
			private readonly Rectangle metaObjectDropZone;

			public ViewGroup(MappingObjectElement objectElement, Entity metaObject, Rectangle metaObjectDropZone)
			{
				this.objectElement = objectElement;
				this.metaObject = metaObject;
				this.metaObjectDropZone = metaObjectDropZone;
			}

			public MappingObjectElement ObjectElement
			{
				get { return objectElement; }
			}

			public Entity MetaObject
			{
				get { return metaObject; }
			}

			public Rectangle MetaObjectDropZone
			{
				get { return metaObjectDropZone; }
			}
		}

		private System.ComponentModel.IContainer components;

		private ToolStripEx toolStrip;
		private OpenFileDialog openXsdFileDialog;
		private ToolStripButton btnSelectElements;
		private AutoCanvas autoCanvas;
		private ToolStripButton btnGenerateDomainModel;

		/// <summary>
		/// Pixel layout constants shared by the drawing code and by the size and position
		/// calculations.
		/// </summary>
		private const int LEFT_MARGIN = 40;
		private const int ARROW_COLUMN_WIDTH = 120;
		private const int META_OBJECT_WIDTH = 150;
		private const int TOP_MARGIN = 40;
		private const int OBJECT_PADDING = 40;
		private const int XML_OBJECT_WIDTH = 200;
		private const int INDENT = 32;

		private readonly ImportMapping xmlMapping;

		private static readonly Pen dashedPen = new Pen(Brushes.Gray);
		private static readonly Color objectBgColor = Color.LightGray;

		private static readonly Image createIcon = Resources.entity_create_change;
		private static readonly Image findIcon = Resources.Find;
		private static readonly Image customIcon = Resources.microflow;

		private static readonly Image notMappedIcon = Resources.NotMapped;
		private static readonly Image isKeyIcon = Resources.key_small;
		private static readonly Image usedAsArgumentIcon = Resources.ParameterSmall;
		private static readonly Image converterIcon = Resources.microflow_nothing_small;
		private static readonly Image converterAndIsKeyIcon = Resources.microflow_key_small;
		private static readonly Image converterAndUsedAsArgumentIcon = Resources.microflow_parameter_small;

		/// <summary>
		/// Both are recreated on each paint, so they describe the layout of the most recent
		/// DrawXmlMapping call.
		/// </summary>
		private List<ViewGroup> viewGroups;
		private ObjectViewCollection viewCollection;

		/// <summary>
		/// Keyed by object element; the value is the entity produced by Replicator from the
		/// element's entity, or null when the element has no entity.
		/// </summary>
		private Dictionary<MappingObjectElement, Entity> entityCache = new Dictionary<MappingObjectElement, Entity>();

		static MappingEditor()
		{
			dashedPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
		}

		/// <summary>
		/// InitializeComponent must run before the handlers are attached, because it creates
		/// autoCanvas; the project-wide subscription is removed again in EditorClosed.
		/// </summary>
		public MappingEditor(ImportMapping xmlMapping)
			: base(xmlMapping)
		{
			this.xmlMapping = xmlMapping;
			InitializeComponent();
			toolStrip.Renderer = new ToolStripProfessionalRenderer(new CustomProfessionalColors());
			autoCanvas.CanvasPaint += new PaintEventHandler(this.Canvas_Paint);
			autoCanvas.CanvasDragOver += new DragEventHandler(this.Canvas_DragOver);
			autoCanvas.CanvasDragDrop += new DragEventHandler(this.Canvas_DragDrop);
			autoCanvas.CanvasMouseDown += new MouseEventHandler(this.Canvas_MouseDown);
			autoCanvas.CanvasMouseDoubleClick += new MouseEventHandler(this.Canvas_MouseDoubleClick);
			ModelerGui.Instance.Project.DocumentContentsChanged += new Action<IDocument>(this.Project_DocumentContentsChanged);
			RebuildContents();
		}

		protected override void EditorClosed()
		{
			// Removing a freshly created delegate works because delegates compare equal by target
			// and method.
			ModelerGui.Instance.Project.DocumentContentsChanged -= new Action<IDocument>(this.Project_DocumentContentsChanged);
		}

		public override string TabTitle
		{
			get { return GetDocumentTabTitle(xmlMapping); }
		}

		/// <summary>
		/// Attributes of a drawn entity are selectable but never deletable from this editor.
		/// </summary>
		protected override bool CanDelete()
		{
			// not allowed to delete meta objects
			if (Selection.GetFirst() is Attr)
				return false;
			return base.CanDelete();
		}

		protected override void Delete()
		{
			if (Selection.GetFirst() is Entity)
			{
				// Deleting a selected entity here only unlinks it from its object element, as one
				// undoable step.
				UndoManager.Do(xmlMapping, "delete", () => DeleteEntity((Entity)Selection.GetFirst()));
			}
			else
				base.Delete();
		}

		private void DeleteEntity(Entity entity)
		{
			// Compares by reference against the entity drawn in each group, and unlinks only the
			// first matching group.
			foreach (ViewGroup viewGroup in viewGroups)
			{
				if (viewGroup.MetaObject == entity)
				{
					ClearSelection();
					viewGroup.ObjectElement.EntityId = null;
					autoCanvas.ViewPort.Invalidate();
					break;
				}
			}
		}

		private void Canvas_Paint(Object sender, PaintEventArgs e)
		{
			DrawXmlMapping(e.Graphics);
		}

		private void DrawXmlMapping(Graphics g)
		{
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

			// The arrow column starts right of the deepest XML box: depth 3 gives 40 + 200 + 2 *
			// 32 = 304.
			int depth = CalculateTreeDepth(xmlMapping.Elements);
			int metaObjectX = LEFT_MARGIN + XML_OBJECT_WIDTH + (depth - 1) * INDENT;
			int offsetY = TOP_MARGIN;

			// Fresh lists for this paint; DrawObjectElement appends to them as it recurses.
			viewGroups = new List<ViewGroup>();
			viewCollection = new ObjectViewCollection();

			foreach (MappingObjectElement rootXmlObject in xmlMapping.Elements)
				offsetY += OBJECT_PADDING + DrawObjectElement(g, rootXmlObject, 0, offsetY, metaObjectX, false, false, false);
		}

		private static int CalculateTreeDepth(IEnumerable<MappingObjectElement> objectElements)
		{
			// A leaf counts as 1, so a root with a child and a grandchild gives 3; an empty list
			// gives 0.
			int maxDepth = 0;
			foreach (MappingObjectElement objectElement in objectElements)
				maxDepth = Math.Max(maxDepth, 1 + CalculateTreeDepth(objectElement.GetChildren<MappingObjectElement>()));
			return maxDepth;
		}

		/// <summary>
		/// Draws one object element and all of its children, recursively.
		/// </summary>
		/// <returns>The total height of the object element viewgroup.</returns>
		private int DrawObjectElement(Graphics g, MappingObjectElement objectElement, int indent, int y, int arrowX, bool hasParent, bool isLastChild, bool isSameElementAsPrevious)
		{
			// Draw the xml mapping object view
			int x = LEFT_MARGIN + indent;
			// The view reads the current selection, so highlighting follows the selection at paint
			// time.
			ObjectView objectElementView = CreateObjectElementView(objectElement);
			objectElementView.Location = new Point(x, y);
			ObjectPainter.DrawObject(g, objectElementView);
			
			// calculate location of associated meta object
			int objectElementHeight = ObjectPainter.CalculateHeight(objectElementView);
			// The entity slot is shifted by the same indent as the XML box: arrowX 304 with indent
			// 32 puts it at 456.
			int metaObjectX = arrowX + ARROW_COLUMN_WIDTH + indent;
			// Starts at the XML box height and grows below if an entity view is drawn.
			Rectangle metaObjectDropZone = new Rectangle(metaObjectX, y, META_OBJECT_WIDTH, objectElementHeight);

			// Draw the meta object view (or notification if there is no associated meta object)
			ObjectView metaObjectView = null;
			Entity entity = null;
			if (objectElement.EntityId == null)
			{
				// draw dashed drop zone
				g.DrawRectangle(dashedPen, metaObjectDropZone);
				StringFormat format = new StringFormat();
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				g.DrawString("Drag entity here", StyleSheet.evenSmallerFont, StyleSheet.subtleBrush, metaObjectDropZone, format);
			}
			else
			{
				// A cache miss triggers a full rebuild over all elements of the mapping, followed
				// by one retry.
				try
				{
					entity = entityCache[objectElement];
				}
				catch (KeyNotFoundException)
				{
					// The dictionary didn't contain the entity with that key, probably due to a rename.
					UpdateEntityCache();
					entity = entityCache[objectElement];
				}

				// The element names an entity, but the cache holds null for it, so only the
				// identifier and a question mark are drawn.
				if (entity == null)
				{
					g.DrawString(objectElement.EntityId + "?", StyleSheet.smallFont, StyleSheet.normalTextBrush, new Point(metaObjectX, y));
				}
				else
				{
					// Passing Selection lets the entity and its attributes show as selected; the
					// slot's height then follows the entity view, so the whole drawn entity acts
					// as the drop and click area.
					metaObjectView = DomainModelHelper.CreateView(entity, Selection, true);
					metaObjectView.Location = metaObjectDropZone.Location;
					metaObjectDropZone.Height = ObjectPainter.CalculateHeight(metaObjectView);
					ObjectPainter.DrawObject(g, metaObjectView);
				}
			}

			if (objectElement.AssociationId != null)
			{
				// The association name sits in the padding gap above the entity slot.
				Image associationIcon = ImageRegistry.Get(typeof(AbstractAssociation));
				g.DrawImage(associationIcon, metaObjectX + 8, y - 20);
				g.DrawString(objectElement.AssociationId.Name, StyleSheet.smallFont, StyleSheet.normalTextBrush, metaObjectX + 30, y - 18);
			}

			// Draw the arrow
			int middleOfObjectElement = y + Math.Min(objectElementHeight, metaObjectDropZone.Height) / 2;
			ArrowPainter.DrawArrow(g,
				new Point(arrowX + 20, middleOfObjectElement),
				new Point(arrowX + ARROW_COLUMN_WIDTH - 20, middleOfObjectElement));

			// Keep a record of the drop zone for this view group (used in Canvas_DragOver and Canvas_DragDrop)
			viewGroups.Add(new ViewGroup(objectElement, entity, metaObjectDropZone));

			// FindObjectAt hit-tests against this collection.
			viewCollection.Add(objectElementView);
			if (metaObjectView != null) viewCollection.Add(metaObjectView);

			// The taller side of the row decides where the first child starts.
			int objectGroupHeight = Math.Max(objectElementHeight, metaObjectDropZone.Height);

			// draw the children of this object
			List<MappingObjectElement> children = objectElement.GetChildren<MappingObjectElement>();
			int totalHeight = objectGroupHeight;
			for (int i = 0; i < children.Count; i++)
			{
				// Consecutive children with equal paths (type ignored) are marked with "or" as
				// alternatives.
				bool sameElementAsPrevious = i > 0 && children[i].Path.EqualsIgnoreType(children[i - 1].Path);
				totalHeight += OBJECT_PADDING;
				// Each child starts one padding below the previous subtree: a row of height 80
				// places the first child at y + 120.
				totalHeight += DrawObjectElement(g, children[i], indent + INDENT, y + totalHeight, arrowX, true, i == (children.Count - 1), sameElementAsPrevious);
			}

			// The vertical connector begins 40 pixels up, in the padding above this box; for the
			// last child it stops at this box's horizontal stub, otherwise it runs to the bottom
			// of this subtree to meet the next sibling.
			if (hasParent)
			{
				// Draw indicator that the parent object can contain multiple objects of this type
				int halfY = y + 12;
				int indicatorX = x - 24;
				g.DrawLine(dashedPen, indicatorX, halfY, x, halfY);  // top overflow
				int bottom = isLastChild ? halfY : y + totalHeight;
				g.DrawLine(dashedPen, indicatorX, y - 40, indicatorX, bottom);  // left overflow
				g.DrawString(objectElement.Occurrence, StyleSheet.smallFont, Brushes.Black, x + 5, y - 18);

				if (isSameElementAsPrevious)
				{
					// Draw 'or' to indicate that this object may occur after the previous one.
					g.DrawString("or", StyleSheet.smallFont, Brushes.Black, indicatorX + 4, y - 4);
				}
			}

			// extra indent for children to the left
			if (children.Count > 0 && objectElementHeight < metaObjectDropZone.Height)
			{
				g.DrawLine(dashedPen, x + 8, y + objectElementHeight, x + 8, y + metaObjectDropZone.Height);
			}

			// The subtree height excludes the padding after the last child; callers add
			// OBJECT_PADDING themselves.
			return totalHeight;
		}

		/// <summary>
		/// Creates a view for an object element.
		/// </summary>
		private ObjectView CreateObjectElementView(MappingObjectElement objectElement)
		{
			// Highlighting applies only when exactly one object is selected.
			object singleSelection = Selection.IsSingle ? Selection.GetFirst() : null;

			string nameAndType = GetNameAndType(objectElement);
			ObjectView objectView = new ObjectView(objectElement, nameAndType, XML_OBJECT_WIDTH, Color.White, objectBgColor);
			objectView.IsSelected = (singleSelection == objectElement);
			// Create and Find each get their own icon; any other handling shows the custom icon.
			if (objectElement.ObjectHandling == ObjectHandlingEnum.Create)
				objectView.RightImage = createIcon;
			else if (objectElement.ObjectHandling == ObjectHandlingEnum.Find)
				objectView.RightImage = findIcon;
			else
				objectView.RightImage = customIcon;

			ObjectItemGroup valueElements = new ObjectItemGroup("ValueElements");
			foreach (MappingValueElement valueElement in objectElement.GetChildren<MappingValueElement>())
			{
				ObjectItem item = new ObjectItem(valueElement, String.Format("{0} ({1})", valueElement.Name, valueElement.XmlType));
				item.IsSelected = (singleSelection == valueElement);
				// XML attributes are indented by three spaces and shown in italics to set them
				// apart from child elements.
				if (valueElement.IsXmlAttribute)
				{
					item.Text = "   " + item.Text;
					item.FontStyle = FontStyle.Italic;
				}

				// Icon priority: unmapped first; without a converter, key before argument,
				// otherwise no icon; with a converter, key, then argument, then the plain
				// converter icon.
				if (!valueElement.IsEverythingMapped())
					item.RightImage = notMappedIcon;
				else if (valueElement.ConverterId == null)
				{
					if (valueElement.IsKey)
						item.RightImage = isKeyIcon;
					else if (valueElement.IsUsedAsArgument())
						item.RightImage = usedAsArgumentIcon;
				}
				else if (valueElement.IsKey)
					item.RightImage = converterAndIsKeyIcon;
				else if (valueElement.IsUsedAsArgument())
					item.RightImage = converterAndUsedAsArgumentIcon;
				else
					item.RightImage = converterIcon;

				valueElements.Items.Add(item);
			}
			objectView.Groups.Add(valueElements);

			return objectView;
		}

		/// <summary>
		/// Produces "Name [Type]" using only the local name of the qualified type; an empty
		/// TypeName leaves just the name.
		/// </summary>
		public static string GetNameAndType(MappingObjectElement objectElement)
		{
			String label = objectElement.Name;
			if (objectElement.TypeName != "")
				label = label + " [" + XmlSchemaUtil.CreateXmlQualifiedName(objectElement.TypeName).Name + "]";
			return label;
		}

		/// <summary>
		/// Swaps in a new dictionary and refills it from the whole element tree, so elements no
		/// longer in the mapping drop out, while the old dictionary is still available for reuse.
		/// </summary>
		private void UpdateEntityCache()
		{
			var oldCache = entityCache;
			entityCache = new Dictionary<MappingObjectElement, Entity>();
			UpdateEntityCache(xmlMapping.Elements, oldCache);
		}

		private void UpdateEntityCache(IEnumerable<MappingObjectElement> elements, Dictionary<MappingObjectElement, Entity> oldCache)
		{
			foreach (MappingObjectElement element in elements)
			{
				UpdateEntityCache(element, oldCache);
				UpdateEntityCache(element.GetChildren<MappingObjectElement>(), oldCache);
			}
		}

		/// <summary>
		/// A null entry is stored for elements without an entity, so the lookup in
		/// DrawObjectElement finds the key instead of rebuilding again.
		/// </summary>
		private void UpdateEntityCache(MappingObjectElement element, Dictionary<MappingObjectElement, Entity> oldCache)
		{
			var original = element.Entity;
			if (original == null)
			{
				entityCache[element] = null;
				return;
			}

			Entity clone;
			// When the old entry has the same ID, it is updated in place with CopyTo rather than
			// replaced, so references held by the selection or by view groups still match after a
			// refresh.
			oldCache.TryGetValue(element, out clone);
			UndoManager.JustDo(original.Container, () =>
			{
				if (clone != null && clone.ID == original.ID)
					Replicator.CopyTo(original, clone);
				else
					clone = Replicator.MakeClone(original, original.Container);
			});
			entityCache[element] = clone;
		}

		private void UpdateCanvasDimensions()
		{
			autoCanvas.SetCanvasDimensions(new Rectangle(new Point(0, 0), CalculateCanvasSize()), false);
		}

		/// <summary>
		/// Width for depth 2: 40 + 200 + 32 + 120 + 150 + 32 + 40 = 614.
		/// </summary>
		private Size CalculateCanvasSize()
		{
			int depth = CalculateTreeDepth(xmlMapping.Elements);
			// side X margins + left xmlobject + indent + and-arrow-column + meta object + indent
			int width = LEFT_MARGIN + XML_OBJECT_WIDTH + ((depth - 1) * INDENT) + ARROW_COLUMN_WIDTH + META_OBJECT_WIDTH + ((depth - 1) * INDENT) + LEFT_MARGIN;

			// top and bottom offset + nr of elements + height of individual elements
			int height = 2 * TOP_MARGIN + (this.xmlMapping.Elements.Count - 1) * OBJECT_PADDING;
			foreach (MappingObjectElement objectElement in this.xmlMapping.Elements)
				height += CalculateHeight(objectElement, true);
			return new Size(width, height);
		}

		/// <summary>
		/// Mirrors DrawObjectElement's height rules, but resolves the entity through IdentifierUtil
		/// instead of the cache and builds the entity view without a selection.
		/// </summary>
		private int CalculateHeight(MappingObjectElement element, Boolean includeChildren)
		{
			ObjectView objectElementView = CreateObjectElementView(element);
			int objectElementHeight = ObjectPainter.CalculateHeight(objectElementView);
			int metaObjectHeight = 0;
			if (element.EntityId != null)
			{
				Entity entity = IdentifierUtil.Resolve(element.EntityId, element);
				if (entity != null)
				{
					ObjectView metaObjectView = DomainModelHelper.CreateView(entity, null, true);
					metaObjectHeight = ObjectPainter.CalculateHeight(metaObjectView);
				}
			}
			int objectGroupHeight = Math.Max(objectElementHeight, metaObjectHeight);

			if (includeChildren)
			{
				List<MappingObjectElement> children = element.GetChildren<MappingObjectElement>();
				// Each child adds one padding plus its own subtree height, matching the child loop
				// in DrawObjectElement.
				objectGroupHeight += (children.Count * OBJECT_PADDING);
				foreach (MappingObjectElement child in children)
					objectGroupHeight += CalculateHeight(child, true);
			}
			return objectGroupHeight;
		}

		private int CalculateY(MappingObjectElement objectElement)
		{
			// Gives the canvas y of the vertical centre of the element's XML box.
			return TOP_MARGIN + CalculateHeightUntil(xmlMapping.Elements, objectElement);
		}

		/// <summary>
		/// Walks siblings in draw order: every earlier subtree adds its height plus padding, and an
		/// ancestor of the needle adds its own row plus padding before descending. With two roots,
		/// the first 200 high and the second box 60 high, the result is 200 + 40 + 30 = 270, so
		/// CalculateY returns 310.
		/// </summary>
		private int CalculateHeightUntil(IEnumerable<MappingObjectElement> haystack, MappingObjectElement needle)
		{
			int height = 0;

			foreach (MappingObjectElement element in haystack)
			{
				if (element == needle)
				{
					height += ObjectPainter.CalculateHeight(CreateObjectElementView(element)) / 2;
					break;
				}
				else if (StorageUtil.Contains(element, needle, true))
				{
					height += CalculateHeight(element, false) + OBJECT_PADDING;
					height += CalculateHeightUntil(element.GetChildren<MappingObjectElement>(), needle);
					break;
				}
				else height += CalculateHeight(element, true) + OBJECT_PADDING;
			}

			return height;
		}

		private void Project_DocumentContentsChanged(IDocument document)
		{
			// Only domain model changes matter, since they can rename or alter mapped entities.
			if (document is DomainModel)
			{
				UpdateEntityCache();
				RebuildContents();
			}
		}

		public override void RebuildContents()
		{
			UpdateEntityCache();
			UpdateCanvasDimensions();
		}

		public override void SetSelection<T>(List<T> selection, bool enablePropertyGrid)
		{
			base.SetSelection(selection, enablePropertyGrid);
			// Repaints because selection highlighting is applied only while painting.
			autoCanvas.ViewPort.Invalidate();
		}

		public override void FocusOnObject(Object obj, string details)
		{
			// Check if we're sure that the obj is in our document
			if (!StorageUtil.Contains(xmlMapping, obj as IStorageObject, true))
				return;

			// Select the object
			if (obj == xmlMapping)
			{
				ClearSelection();
				return;
			}
			else if (!(obj is MappingObjectElement || obj is MappingValueElement))
				return;

			SetSingleSelection(obj, true);

			// Scroll the object into view
			MappingObjectElement containedInObjectElement = obj is MappingObjectElement ? (MappingObjectElement)obj : (MappingObjectElement)((MappingValueElement)obj).Container;
			int objectY = CalculateY(containedInObjectElement);
			autoCanvas.CenterOn(new Point(0, objectY));
		}

		private void Canvas_DragOver(Object sender, DragEventArgs e)
		{
			// whether or not to allow drops
			e.Effect = System.Windows.Forms.DragDropEffects.None;

			Entity dropEntity = e.Data.GetModelerData<Entity>();
			if (dropEntity == null)
				return;

			// translate to client coordinates
			Point p = new Point(e.X, e.Y);

			// if mouse event occurred inside meta object selection rectangle, allow drop (show + at tooltip)
			foreach (ViewGroup viewGroup in viewGroups)
				if (viewGroup.MetaObjectDropZone.Contains(p))
				{
					e.Effect = System.Windows.Forms.DragDropEffects.Move;
					break;
				}
		}

		private void Canvas_DragDrop(Object sender, DragEventArgs e)
		{
			Entity dropEntity = e.Data.GetModelerData<Entity>();

			// translate to client coordinates
			Point p = new Point(e.X, e.Y);

			// if mouse event occurred inside meta object selection rectangle, allow drop (show + at tooltip)
			foreach (ViewGroup viewGroup in viewGroups)
				if (viewGroup.MetaObjectDropZone.Contains(p))
				{
					// The element is selected before it is linked, so it shows as selected after
					// the repaint.
					SetSingleSelection(viewGroup.ObjectElement, true);
					viewGroup.ObjectElement.Entity = dropEntity;
					autoCanvas.ViewPort.Invalidate();
					break;
				}
		}

		private void btnSelectElements_Click(object sender, EventArgs e)
		{
			// The dialog runs inside an undo step on the mapping; the canvas is repainted only
			// when the dialog returns OK.
			UndoManager.Do(xmlMapping, "select XSD elements", () =>
			{
				using (SelectXsdElementsForm f = new SelectXsdElementsForm(xmlMapping))
				{
					if (f.ShowDialog() == DialogResult.OK)
					{
						ClearSelection();
						autoCanvas.ViewPort.Invalidate();
					}
				}
			});
		}

		private void Canvas_MouseDown(object sender, MouseEventArgs e)
		{
			ObjectFindResult findResult = FindObjectAt(e.Location);
			if (findResult == null)
				ClearSelection();
			else
			{
				// Hitting an item inside a view selects the item, otherwise the whole object; the
				// property grid is turned off for entities and their attributes.
				bool allowPropertyGrid = !(findResult.Item is Attr || findResult.Object is Entity);
				SetSingleSelection(findResult.Item ?? findResult.Object, allowPropertyGrid);
			}

			object singleSelection = Selection.IsSingle ? Selection.GetFirst() : null;

			// The selection is updated first, so the right-click menu is generated for the clicked
			// object, and only for mapping elements or the mapping itself.
			if (e.Button == MouseButtons.Right)
			{
				if (singleSelection is MappingElement || singleSelection is ImportMapping)
				{
					SingleUseContextMenuStrip menu = new SingleUseContextMenuStrip();
					menu.Items.AddRange(ContextMenuGenerator.Generate(singleSelection, this, e.Location).ToArray());
					autoCanvas.ShowContextMenu(menu, e.Location);
				}
			}

			autoCanvas.ViewPort.Invalidate();
		}

		public override void EditProperties(object obj)
		{
			// Object elements get the mapping dialog; everything else goes to the properties dock.
			if (obj is MappingObjectElement)
				ShowObjectElementPropertiesForm((MappingObjectElement)obj);
			else
				ModelerGui.Instance.MainForm.ActivatePropertiesDock();
		}

		private void ShowObjectElementPropertiesForm(MappingObjectElement objectElement)
		{
			// ask for entity
			Entity oldEntity = objectElement.Entity;
			// An element without an entity first needs one chosen from the mapping's module;
			// cancelling returns before the mapping dialog opens.
			if (oldEntity == null)
			{
				Option<Entity> newEntity = CommonSelectors.SelectEntity(xmlMapping.GetModule(), oldEntity, false);
				if (!newEntity.HasValue)
					return;
				objectElement.Entity = newEntity.Value;
			}

			// edit object mapping
			FormSpecUtil.ShowDialogInTransaction(new ObjectMappingForm(objectElement), objectElement, "change mapping");
			autoCanvas.ViewPort.Invalidate();
		}

		private ObjectFindResult FindObjectAt(Point location)
		{
			return ObjectPainter.FindObjectAt(location, viewCollection);
		}

		private void Canvas_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// A double-click on an XML box opens its dialog; otherwise a double-click inside
				// an entity slot opens the dialog of the element that owns the slot.
				ObjectFindResult findResult = FindObjectAt(e.Location);
				if (findResult != null && findResult.Object is MappingObjectElement)
				{
					ShowObjectElementPropertiesForm((MappingObjectElement)findResult.Object);
				}
				else
				{
					foreach (ViewGroup viewGroup in viewGroups)
						if (viewGroup.MetaObjectDropZone.Contains(e.Location))
						{
							ShowObjectElementPropertiesForm(viewGroup.ObjectElement);
							break;
						}
				}
			}
		}

		public override List<Zenranix.Modeler.Utility.Trees.Node> GetConnectorNodes(ref string disableReason)
		{
			// Export all entities that exist in this module
			return Zenranix.Modeler.Projects.Trees.Entities(xmlMapping, true, false);
		}

		public Image CreateImage()
		{
			// Draws off screen at the full computed size on white; this also replaces viewGroups
			// and viewCollection with the same layout.
			Size size = CalculateCanvasSize();
			Image img = new Bitmap(size.Width, size.Height);
			Graphics g = Graphics.FromImage(img);
			g.FillRectangle(Brushes.White, new Rectangle(0, 0, size.Width, size.Height));
			DrawXmlMapping(g);
			return img;
		}

		private void btnGenerateDomainModel_Click(object sender, EventArgs e)
		{
			// The check runs inside the transaction; when it fails, an info message is shown and
			// nothing is generated.
			ModelerCore.GlobalTransactionManager.Do("Generate domain model", () =>
			{
				if (!xmlMapping.CanGenerateDomainModel())
				{
					Dialogs.Info("Please select elements before generating a domain model.");
					return;
				}

				// Single hierarchy mapping
				xmlMapping.GenerateDomainModel(null, false);
			});
		}

		protected override void Dispose(bool disposing)
		{
			// Releases the designer's components along with the control.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: the generate button is named "toolStripButton1", and its image is
		/// loaded from resources under that key.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MappingEditor));
			this.toolStrip = new Zenranix.Modeler.Utility.ToolStripEx();
			this.btnSelectElements = new System.Windows.Forms.ToolStripButton();
			this.btnGenerateDomainModel = new System.Windows.Forms.ToolStripButton();
			this.openXsdFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.autoCanvas = new Zenranix.Modeler.Utility.AutoCanvas();
			this.toolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip
			// 
			this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSelectElements,
            this.btnGenerateDomainModel});
			this.toolStrip.Location = new System.Drawing.Point(0, 0);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.Size = new System.Drawing.Size(400, 25);
			this.toolStrip.TabIndex = 0;
			this.toolStrip.Text = "toolStrip1";
			// 
			// btnSelectElements
			// 
			this.btnSelectElements.Image = global::Zenranix.Modeler.Properties.Resources.XsdFile;
			this.btnSelectElements.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnSelectElements.Name = "btnSelectElements";
			this.btnSelectElements.Size = new System.Drawing.Size(118, 22);
			this.btnSelectElements.Text = "Select elements...";
			this.btnSelectElements.Click += new System.EventHandler(this.btnSelectElements_Click);
			// 
			// btnGenerateDomainModel
			// 
			this.btnGenerateDomainModel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.btnGenerateDomainModel.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
			this.btnGenerateDomainModel.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnGenerateDomainModel.Name = "toolStripButton1";
			this.btnGenerateDomainModel.Size = new System.Drawing.Size(140, 22);
			this.btnGenerateDomainModel.Text = "Generate entities...";
			this.btnGenerateDomainModel.Click += new System.EventHandler(this.btnGenerateDomainModel_Click);
			// 
			// openXsdFileDialog
			// 
			this.openXsdFileDialog.DefaultExt = "xsd";
			this.openXsdFileDialog.Filter = "XSD Files (*.xsd)|*.xsd|All Files (*.*)|*.*";
			this.openXsdFileDialog.RestoreDirectory = true;
			this.openXsdFileDialog.SupportMultiDottedExtensions = true;
			this.openXsdFileDialog.Title = "Import XSD File";
			// 
			// autoCanvas
			// 
			this.autoCanvas.AllowDrop = true;
			this.autoCanvas.Dock = System.Windows.Forms.DockStyle.Fill;
			this.autoCanvas.Location = new System.Drawing.Point(0, 25);
			this.autoCanvas.Name = "autoCanvas";
			this.autoCanvas.Size = new System.Drawing.Size(400, 172);
			this.autoCanvas.TabIndex = 1;
			// 
			// MappingEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.autoCanvas);
			this.Controls.Add(this.toolStrip);
			this.Name = "MappingEditor";
			this.Size = new System.Drawing.Size(400, 197);
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
