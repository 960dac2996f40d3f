/*
 * Draws an import mapping on a scrollable canvas and edits it there. Each XML object element is
 * drawn on the left and its mapped entity on the right, joined by an arrow; an unmapped element
 * gets a dashed drop zone instead, and child elements are indented below their parent. Each paint
 * rebuilds viewGroups and viewCollection, and the drag, drop, click, double-click and delete
 * handlers hit-test against the lists from the latest paint. Entities are drawn from entityCache,
 * which is rebuilt on construction, on RebuildContents and when a domain model changes.
 * CalculateHeight and CalculateHeightUntil repeat the layout arithmetic of DrawObjectElement to
 * size the canvas and to scroll to an element without drawing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Utility.Trees.Node;
using Zenranix.Modeler.Utility.UIFramework.Forms;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.View
{
	public class ImportMappingEditor : TabbedEditorControl, ICreateImage
	{
		/// <summary>
		/// Pixel layout of the two columns. The XML column starts at LEFT_MARGIN and widens by
		/// INDENT per nesting level; the arrow column and the entity column follow it, and
		/// OBJECT_PADDING is the vertical gap between rows.
		/// </summary>
		private const int LEFT_MARGIN = 40;
		private const int ARROW_COLUMN_WIDTH = 120;
		private const int META_OBJECT_WIDTH = 150;
		private const int TOP_MARGIN = 40;
		private const int OBJECT_PADDING = 40;
		private const int XML_OBJECT_WIDTH = 200;
		private const int INDENT = 32;

		private readonly ImportMapping xmlMapping;
		/// <summary>
		/// One entry per object element drawn in the latest paint, holding its drop zone rectangle
		/// for hit testing; replaced on every paint.
		/// </summary>
		private List<ViewGroup> viewGroups;
		/// <summary>
		/// Views drawn in the latest paint, both XML boxes and entity boxes, searched by
		/// FindObjectAt.
		/// </summary>
		private ObjectViewCollection viewCollection;
		private static readonly Pen dashedPen;
		private static readonly Color objectBgColor;
		private static readonly Image createIcon;
		private static readonly Image findIcon;
		private static readonly Image customIcon;
		private static readonly Image notMappedIcon;
		private static readonly Image isKeyIcon;
		private static readonly Image usedAsArgumentIcon;
		private static readonly Image converterIcon;
		private static readonly Image converterAndIsKeyIcon;
		private static readonly Image converterAndUsedAsArgumentIcon;

		private IContainer components;
		private Zenranix.Modeler.Utility.ToolStripEx toolStrip;
		private OpenFileDialog openXsdFileDialog;
		private ToolStripButton btnSelectElements;
		private AutoCanvas autoCanvas;
		private ToolStripButton btnGenerateDomainModel;

		/// <summary>
		/// Maps each object element to the entity drawn for it, or to null when its entity does not
		/// resolve. UpdateEntityCache replaces the whole dictionary.
		/// </summary>
		private Dictionary<ImportMappingObjectElement, IEntity> entityCache = new Dictionary<ImportMappingObjectElement, IEntity>();

		/// <summary>
		/// InitializeComponent must run first because it creates autoCanvas and toolStrip, which
		/// the following lines use. RebuildContents then fills the entity cache and sets the canvas
		/// size.
		/// </summary>
		public ImportMappingEditor(ImportMapping xmlMapping)
			: base(xmlMapping)
		{
			this.xmlMapping = xmlMapping;

			InitializeComponent();

			toolStrip.Renderer = new ToolStripProfessionalRenderer(new CustomProfessionalColors());

			autoCanvas.CanvasPaint += Canvas_Paint;
			autoCanvas.CanvasDragOver += Canvas_DragOver;
			autoCanvas.CanvasDragDrop += Canvas_DragDrop;
			autoCanvas.CanvasMouseDown += Canvas_MouseDown;
			autoCanvas.CanvasMouseDoubleClick += Canvas_MouseDoubleClick;

			ModelerGui.Instance.Project.DocumentContentsChanged += Project_DocumentContentsChanged;

			RebuildContents();

			Selection.Changed += SelectionOnChanged;
		}

		/// <summary>
		/// Only the project subscription is removed here; the canvas and selection handlers belong
		/// to objects this editor owns.
		/// </summary>
		protected override void EditorClosed()
		{
			ModelerGui.Instance.Project.DocumentContentsChanged -= Project_DocumentContentsChanged;
		}

		public override string TabTitle
		{
			get
			{
				return GetDocumentTabTitle(xmlMapping);
			}
		}

		/// <summary>
		/// Attributes shown inside entity boxes cannot be deleted from this editor.
		/// </summary>
		protected override bool CanDelete()
		{
			object selection = Selection.GetSingle();
			if (selection is Attr)
				return false;
			return base.CanDelete();
		}

		/// <summary>
		/// Deleting a selected entity unmaps it from its element and leaves the entity itself in
		/// place. This runs as one undo step named "delete"; any other selection falls through to
		/// the base behaviour.
		/// </summary>
		protected override void Delete()
		{
			object selection = Selection.GetSingle();
			if (selection is IEntity)
			{
				UndoManager.Do(xmlMapping, "delete", delegate () {
					DeleteEntity((IEntity)selection);
				});
				return;
			}
			base.Delete();
		}

		/// <summary>
		/// Matches by reference against the entities drawn in the latest paint, so a match is the
		/// cached clone in entityCache. Only the first matching group is unmapped, and nothing
		/// happens when no group matches.
		/// </summary>
		private void DeleteEntity(IEntity entity)
		{
			foreach (ViewGroup viewGroup in viewGroups)
			{
				if (viewGroup.MetaObject == entity)
				{
					Selection.Clear();
					viewGroup.ObjectElement.EntityId = null;
					autoCanvas.ViewPort.Invalidate();
					return;
				}
			}
		}

		#region DrawSchemaTree...

		/// <summary>
		/// Icons and the dashed pen are shared by every editor instance.
		/// </summary>
		static ImportMappingEditor()
		{
			dashedPen = new Pen(Brushes.Gray);
			objectBgColor = Color.LightGray;
			createIcon = Resources.entity_create_change;
			findIcon = Resources.Find;
			customIcon = Resources.microflow;
			notMappedIcon = Resources.NotMapped;
			isKeyIcon = Resources.key_small;
			usedAsArgumentIcon = Resources.ParameterSmall;
			converterIcon = Resources.microflow_nothing_small;
			converterAndIsKeyIcon = Resources.microflow_key_small;
			converterAndUsedAsArgumentIcon = Resources.microflow_parameter_small;
			dashedPen.DashStyle = DashStyle.Dash;
		}

		private void Canvas_Paint(Object sender, PaintEventArgs e)
		{
			DrawXmlMapping(e.Graphics);
		}

		/// <summary>
		/// arrowX is the right edge of the XML column at the deepest indent; for depth 3 it is 40 +
		/// 200 + 2 * 32 = 304. Each top-level element starts below the previous subtree plus
		/// OBJECT_PADDING.
		/// </summary>
		private void DrawXmlMapping(Graphics g)
		{
			g.SmoothingMode = SmoothingMode.AntiAlias;

			int depth = CalculateTreeDepth(xmlMapping.Elements);
			int arrowX = LEFT_MARGIN + XML_OBJECT_WIDTH + (depth - 1) * INDENT;

			int y = TOP_MARGIN;

			// Fresh lists, so hit testing only sees what this paint drew.
			viewGroups = new List<ViewGroup>();
			viewCollection = new ObjectViewCollection();

			foreach (ImportMappingObjectElement element in xmlMapping.Elements)
			{
				y += OBJECT_PADDING + DrawObjectElement(g, element, 0, y, arrowX, false, false, false);
			}
		}

		/// <summary>
		/// Counts object-element levels: no elements gives 0, and one root with a single child
		/// gives 2.
		/// </summary>
		private static int CalculateTreeDepth(IEnumerable<ImportMappingObjectElement> objectElements)
		{
			int result = 0;
			foreach (ImportMappingObjectElement objectElement in objectElements)
				result = Math.Max(result, 1 + CalculateTreeDepth(objectElement.GetChildren<ImportMappingObjectElement>()));
			return result;
		}

		/// <summary>
		/// Draws one element row and its subtree starting at y, and returns the subtree height
		/// without trailing padding. The caller adds OBJECT_PADDING before the next sibling.
		/// </summary>
		private int DrawObjectElement(Graphics g, ImportMappingObjectElement objectElement, int indent, int y, int arrowX, bool hasParent, bool isLastChild, bool isSameElementAsPrevious)
		{
			int x = LEFT_MARGIN + indent;

			ObjectView xmlObjectView = CreateObjectElementView(objectElement);
			xmlObjectView.Location = new Point(x, y);

			ObjectPainter.DrawObject(g, xmlObjectView);

			int height = ObjectPainter.CalculateHeight(xmlObjectView);

			// The entity column is indented by the same amount as the XML box, so nesting shows on
			// both sides.
			int metaX = arrowX + ARROW_COLUMN_WIDTH + indent;
			Rectangle metaObjectDropZone = new Rectangle(metaX, y, META_OBJECT_WIDTH, height);

			ObjectView metaObjectView = null;
			IEntity metaObject = null;

			// With no entity set, the drop zone has the same height as the XML box.
			if (objectElement.EntityId == null)
			{
				g.DrawRectangle(dashedPen, metaObjectDropZone);
				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				g.DrawString("Drag entity here", StyleSheet.evenSmallerFont, StyleSheet.subtleBrush, metaObjectDropZone, sf);
			}
			else
			{
				// A cache miss means the element was added after the last rebuild, so the whole
				// cache is rebuilt and the lookup tried again.
				try
				{
					metaObject = entityCache[objectElement];
				}
				catch (KeyNotFoundException)
				{
					UpdateEntityCache();
					metaObject = entityCache[objectElement];
				}

				// A null cache entry means the stored entity id did not resolve, so the id is
				// drawn with a trailing "?".
				if (metaObject == null)
				{
					g.DrawString(objectElement.EntityId + "?", StyleSheet.smallFont, StyleSheet.normalTextBrush, new Point(metaX, y));
				}
				else
				{
					metaObjectView = DomainModelHelper.CreateView(metaObject, Selection, true);
					metaObjectView.Location = metaObjectDropZone.Location;
					// The drop zone grows to the entity box height, so drops and double-clicks
					// cover the whole drawn entity.
					metaObjectDropZone.Height = ObjectPainter.CalculateHeight(metaObjectView);
					ObjectPainter.DrawObject(g, metaObjectView);
				}
			}

			// The association name and icon sit above the entity column, in the padding gap above
			// this row.
			if (objectElement.AssociationId != null)
			{
				var img = ImageRegistry.Get(typeof(AbstractAssociation));
				g.DrawImage(img, metaX + 8, y - 20);
				g.DrawString(objectElement.AssociationId.Name, StyleSheet.smallFont, StyleSheet.normalTextBrush, metaX + 30, y - 18);
			}

			// The arrow sits at mid-height of the shorter of the two boxes.
			int arrowY = y + Math.Min(height, metaObjectDropZone.Height) / 2;

			ArrowPainter.DrawArrow(g, new Point(arrowX + 20, arrowY), new Point(arrowX + ARROW_COLUMN_WIDTH - 20, arrowY));

			viewGroups.Add(new ViewGroup(objectElement, metaObject, metaObjectDropZone));
			viewCollection.Add(xmlObjectView);

			if (metaObjectView != null)
				viewCollection.Add(metaObjectView);

			// Children start below the taller of the two boxes. Each child adds padding and then
			// its own subtree height, so child i is placed at y plus the height accumulated so
			// far.
			int recursionHeight = Math.Max(height, metaObjectDropZone.Height);
			List<ImportMappingObjectElement> children = objectElement.GetChildren<ImportMappingObjectElement>();
			for (int i = 0; i < children.Count; i++)
			{
				// Adjacent children whose paths match regardless of type are alternatives, and the
				// later one gets an "or" label.
				bool isSameElement = (i > 0 && children[i].Path.EqualsIgnoreType(children[i - 1].Path));
				recursionHeight += OBJECT_PADDING;
				recursionHeight += DrawObjectElement(g, children[i], indent + INDENT, y + recursionHeight, arrowX, true, i == children.Count - 1, isSameElement);
			}

			// Tree connector: leftX = x - 16 - 8 = x - 24. A horizontal stub goes into the box at
			// y + 12, and a vertical line starts in the padding above. The vertical line ends at
			// the stub for the last child and runs through the whole subtree otherwise, so sibling
			// lines join up.
			if (hasParent)
			{
				int childConnectionY = y + 12;
				int leftX = x - INDENT/2-8;

				g.DrawLine(dashedPen, leftX, childConnectionY, x, childConnectionY);
				int bottomY = isLastChild ? childConnectionY : y + recursionHeight;
				g.DrawLine(dashedPen, leftX, y - OBJECT_PADDING, leftX, bottomY);

				g.DrawString(objectElement.Occurrence, StyleSheet.smallFont, Brushes.Black, x + 5, y - 18);
				if (isSameElementAsPrevious)
					g.DrawString("or", StyleSheet.smallFont, Brushes.Black, leftX + 4, y - 4);
			}

			// When the entity box is taller, a dashed line continues below the XML box so the
			// child connectors reach it.
			if (children.Count > 0 && height < metaObjectDropZone.Height)
				g.DrawLine(dashedPen, x + 8, y + height, x + 8, y + metaObjectDropZone.Height);

			return recursionHeight;
		}

		/// <summary>
		/// Builds the XML box. The right icon shows the object handling mode (create, find, or
		/// anything else as custom), and each value element becomes one row.
		/// </summary>
		private ObjectView CreateObjectElementView(ImportMappingObjectElement objectElement)
		{
			object singleSelection = Selection.GetSingle();

			string subTitle = GetNameAndType(objectElement);

			ObjectView view = new ObjectView(objectElement, subTitle, XML_OBJECT_WIDTH, Color.White, objectBgColor);
			view.IsSelected = (singleSelection == objectElement);

			if (objectElement.ImportObjectHandling == ImportObjectHandlingEnum.Create)
				view.RightImage = createIcon;
			else if (objectElement.ImportObjectHandling == ImportObjectHandlingEnum.Find)
				view.RightImage = findIcon;
			else
				view.RightImage = customIcon;

			ObjectItemGroup valueElements = new ObjectItemGroup("ValueElements");

			foreach (ImportMappingValueElement valueElement in objectElement.GetChildren<ImportMappingValueElement>())
			{
				ObjectItem item = new ObjectItem(valueElement, valueElement.Name + " (" + valueElement.XmlType + ")");
				item.IsSelected = (singleSelection == valueElement);

				// XML attributes are shown indented by three spaces and in italics, to set them
				// apart from child elements.
				if (valueElement.IsXmlAttribute)
				{
					item.Text = "   " + item.Text;
					item.FontStyle = FontStyle.Italic;
				}

				// Icon order: an incompletely mapped value always shows the not-mapped icon.
				// Otherwise key wins over argument, each with a converter variant. Without a
				// converter, a value that is neither key nor argument gets no icon.
				if (!valueElement.IsEverythingMapped())
					item.RightImage = notMappedIcon;
				else if (valueElement.ConverterId == null)
				{
					if (valueElement.IsKey)
						item.RightImage = isKeyIcon;
					else if (valueElement.IsUsedAsArgument())
						item.RightImage = usedAsArgumentIcon;
				}
				else
				{
					if (valueElement.IsKey)
						item.RightImage = converterAndIsKeyIcon;
					else if (valueElement.IsUsedAsArgument())
						item.RightImage = converterAndUsedAsArgumentIcon;
					else
						item.RightImage = converterIcon;
				}

				valueElements.Items.Add(item);
			}

			view.Groups.Add(valueElements);

			return view;
		}

		/// <summary>
		/// Returns the name with the type in brackets, e.g. name "order" with type "Order" gives
		/// "order [Order]"; an empty type gives just the name.
		/// </summary>
		public static string GetNameAndType(ImportMappingObjectElement objectElement)
		{
			string ret = objectElement.Name;

			// Add object type.
			if (!String.IsNullOrEmpty(objectElement.TypeName))
			{
				ret += string.Format("{0}", " [" + objectElement.TypeName + "]");
			}

			return ret;
		}

		/// <summary>
		/// This method updates the entity cache. For each mapped entity it refreshes the previously made clone,
		/// or makes a new clone of the entity in the entity's own container.
		/// </summary>
		private void UpdateEntityCache()
		{
			// Building a new dictionary drops entries for removed elements, while the old one
			// still supplies clones to reuse.
			Dictionary<ImportMappingObjectElement, IEntity> oldCache = entityCache;
			entityCache = new Dictionary<ImportMappingObjectElement, IEntity>();

			UpdateEntityCache(xmlMapping.Elements, oldCache);
		}

		/// <summary>
		/// Walks every level depth-first, each element before its children.
		/// </summary>
		private void UpdateEntityCache(IEnumerable<ImportMappingObjectElement> elements, Dictionary<ImportMappingObjectElement, IEntity> oldCache)
		{
			foreach (ImportMappingObjectElement element in elements)
			{
				UpdateEntityCache(element, oldCache);
				UpdateEntityCache(element.GetChildren<ImportMappingObjectElement>(), oldCache);
			}
		}

		/// <summary>
		/// A null entry is stored on purpose, so the draw lookup finds the key and does not rebuild
		/// again. A previous clone with the same ID is refreshed in place with CopyTo; otherwise a
		/// new clone is made in the original's container. Both happen through UndoManager.JustDo on
		/// that container.
		/// </summary>
		private void UpdateEntityCache(ImportMappingObjectElement element, Dictionary<ImportMappingObjectElement, IEntity> oldCache)
		{
			IEntity clone;
			IEntity original = element.Entity;
			if (original == null)
			{
				entityCache[element] = null;
				return;
			}
			oldCache.TryGetValue(element, out clone);
			UndoManager.JustDo(original.Container, () => {
				if (clone != null && clone.ID == original.ID)
				{
					Replicator.CopyTo(original, clone);
					return;
				}
				clone = Replicator.MakeClone(original, original.Container);
			});
			entityCache[element] = clone;
		}
		#endregion DrawSchemaTree...

		private void UpdateCanvasDimensions()
		{
			autoCanvas.SetCanvasDimensions(new Rectangle(new Point(), CalculateCanvasSize()), false);
		}

		/// <summary>
		/// Width covers the XML column at full depth, the arrow and entity columns, the extra
		/// entity indent and a right margin; depth 2 gives 40 + 200 + 32 + 120 + 150 + 32 + 40 =
		/// 614. Height is the top margin, one padding per top-level element and all subtree
		/// heights; three elements give 40 + 80 + 40 plus the heights.
		/// </summary>
		private Size CalculateCanvasSize()
		{
			int depth = CalculateTreeDepth(xmlMapping.Elements);
			int minXMLWidth = LEFT_MARGIN + XML_OBJECT_WIDTH + (depth - 1) * INDENT;
			int minWidth = minXMLWidth + ARROW_COLUMN_WIDTH + META_OBJECT_WIDTH + (depth - 1) * INDENT + LEFT_MARGIN;
			int minHeight = TOP_MARGIN + ((xmlMapping.Elements.Count - 1) * OBJECT_PADDING) + OBJECT_PADDING;
			foreach (ImportMappingObjectElement element in xmlMapping.Elements)
			{
				minHeight += CalculateHeight(element, true);
			}

			return new Size(minWidth, minHeight);
		}

		/// <summary>
		/// Repeats the row height used in DrawObjectElement, but resolves the entity directly
		/// instead of using the cache. With includeChildren false it gives only the row height.
		/// </summary>
		private int CalculateHeight(ImportMappingObjectElement element, bool includeChildren)
		{
			ObjectView xmlObjectView = CreateObjectElementView(element);
			int height = ObjectPainter.CalculateHeight(xmlObjectView);

			int metaObjectHeight = 0;
			if (element.EntityId != null)
			{
				IEntity metaObject = element.EntityId.Resolve(element);
				if (metaObject != null)
				{
					ObjectView metaObjectView = DomainModelHelper.CreateView(metaObject, null, true);
					metaObjectHeight = ObjectPainter.CalculateHeight(metaObjectView);
				}
			}

			int recursionHeight = Math.Max(height, metaObjectHeight);
			if (includeChildren)
			{
				List<ImportMappingObjectElement> children = element.GetChildren<ImportMappingObjectElement>();
				recursionHeight += (children.Count) * OBJECT_PADDING;
				foreach (ImportMappingObjectElement child in children)
				{
					recursionHeight += CalculateHeight(child, true);
				}
			}
			return recursionHeight;
		}

		/// <summary>
		/// Returns the canvas y of the middle of the element's XML box.
		/// </summary>
		private int CalculateY(ImportMappingObjectElement objectElement)
		{
			return TOP_MARGIN + CalculateHeightUntil(xmlMapping.Elements, objectElement);
		}

		/// <summary>
		/// Walks siblings in draw order. Each earlier sibling adds its full subtree plus padding;
		/// an ancestor adds its row plus padding and recurses into its children; the element itself
		/// adds half its box height. If the element is never found, the result is the sum of all
		/// the subtrees.
		/// </summary>
		private int CalculateHeightUntil(IEnumerable<ImportMappingObjectElement> haystack, ImportMappingObjectElement needle)
		{
			int height = 0;
			foreach (ImportMappingObjectElement candidate in haystack)
			{
				if (candidate == needle)
				{
					height += ObjectPainter.CalculateHeight(CreateObjectElementView(candidate)) / 2;
					break;
				}

				if (candidate.Contains(needle, true))
				{
					height += CalculateHeight(candidate, false) + OBJECT_PADDING;
					height += CalculateHeightUntil(candidate.GetChildren<ImportMappingObjectElement>(), needle);
					break;
				}
				height += CalculateHeight(candidate, true) + OBJECT_PADDING;
			}
			return height;
		}

		/// <summary>
		/// Only domain model changes matter here, because the mapped entities and their cloned
		/// views come from them.
		/// </summary>
		private void Project_DocumentContentsChanged(IDocument document)
		{
			if (document is DomainModel)
			{
				UpdateEntityCache();
				RebuildContents();
			}
		}

		/// <summary>
		/// Refreshes the entity cache and then the canvas size, which depends on the entity box
		/// heights.
		/// </summary>
		public override void RebuildContents()
		{
			UpdateEntityCache();
			UpdateCanvasDimensions();
		}

		private void SelectionOnChanged()
		{
			autoCanvas.ViewPort.Invalidate();
		}

		/// <summary>
		/// Attributes and entities shown here are not edited through this editor's property
		/// handling.
		/// </summary>
		public override bool CanEditProperties(Object obj)
		{
			return !(obj is Attr) && !(obj is IEntity);
		}

		/// <summary>
		/// Objects outside this mapping are ignored, and the mapping itself only clears the
		/// selection. A value element selects itself but scrolls to its parent object element,
		/// centred vertically at x 0.
		/// </summary>
		public override void FocusElement(IDocumentObject obj)
		{
			if (!((IStorageObject)xmlMapping).Contains(obj, true))
				return;

			if (obj == xmlMapping)
			{
				Selection.Clear();
				return;
			}

			if (!(obj is ImportMappingObjectElement) && !(obj is ImportMappingValueElement))
				return;

			Selection.Set(obj);

			ImportMappingObjectElement objectElement = obj is ImportMappingObjectElement ? (ImportMappingObjectElement)obj : (ImportMappingObjectElement)((ImportMappingValueElement)obj).Container;
			int y = CalculateY(objectElement);
			autoCanvas.CenterOn(new Point(0, y));
		}

		/// <summary>
		/// Move is allowed only when the drag carries an entity and the pointer is inside a drop
		/// zone from the latest paint.
		/// </summary>
		private void Canvas_DragOver(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.None;
			if (DragDropUtil.GetModelerData<IEntity>(e.Data) == null)
				return;

			Point p = new Point(e.X, e.Y);
			foreach (ViewGroup viewGroup in viewGroups)
			{
				if (viewGroup.MetaObjectDropZone.Contains(p))
				{
					e.Effect = DragDropEffects.Move;
					break;
				}
			}
		}

		/// <summary>
		/// The first drop zone containing the point gets the entity, and its element becomes the
		/// selection.
		/// </summary>
		private void Canvas_DragDrop(object sender, DragEventArgs e)
		{
			IEntity entity = DragDropUtil.GetModelerData<IEntity>(e.Data);
			Point p = new Point(e.X, e.Y);
			foreach (ViewGroup viewGroup in viewGroups)
			{
				if (viewGroup.MetaObjectDropZone.Contains(p))
				{
					Selection.Set(viewGroup.ObjectElement);
					viewGroup.ObjectElement.Entity = entity;
					autoCanvas.ViewPort.Invalidate();
					break;
				}
			}
		}

		/// <summary>
		/// Element selection happens inside an undo step on the mapping; on OK the selection is
		/// cleared and the canvas repainted.
		/// </summary>
		private void btnSelectElements_Click(object sender, EventArgs e)
		{
			UndoManager.Do(xmlMapping, "select XSD elements", delegate () {
				using (ImportSelectXsdElementsForm form = new ImportSelectXsdElementsForm(xmlMapping))
				{
					if (form.ShowDialog() == DialogResult.OK)
					{
						Selection.Clear();
						autoCanvas.ViewPort.Invalidate();
					}
				}
			});
		}

		/// <summary>
		/// A value row is selected in preference to its box. A right-click opens a menu only for
		/// mapping elements or the mapping itself, and the canvas is repainted so selection
		/// highlights follow.
		/// </summary>
		private void Canvas_MouseDown(object sender, MouseEventArgs e)
		{
			var result = FindObjectAt(e.Location);
			if (result == null)
			{
				Selection.Clear();
			}
			else
			{
				Selection.Set(result.Item ?? result.Object);
			}
			if (e.Button == MouseButtons.Right)
			{
				object selection = Selection.GetSingle();
				if (selection is ImportMappingElement || selection is ImportMapping)
				{
					SingleUseContextMenuStrip menu = new SingleUseContextMenuStrip();
					List<ToolStripItem> items = GetContextMenuItems(selection, e);
					menu.Items.AddRange(items.ToArray());
					autoCanvas.ShowContextMenu(menu, e.Location);
				}
			}
			autoCanvas.ViewPort.Invalidate();
		}

		/// <summary>
		/// Object and value elements get custom menus; any other selection uses the generic menu
		/// generator.
		/// </summary>
		private List<ToolStripItem> GetContextMenuItems(Object singleSelection, MouseEventArgs e)
		{
			ImportMappingObjectElement objectMapping = singleSelection as ImportMappingObjectElement;
			if (objectMapping != null)
				return GetImportMappingObjectMenuItems(objectMapping);

			ImportMappingValueElement valueMapping = singleSelection as ImportMappingValueElement;
			if (valueMapping != null)
				return GetImportMappingValueMenuItems(valueMapping);
			
			return ContextMenuGenerator.Generate(singleSelection, this, e.Location);
		}

		/// <summary>
		/// "Go to attribute" is enabled only when the attribute reference resolves. "Go to
		/// converter" is enabled whenever a converter id is set.
		/// </summary>
		private List<ToolStripItem> GetImportMappingValueMenuItems(ImportMappingValueElement mappingElement)
		{
			List<ToolStripItem> cms = new List<ToolStripItem>();
			ToolStripItem goAttributeMenuItem;

			string goAttributeText = "Go to attribute";
			if (mappingElement.AttributeId != null)
			{
				goAttributeText += " (" + mappingElement.AttributeId + ")";
			}
			goAttributeMenuItem = new ToolStripMenuItem(goAttributeText, ImageRegistry.Get(typeof(Attr)),
				delegate(Object param0, EventArgs param1)
				{
					IAttr attr = mappingElement.AttributeId.Resolve(mappingElement);
					attr.GetDocument().Edit(attr);
				}
			);
			goAttributeMenuItem.Enabled = mappingElement.AttributeId != null && mappingElement.AttributeId.Resolve(mappingElement) != null;
			cms.Add(goAttributeMenuItem);
			cms.Add(new ToolStripSeparator());

			string goToConverterText = "Go to converter";
			if (mappingElement.ConverterId != null)
			{
				goToConverterText += " (" + mappingElement.ConverterId + ")";
			}
			ToolStripMenuItem goToConverterMenuItem = new ToolStripMenuItem(goToConverterText, ImageRegistry.Get(typeof(Microflow)),
                delegate (Object s, EventArgs e)
                {
                    DocumentUtil.Edit(mappingElement.ConverterId.Resolve(mappingElement), null);
                }
			);
			goToConverterMenuItem.Enabled = mappingElement.ConverterId != null;
			cms.Add(goToConverterMenuItem);

			return cms;
		}

		/// <summary>
		/// "Go to entity" and "Go to custom object handler" are enabled only when their references
		/// resolve. "Select entity..." sets the entity only when the selector returns a value.
		/// </summary>
		private List<ToolStripItem> GetImportMappingObjectMenuItems(ImportMappingObjectElement mappingElement)
		{
			List<ToolStripItem> cms = new List<ToolStripItem>();

			cms.Add(new ToolStripMenuItem("Select entity...", ImageRegistry.Get(typeof(IEntity)),
				delegate(Object s, EventArgs a)
				{
					Option<IEntity> result = CommonSelectors.SelectEntity(mappingElement.GetModule(), mappingElement.Entity, true);
					if (result.HasValue)
						mappingElement.Entity = result.Value;
				}
			));

			string goObjectText = "Go to entity";
			if (mappingElement.EntityId != null)
			{
				goObjectText += " (" + mappingElement.EntityId + ")";
			}
			ToolStripItem goObjectMenuItem = new ToolStripMenuItem(goObjectText, ImageRegistry.Get(typeof(IEntity)),
				delegate (Object param0, EventArgs param1)
				{
					IEntity entity = mappingElement.EntityId.Resolve(mappingElement);
					entity.GetDocument().Edit(entity);
				}
			);
			goObjectMenuItem.Enabled = mappingElement.EntityId != null && mappingElement.EntityId.Resolve(mappingElement) != null;
			cms.Add(goObjectMenuItem);
			cms.Add(new ToolStripSeparator());

			string goCustomHandlerText = "Go to custom object handler";
			if (mappingElement.CustomHandlerCall != null && mappingElement.CustomHandlerCall.MicroflowId != null)
			{
				goCustomHandlerText += " (" + mappingElement.CustomHandlerCall.MicroflowId + ")";
			}
			ToolStripMenuItem goCustomHandlerMenuItem = new ToolStripMenuItem(goCustomHandlerText, ImageRegistry.Get(typeof(Microflow)),
                delegate (Object s, EventArgs e)
                {
                    DocumentUtil.Edit(mappingElement.CustomHandlerCall.MicroflowId.Resolve(mappingElement), null);
                }
			);
			goCustomHandlerMenuItem.Enabled = mappingElement.CustomHandlerCall != null && mappingElement.CustomHandlerCall.MicroflowId != null && mappingElement.CustomHandlerCall.MicroflowId.Resolve(mappingElement) != null;
			cms.Add(goCustomHandlerMenuItem);

			return cms;
		}

		/// <summary>
		/// Object elements open their mapping dialog; anything else activates the properties dock.
		/// </summary>
		public override void EditProperties(Object obj)
		{
			if (obj is ImportMappingObjectElement)
				ShowObjectElementPropertiesForm((ImportMappingObjectElement)obj);
			else
				ModelerGui.Instance.MainForm.ActivatePropertiesDock();
		}
		
		/// <summary>
		/// An unmapped element first asks for an entity, and cancelling stops there. The dialog
		/// then runs in a transaction named "change mapping".
		/// </summary>
		private void ShowObjectElementPropertiesForm(ImportMappingObjectElement objectElement)
		{
			IEntity metaObject = objectElement.Entity;
			if (metaObject == null)
			{
				Option<IEntity> result = CommonSelectors.SelectEntity(xmlMapping.GetModule(), metaObject, false);
				if (!result.HasValue)
					return;
				objectElement.Entity = result.Value;
			}

			ImportObjectMappingForm form = new ImportObjectMappingForm(objectElement);
			FormSpecUtil.ShowDialogInTransaction(form, objectElement, "change mapping");
			autoCanvas.ViewPort.Invalidate();
		}

		private ObjectFindResult FindObjectAt(Point location)
		{
			return ObjectPainter.FindObjectAt(location, viewCollection);
		}

		/// <summary>
		/// Only the left button counts. Hitting an XML object box opens its form; otherwise a hit
		/// on a drop zone opens the form for that row's element.
		/// </summary>
		private void Canvas_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return;

			ObjectFindResult result = FindObjectAt(e.Location);
			if (result != null && result.Object is ImportMappingObjectElement)
			{
				ShowObjectElementPropertiesForm((ImportMappingObjectElement)result.Object);
				return;
			}

			foreach (ViewGroup group in viewGroups)
			{
				if (group.MetaObjectDropZone.Contains(e.Location))
				{
					ShowObjectElementPropertiesForm(group.ObjectElement);
					break;
				}
			}
		}

		/// <summary>
		/// Immutable record of one drawn row: the element, the entity drawn for it (a cached clone
		/// or null) and its drop zone.
		/// </summary>
		private class ViewGroup
		{
			private readonly ImportMappingObjectElement objectElement;
			private readonly IEntity metaObject;
			private readonly Rectangle metaObjectDropZone;

			public ViewGroup(ImportMappingObjectElement objectElement, IEntity metaObject, Rectangle metaObjectDropZone)
			{
				this.objectElement = objectElement;
				this.metaObject = metaObject;
                this.metaObjectDropZone = metaObjectDropZone;
			}

			public ImportMappingObjectElement ObjectElement
			{
				get { return objectElement; }
			}

			public IEntity MetaObject
			{
				get { return metaObject; }
			}

			public Rectangle MetaObjectDropZone
			{
				get { return metaObjectDropZone; }
			}
		}

		/// <summary>
		/// Supplies the entity tree from Trees.Entities for connector nodes.
		/// </summary>
		public override List<Node> GetConnectorNodes(ref string disableReason)
		{
			return Trees.Entities(xmlMapping, true, false);
		}
		#region Image creation

		/// <summary>
		/// Renders the whole mapping to a white bitmap sized by CalculateCanvasSize; the caller
		/// owns the returned image. DrawXmlMapping also replaces viewGroups and viewCollection as
		/// it draws.
		/// </summary>
		public System.Drawing.Image CreateImage()
		{
			Size size = CalculateCanvasSize();
			Image image = new Bitmap(size.Width, size.Height);
			Graphics g = Graphics.FromImage(image);
			g.FillRectangle(Brushes.White, new Rectangle(0, 0, size.Width, size.Height));
			DrawXmlMapping(g);

			return image;
		}

		#endregion Image creation

		/// <summary>
		/// Entity generation is left entirely to the mapping.
		/// </summary>
		private void btnGenerateDomainModel_Click(object sender, EventArgs e)
		{
			xmlMapping.DoGenerateDomainModel();
		}

		#region Designer
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportMappingEditor));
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
            this.toolStrip.ClickThrough = true;
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSelectElements,
            this.btnGenerateDomainModel});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(400, 25);
            this.toolStrip.SuppressHighlighting = false;
            this.toolStrip.TabIndex = 0;
            this.toolStrip.Text = "toolStrip1";
            // 
            // btnSelectElements
            // 
            this.btnSelectElements.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectElements.Image")));
            this.btnSelectElements.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSelectElements.Name = "btnSelectElements";
            this.btnSelectElements.Size = new System.Drawing.Size(118, 22);
            this.btnSelectElements.Text = "Select elements...";
            this.btnSelectElements.Click += new System.EventHandler(this.btnSelectElements_Click);
            // 
            // btnGenerateDomainModel
            // 
            this.btnGenerateDomainModel.Image = global::Zenranix.Modeler.Properties.Resources.entities;
            this.btnGenerateDomainModel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnGenerateDomainModel.Name = "btnGenerateDomainModel";
            this.btnGenerateDomainModel.Size = new System.Drawing.Size(124, 22);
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
            // ImportMappingEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.autoCanvas);
            this.Controls.Add(this.toolStrip);
            this.Name = "ImportMappingEditor";
            this.Size = new System.Drawing.Size(400, 197);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
