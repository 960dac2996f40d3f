/*
 * Draws an export mapping as a vertical tree and lets the user edit it on a canvas. For each
 * container element, the entity box (or a dashed drop zone) goes in the left column, an arrow in a
 * middle column, and the XML object box on the right, with both boxes indented by nesting depth.
 * Each paint rebuilds viewGroups and viewCollection, and hit testing, drag and drop, double click
 * and entity delete read those lists. So they reflect only the most recent paint. Entity boxes are
 * drawn from clones kept in entityCache, and RebuildContents refreshes that cache. CalculateHeight
 * and CalculateHeightUntil repeat the paint layout arithmetic without drawing, to size the canvas
 * and find scroll positions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.Undo;
using Node = Zenranix.Modeler.Utility.Trees.Node;

namespace Zenranix.Modeler.Integration.View
{
	public partial class ExportMappingEditor : TabbedEditorControl, ICreateImage 
	{
		/// <summary>
		/// Layout sizes in pixels. The arrow column starts at LEFT_MARGIN + META_OBJECT_WIDTH +
		/// (treeDepth - 1) * INDENT, so a depth of 3 puts it at 40 + 150 + 64 = 254.
		/// </summary>
		private const int LEFT_MARGIN = 40;
		private const int ARROW_COLUMN_WIDTH = 120;
		private const int META_OBJECT_WIDTH = 150;
		private const int TOP_MARGIN = 40;
		private const int OBJECT_PADDING = 40; // padding between objects
		private const int XML_OBJECT_WIDTH = 200;
		/// <summary>
		/// Extra offset per nesting level, added to both the entity column and the XML column.
		/// </summary>
		private const int INDENT = 32;

		/// <summary>
		/// The mapping document being edited; it is also handed to the base editor.
		/// </summary>
		private readonly ExportMapping xmlMapping;
		/// <summary>
		/// Assigned only in DrawXmlMapping: one entry per drawn container element, in draw order,
		/// parents before their children.
		/// </summary>
		private List<ViewGroup> viewGroups;
		/// <summary>
		/// Object and entity views from the last paint; FindObjectAt hit-tests against these.
		/// </summary>
		private ObjectViewCollection viewCollection;

		/// <summary>
		/// Shared by all instances; the dash style is set once in the static constructor.
		/// </summary>
		private static readonly Pen dashedPen = new Pen(Brushes.Gray);
		private static readonly Color objectBgColor = Color.LightGray;
		private static readonly Image notMappedIcon = Resources.NotMapped;
		private static readonly Image converterIcon = Resources.microflow_nothing_small;

		private ToolStripEx toolStrip;
		private OpenFileDialog openXsdFileDialog;
		private ToolStripButton btnSelectElements;
		private AutoCanvas autoCanvas;
    private ToolStripButton btnGenerateDomainModel;

		/// <summary>
		/// Maps each container element to a clone of its entity, or to null when the element has no
		/// entity. The clone, not the domain model entity, is what gets drawn and selected.
		/// </summary>
		private Dictionary<IExportMappingElementContainerElement, IEntity> entityCache = new Dictionary<IExportMappingElementContainerElement, IEntity>();

		static ExportMappingEditor()
		{
			dashedPen.DashStyle = DashStyle.Dash;
		}

		/// <summary>
		/// InitializeComponent must run before the tool strip and canvas are touched.
		/// RebuildContents fills the cache and sizes the canvas before the first paint.
		/// </summary>
		public ExportMappingEditor(ExportMapping xmlMapping) : base(xmlMapping)
		{
			this.xmlMapping = xmlMapping;

			InitializeComponent();
			toolStrip.Renderer = new ToolStripProfessionalRenderer(new CustomProfessionalColors());

			this.autoCanvas.CanvasPaint += Canvas_Paint;
			this.autoCanvas.CanvasDragOver += Canvas_DragOver;
			this.autoCanvas.CanvasDragDrop += Canvas_DragDrop;
			this.autoCanvas.CanvasMouseDown += Canvas_MouseDown;
			this.autoCanvas.CanvasMouseDoubleClick += Canvas_MouseDoubleClick;

			// Project-wide subscription; EditorClosed removes it.
			ModelerGui.Instance.Project.DocumentContentsChanged += Project_DocumentContentsChanged;
			
      this.btnGenerateDomainModel.Visible = ModelerGui.Instance.IncludeExperimentalFeatures;
      
      this.RebuildContents();

			this.Selection.Changed += SelectionOnChanged;
		}

		/// <summary>
		/// Detaches from the project event so a closed editor no longer rebuilds on domain model
		/// changes.
		/// </summary>
		protected override void EditorClosed()
		{
			ModelerGui.Instance.Project.DocumentContentsChanged -= Project_DocumentContentsChanged;
		}

		public override string TabTitle
		{
			get { return GetDocumentTabTitle(xmlMapping); }
		}

		/// <summary>
		/// Attribute rows inside an entity box are never deletable here; everything else defers to
		/// the base editor.
		/// </summary>
		protected override bool CanDelete()
		{
			if (Selection.GetSingle() is Attr)
			{
				// We do not allow deleting individual attributes. These are deleted when the entity is deleted
				return false;
			}
			return base.CanDelete();
		}

		/// <summary>
		/// Deleting a selected entity runs DeleteEntity as one undoable step, which unmaps the
		/// entity from the element rather than deleting it. Every other selection goes to the base
		/// editor.
		/// </summary>
		protected override void Delete()
		{
			var entity = Selection.GetSingle() as IEntity;

			if (entity != null)
			{
				UndoManager.Do(xmlMapping, "delete", () => DeleteEntity(entity));
				return;
			}
			base.Delete();
		}

		/// <summary>
		/// The selected entity is the cached clone, so reference equality against MetaObject finds
		/// its group. Only the first match is cleared, because of the break.
		/// </summary>
		private void DeleteEntity(IEntity entity)
		{
			foreach (var viewGroup in viewGroups.Where(viewGroup => viewGroup.MetaObject == entity))
			{
				this.Selection.Clear();
				viewGroup.ContainerExportMappingElement.ExportEntitySource.Clear();
				this.autoCanvas.ViewPort.Invalidate();
				break;
			}
		}

		#region Drawing

		private void Canvas_Paint(object sender, PaintEventArgs e)
		{
			DrawXmlMapping(e.Graphics);
		}

		/// <summary>
		/// The collections are reset before the empty-root check, so an empty mapping leaves
		/// nothing to hit-test.
		/// </summary>
		private void DrawXmlMapping(Graphics graphics)
		{
			graphics.SmoothingMode = SmoothingMode.AntiAlias;

			viewGroups = new List<ViewGroup>();
			viewCollection = new ObjectViewCollection();

			if (xmlMapping.RootElement == null)
			{
				return;
			}

			// Calculate the tree depth of XSD Elements, because the association arrow column depends on this value
			int treeDepth = 1 + CalculateTreeDepth(xmlMapping.RootElement.GetChildren<IExportMappingElementContainerElement>());
			int arrowX = LEFT_MARGIN + META_OBJECT_WIDTH + (treeDepth - 1) * INDENT;

			// The root starts at indent 0 and y = TOP_MARGIN, with hasParent false, so no
			// occurrence connector is drawn for it.
			DrawObjectElement(graphics, xmlMapping.RootElement, 0, TOP_MARGIN/* margin */, arrowX, false, false, false);
		}

		/// <summary>
		/// Returns 0 for no elements, else 1 plus the deepest child depth. A root with child A,
		/// which has child B, gives depth([B]) = 1 and depth([A]) = 2, so treeDepth = 3.
		/// </summary>
		private static int CalculateTreeDepth(IEnumerable<IExportMappingElementContainerElement> objectElements)
		{
			int depth = 0;
			foreach (var objectElement in objectElements)
			{
				depth = Math.Max(depth, 1 + CalculateTreeDepth(objectElement.Children.OfType<IExportMappingElementContainerElement>()));
			}

			return depth;
		}

		/// <summary>
		/// Draws one element and, recursively, its subtree. It returns the vertical space used,
		/// measured from y. The XML box is drawn first because its height sizes the drop zone.
		/// </summary>
		private int DrawObjectElement(Graphics graphics, IExportMappingElementContainerElement objectElement, int indent, int y, int arrowX, bool hasParent, bool isLastChild, bool isSameElementAsPrevious)
		{ 
			int objectElementX = LEFT_MARGIN + indent;
			var objectElementLocation = new Point(objectElementX, y);

			// Draw XML Object
			
			var objectElementX2 = arrowX + ARROW_COLUMN_WIDTH + indent;

			var objectElementView = DrawXmlObject(graphics, objectElement, y, objectElementX2);
			var objectElementHeight = ObjectPainter.CalculateHeight(objectElementView);

			// Draw entity

			ObjectView entityView;
			IEntity entity;
			// The rectangle starts at the XML box height and is replaced by the entity view height
			// once an entity is drawn.
			var entityRectangle = DrawEntityOrDropZone(graphics, objectElement, objectElementHeight, objectElementLocation, out entityView, out entity);

			// Draw association

			DrawAssociation(graphics, objectElement, objectElementLocation);

			// Draw microflow

			DrawMicroflow(graphics, objectElement, y, objectElementX);

			// Draw arrow between objects
			
			DrawArrow(graphics, y, arrowX, entityRectangle, objectElementHeight);

			// Registered after drawing, so a parent's group precedes its children's groups in
			// viewGroups.
			UpdateViewGroupsAndViewCollection(objectElement, objectElementView, entityView, entity, entityRectangle);

			// Set height to the higher of the two objects and continue with children
			var height = Math.Max(objectElementHeight, entityRectangle.Height);
			var entityChildren = DrawEntityChildren(graphics, 
					objectElement, indent, y, arrowX, hasParent, isLastChild, isSameElementAsPrevious, objectElementX2, ref height);

			// Draw dashed line from Xml Element to first Xml Child, if child Xml Element is placed next to Entity

			DrawDashedLineToFirstChild(graphics, y, objectElementX2, entityChildren, objectElementHeight, entityRectangle);
			
			return height;
		}

		/// <summary>
		/// A view group is added even when entity is null. That is how drop zones become drag
		/// targets.
		/// </summary>
		private void UpdateViewGroupsAndViewCollection(IExportMappingElementContainerElement objectElement, ObjectView objectElementView, 
			ObjectView entityView, IEntity entity, Rectangle entityRectangle)
		{
			this.viewGroups.Add(new ViewGroup(objectElement, entity, entityRectangle));

			this.viewCollection.Add(objectElementView);
			if (entityView != null) // only when mapping is complete
			{
				this.viewCollection.Add(entityView);
			}
		}

		/// <summary>
		/// The child connectors run at the parent's XML X + 8, from OBJECT_PADDING above each
		/// child. When the entity is taller, this fills the gap. With an XML height of 60 and an
		/// entity height of 100, it goes from y + 60 to y + 100, where the first child's connector
		/// begins.
		/// </summary>
		private static void DrawDashedLineToFirstChild(Graphics graphics, int y, int objectElementX,
			List<IExportMappingElementContainerElement> entityChildren, int xmlObjectHeight, Rectangle entityRectangle)
		{
			if (entityChildren.Count > 0 && xmlObjectHeight < entityRectangle.Height)
			{
				graphics.DrawLine(dashedPen, objectElementX + 8, y + xmlObjectHeight, objectElementX + 8, y + entityRectangle.Height);
			}
		}

		/// <summary>
		/// Stacks the children below this element, each after OBJECT_PADDING, and grows height
		/// through ref. When the element has a parent, it then draws a horizontal stub at y + 12
		/// and a vertical line to it. The vertical line stops at the stub for the last child and
		/// otherwise spans the whole subtree, so it reaches the next sibling.
		/// </summary>
		private List<IExportMappingElementContainerElement> DrawEntityChildren(Graphics graphics, IExportMappingElementContainerElement objectElement, 
			int indent, int y, int arrowX, bool hasParent, bool isLastChild, bool isSameElementAsPrevious, int objectElementX, ref int height)
		{
			var entityChildren = objectElement.Children.OfType<IExportMappingElementContainerElement>().ToList();

			for (int i = 0; i < entityChildren.Count; i++)
			{
				var child = entityChildren[i];
				var childAsEntityElement = child as ExportMappingNamedElement;
				var previousInListMappingElement = i > 0 ? entityChildren[i - 1] as ExportMappingNamedElement : null;
				// Only named elements are compared; their paths must match, ignoring type. The
				// child then gets an "or" label.
				var childIsSameElementAsPrevious = childAsEntityElement != null && previousInListMappingElement != null
					 && childAsEntityElement.Path.EqualsIgnoreType(previousInListMappingElement.Path);

				// OnlyIndent object, no alignment
				height += OBJECT_PADDING;
				// With a row height of 100, the first child is drawn at y + 140. The second child
				// is drawn at y + 140 + (first subtree height) + 40.
				height += DrawObjectElement(graphics, child, indent + INDENT, 
					y + height, arrowX, true, i == entityChildren.Count - 1, childIsSameElementAsPrevious);
			}

			if (hasParent)
			{
				var occurenceIndentWidth = 24;
				var y1 = y + 12;
				var x1 = objectElementX - occurenceIndentWidth;

				graphics.DrawLine(dashedPen, x1, y1, objectElementX, y1);

				// The last child ends the vertical line at its own stub; other children extend it
				// over their subtree.
				var bottomHeight = isLastChild ? y1 : y + height;
				graphics.DrawLine(dashedPen,  x1, y - OBJECT_PADDING, x1, bottomHeight);

				graphics.DrawString(objectElement.Occurrence, StyleSheet.smallFont, Brushes.Black, objectElementX + 5, y - 18);
				if (isSameElementAsPrevious)
				{
					graphics.DrawString("or", StyleSheet.smallFont, Brushes.Black, x1 + 4, y - 4);
				}
			}

			return entityChildren;
		}

		/// <summary>
		/// Centers on the shorter box and insets 20 px at each end. For example, heights 60 and 100
		/// give y + 30, from arrowX + 20 to arrowX + 100.
		/// </summary>
		private static void DrawArrow(Graphics graphics, int y, int arrowX, Rectangle entityRectangle, int xmlObjectHeight)
		{
			var horizontalMiddle = y + Math.Min(xmlObjectHeight, entityRectangle.Height) / 2;
			var arrowBeginPoint = new Point(arrowX + 20, horizontalMiddle);
			var arrowEndPoint = new Point(arrowX + ARROW_COLUMN_WIDTH - 20, horizontalMiddle);

			ArrowPainter.DrawArrow(graphics, arrowBeginPoint, arrowEndPoint);
		}

		/// <summary>
		/// No EntityId gives a dashed drop zone as tall as the XML box. Otherwise the entity comes
		/// from the cache. A missing key, such as an element added since the last rebuild, rebuilds
		/// the whole cache once before a second lookup.
		/// </summary>
		private Rectangle DrawEntityOrDropZone(Graphics graphics, IExportMappingElementContainerElement objectElement, int xmlObjectHeight, Point location,
			out ObjectView entityView, out IEntity entity)
		{
			var entityRectangle = new Rectangle(location, new Size(META_OBJECT_WIDTH, xmlObjectHeight));
			entityView = null;
			entity = null;

			if (objectElement.ExportEntitySource.EntityId == null)
			{
				DrawEntityDropZone(graphics, objectElement, entityRectangle);
			}
			else
			{
				try
				{
					entity = this.entityCache[objectElement];
				}
				catch (KeyNotFoundException)
				{
					UpdateEntityCache();
					entity = entityCache[objectElement];
				}
				entityView = DrawEntity(graphics, objectElement, ref entityRectangle, entity);
			}
			return entityRectangle;
		}

		private ObjectView DrawXmlObject(Graphics graphics, IExportMappingElementContainer objectElement, int y, int objectElementX)
		{
			var objectElementView = CreateObjectElementView(objectElement);
			objectElementView.Location = new Point(objectElementX, y);
			ObjectPainter.DrawObject(graphics, objectElementView);
			return objectElementView;
		}

		/// <summary>
		/// Sits in the padding gap above the entity column, 20 px above the row, at the same offset
		/// the association label uses.
		/// </summary>
		private static void DrawMicroflow(Graphics graphics, IExportMappingElementContainerElement objectElement, int y, int x)
		{
			if (objectElement.ExportEntitySource.ObtainObjectsMicroflowCall != null && 
				objectElement.ExportEntitySource.ObtainObjectsMicroflowCall.MicroflowId != null)
			{
				var image = ImageRegistry.Get(typeof(Microflow));
				// 8 pixels padding from entity
				graphics.DrawImage(image, x + 8, y - 20);
				graphics.DrawString(objectElement.ExportEntitySource.ObtainObjectsMicroflowCall.MicroflowId.Name, StyleSheet.smallFont, StyleSheet.normalTextBrush, x + 30, y - 18);
			}
		}

		private static void DrawAssociation(Graphics graphics, IExportMappingElementContainerElement objectElement, Point location)
		{
			if (objectElement.ExportEntitySource.AssociationId != null)
			{
				var image = ImageRegistry.Get(typeof (AbstractAssociation));
				// 8 pixels padding from entity
				graphics.DrawImage(image, location.X + 8, location.Y - 20);
				graphics.DrawString(objectElement.ExportEntitySource.AssociationId.Name, StyleSheet.smallFont, StyleSheet.normalTextBrush, location.X + 30, location.Y - 18);
			}
		}

		/// <summary>
		/// A null entity here means an id whose entity is null in the cache. It is shown as the id
		/// plus "?" and returns no view, so it cannot be clicked and keeps the XML box height.
		/// </summary>
		private ObjectView DrawEntity(Graphics graphics, IExportMappingElementContainerElement objectElement, ref Rectangle entityRectangle, IEntity entity)
		{
			ObjectView entityView = null;
			if (entity == null)
			{
				graphics.DrawString(objectElement.ExportEntitySource.EntityId + "?", StyleSheet.smallFont, StyleSheet.normalTextBrush, new Point(entityRectangle.X, entityRectangle.Y));
			}
			else
			{
				entityView = DomainModelHelper.CreateView(entity, this.Selection, true);
				entityView.Location = entityRectangle.Location;
				entityRectangle.Height = ObjectPainter.CalculateHeight(entityView);
				ObjectPainter.DrawObject(graphics, entityView);
			}
			return entityView;
		}

		/// <summary>
		/// The text is centered in the rectangle; optional elements get a second line.
		/// </summary>
		private static void DrawEntityDropZone(Graphics graphics, IExportMappingElementContainerElement objectElement, Rectangle entityRectangle)
		{
			graphics.DrawRectangle(dashedPen, entityRectangle);

			var mustBeMappedText = "Drag entity here";
			if (!objectElement.MustBeMapped)
			{
				mustBeMappedText += Environment.NewLine + "(optional)";
			}

			var sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;

			graphics.DrawString(mustBeMappedText, StyleSheet.evenSmallerFont, StyleSheet.subtleBrush, entityRectangle, sf);
		}

		/// <summary>
		/// A choice element shows only a "(Choice)" header. An object element shows its name, plus
		/// its type name when the type is not empty, and one row per value element. XML attributes
		/// are indented and italic. The not-mapped icon takes precedence over the converter icon.
		/// Any other container type throws.
		/// </summary>
		private ObjectView CreateObjectElementView(IExportMappingElementContainer elementContainer)
		{
			var selection = this.Selection.GetSingle();

			if (elementContainer is ExportMappingChoiceElement)
			{
				return new ObjectView(elementContainer, "(Choice)", XML_OBJECT_WIDTH, Color.White, objectBgColor)
				{
					IsSelected = selection == elementContainer
				};
			}
			if (elementContainer is ExportMappingObjectElement)
			{
				var exportMappingElement = ((ExportMappingObjectElement) elementContainer);

				var lastName = exportMappingElement.Name;
				if (!exportMappingElement.Path.LastStep.QualifiedTypeName.IsEmpty)
				{
					lastName += " [" + exportMappingElement.Path.LastStep.QualifiedTypeName.Name + "]";
				}
				var name = new ObjectView(elementContainer, lastName, XML_OBJECT_WIDTH, Color.White, objectBgColor);
				name.IsSelected = selection == elementContainer;

				var valueElements = new ObjectItemGroup("ValueElements");
				foreach (var valueElement1 in exportMappingElement.GetChildren<ExportMappingValueElement>())
				{
					var item = new ObjectItem(valueElement1, valueElement1.Name + " (" + valueElement1.XmlType + ")");
					item.IsSelected = selection == valueElement1;
					if (valueElement1.IsXmlAttribute)
					{
						item.Text = "   " + item.Text;
						item.FontStyle = FontStyle.Italic;
					}

					if (!valueElement1.IsEverythingMapped())
					{
						item.RightImage = notMappedIcon;
					}
					else if (valueElement1.ConverterId != null)
					{
						item.RightImage = converterIcon;
					}
					valueElements.Items.Add(item);					
				}
				name.Groups.Add(valueElements);

				return name;
			}
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Swaps in a new dictionary so entries for removed elements disappear, and keeps the old
		/// one so existing clones can be reused.
		/// </summary>
		private void UpdateEntityCache()
		{
			var oldCache = entityCache;
			entityCache = new Dictionary<IExportMappingElementContainerElement, IEntity>();
			if (xmlMapping.RootElement != null)
			{
				UpdateEntityCache(xmlMapping.RootElement, oldCache);
			}
		}

		private void UpdateEntityCache(IEnumerable<IExportMappingElementContainerElement> elements, Dictionary<IExportMappingElementContainerElement, IEntity> oldCache)
		{
			foreach (var element in elements)
			{
				UpdateEntityCache(element, oldCache);
			}
		}

		/// <summary>
		/// Children are processed first. A null entity is stored explicitly so the cache lookup in
		/// DrawEntityOrDropZone finds a key. When the old clone has the same ID, the original is
		/// copied into it, so references held by the selection and view groups stay valid.
		/// Otherwise a new clone is made. Both paths run inside UndoManager.JustDo on the
		/// original's container.
		/// </summary>
		private void UpdateEntityCache(IExportMappingElementContainerElement element, Dictionary<IExportMappingElementContainerElement, IEntity> oldCache)
		{
			UpdateEntityCache(element.Children.OfType<IExportMappingElementContainerElement>(), oldCache);
			var original = element.ExportEntitySource.Entity;
			if (original == null)
			{
				entityCache[element] = null;
				return;
			}
			IEntity clone;
			oldCache.TryGetValue(element, out clone);

			UndoManager.JustDo(original.Container, () =>
			{
				if (clone != null && clone.ID == original.ID)
				{
					original.CopyTo(clone);
				}
				else
				{
					clone = original.MakeClone(original.Container);
				}
			});
			entityCache[element] = clone;
		}

		#endregion

		private void UpdateCanvasDimensions()
		{
			this.autoCanvas.SetCanvasDimensions(new Rectangle(new Point(0, 0), CalculateCanvasSize()), false);
		}

		/// <summary>
		/// An empty mapping gives 10 by 10. With depth 3, width = 40 + 200 + 120 + 150 + 64 = 574
		/// for the columns, plus another 40 + 64 for the indented XML column, which is 678. Height
		/// is the tree height plus top and bottom margins.
		/// </summary>
		private Size CalculateCanvasSize()
		{
			if (this.xmlMapping.RootElement == null)
			{
				return new Size(10, 10);
			}

			// Calculate the tree depth of XSD Elements, because the association arrow column depends on this value
			int treeDepth = 1 + CalculateTreeDepth(xmlMapping.RootElement.GetChildren<IExportMappingElementContainerElement>());
			int width = LEFT_MARGIN + XML_OBJECT_WIDTH + ARROW_COLUMN_WIDTH + META_OBJECT_WIDTH + ((treeDepth - 1) * (INDENT));
			width += LEFT_MARGIN + ((treeDepth - 1) * (INDENT));

			var height = 2 * TOP_MARGIN + CalculateHeight(xmlMapping.RootElement, true);

			return new Size(width, height);
		}

		/// <summary>
		/// Resolves the entity from EntityId instead of using the cache, and draws nothing. For a
		/// row of 60/100 with two 50-high leaf children, the result is 100 + 2 * 40 + 100 = 280,
		/// the same total DrawObjectElement accumulates. includeChildren false gives the row height
		/// alone.
		/// </summary>
		private int CalculateHeight(IExportMappingElementContainerElement element, bool includeChildren)
		{
			var elementView = CreateObjectElementView(element);
			var elementHeight = ObjectPainter.CalculateHeight(elementView);

			var entityHeight = 0;
			if (element.ExportEntitySource.EntityId != null)
			{
				var entity = element.ExportEntitySource.EntityId.Resolve<IEntity>(element);
				if (entity != null)
				{
					var entityView = DomainModelHelper.CreateView(entity, null, true);
					entityHeight = ObjectPainter.CalculateHeight(entityView);
				}
			}

			var totalHeight = Math.Max(elementHeight, entityHeight);
			if (includeChildren)
			{
				var entityChildren = element.Children.OfType<IExportMappingElementContainerElement>().ToList();
				totalHeight += entityChildren.Count * OBJECT_PADDING;
				foreach (var element1 in entityChildren)
				{
					totalHeight += CalculateHeight(element1, true);
				}
			}

			return totalHeight;
		}

		/// <summary>
		/// Gives the vertical middle of the element's XML box in canvas coordinates; FocusElement
		/// centers on it.
		/// </summary>
		private int CalculateY(IExportMappingElementContainerElement objectElement)
		{
			return TOP_MARGIN + CalculateHeightUntil(ListUtil.New((IExportMappingElementContainerElement)xmlMapping.RootElement), objectElement);
		}

		/// <summary>
		/// Walks the siblings in order. A sibling before the needle adds its full subtree plus
		/// padding. An ancestor adds only its own row plus padding, then descends. The needle adds
		/// half its XML box. For example: root row 100, first child 50, needle XML 60 gives 140 +
		/// 90 + 30 = 260, and 300 with TOP_MARGIN, which matches the painted position.
		/// </summary>
		private int CalculateHeightUntil(IEnumerable<IExportMappingElementContainerElement> haystack, IExportMappingElementContainerElement needle)
		{
			var height = 0;
			foreach (var xmlElement in haystack)
			{
				if (xmlElement == needle)
				{
					height += (ObjectPainter.CalculateHeight(CreateObjectElementView(xmlElement)) / 2);
					break;
				}
				if (xmlElement.Contains(needle, true))
				{
					height += CalculateHeight(xmlElement, false) + OBJECT_PADDING;
					height += CalculateHeightUntil(xmlElement.Children.OfType<IExportMappingElementContainerElement>(), needle);
					break;
				}
				height += CalculateHeight(xmlElement, true) + OBJECT_PADDING;
			}
			return height;
		}

		/// <summary>
		/// Only domain model changes matter, since entity clones and their heights come from there.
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
		/// Refreshes the clones first so the canvas size reflects current entities.
		/// </summary>
		public override void RebuildContents()
		{
			UpdateEntityCache();
			UpdateCanvasDimensions();
		}

		/// <summary>
		/// Selection highlighting is decided during paint, so any change needs a repaint.
		/// </summary>
		private void SelectionOnChanged()
		{
			this.autoCanvas.ViewPort.Invalidate();
		}

		#region ICanvasEditor Members

		/// <summary>
		/// Attributes and entities are shown through clones, so they are excluded from property
		/// editing here.
		/// </summary>
		public override bool CanEditProperties(object obj)
		{
			return !(obj is Attr || obj is IEntity);
		}

		/// <summary>
		/// Ignores objects outside this mapping, and clears the selection for the mapping itself. A
		/// value element scrolls to its owning object element, which the cast requires to be an
		/// ExportMappingObjectElement.
		/// </summary>
		public override void FocusElement(IDocumentObject obj)
		{
			if (!this.xmlMapping.Contains(obj, true))
			{
				return;
			}
			// select object
			if (obj == this.xmlMapping)
			{
				this.Selection.Clear();
				return;
			}
			if (!(obj is IExportMappingElementContainerElement) && !(obj is ExportMappingValueElement))
			{
				return;
			}
			this.Selection.Set(obj);

			// scroll to object
			IExportMappingElementContainerElement objectElement = obj is IExportMappingElementContainerElement ? 
				(IExportMappingElementContainerElement)obj :  
				(ExportMappingObjectElement)((ExportMappingValueElement)obj).Container;
			var y = this.CalculateY(objectElement);
			this.autoCanvas.CenterOn(new Point(0, y));
		}

		/// <summary>
		/// Allows a move only for a dragged entity over an entity column rectangle. That covers
		/// empty drop zones as well as already mapped entities, which then get replaced.
		/// </summary>
		private void Canvas_DragOver(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.None;
			if (DragDropUtil.GetModelerData<IEntity>(e.Data) == null)
			{
				return;
			}

			var p = new Point(e.X, e.Y);
			foreach (var viewGroup in this.viewGroups)
			{
				if (viewGroup.MetaObjectDropZone.Contains(p))
				{
					e.Effect = DragDropEffects.Move;
					break;
				}
			}
		}

		/// <summary>
		/// Assigns the dropped entity to the first group whose rectangle contains the point, then
		/// repaints.
		/// </summary>
		private void Canvas_DragDrop(object sender, DragEventArgs e)
		{
			var data = DragDropUtil.GetModelerData<IEntity>(e.Data);
			var p = new Point(e.X, e.Y);

			foreach (var viewGroup in this.viewGroups)
			{
				if (viewGroup.MetaObjectDropZone.Contains(p))
				{
					// Select the element to trigger a more up-to-date view
					this.Selection.Set(viewGroup.ContainerExportMappingElement);

					viewGroup.ContainerExportMappingElement.ExportEntitySource.Entity = data;

					this.autoCanvas.ViewPort.Invalidate();
					break;
				}
			}
		}

		/// <summary>
		/// The XSD element selection dialog runs inside one undoable operation; on OK the old
		/// selection is dropped because elements may have changed.
		/// </summary>
		private void btnSelectElements_Click(object sender, EventArgs e)
		{
			UndoManager.Do(xmlMapping, "select XSD elements", delegate
			{
				using (var f = new ExportSelectXsdElementsForm(xmlMapping))
				{
					if (f.ShowDialog() == DialogResult.OK)
					{
						this.Selection.Clear();
						this.autoCanvas.ViewPort.Invalidate();
					}
				}
			});
		}

		/// <summary>
		/// Selects the clicked row when there is one, otherwise the whole box. An empty spot clears
		/// the selection. A right click shows a menu only for named elements or the mapping itself.
		/// </summary>
		private void Canvas_MouseDown(object sender, MouseEventArgs e)
		{
			var itemFindResult = this.FindObjectAt(e.Location);
			if (itemFindResult == null)
			{
				this.Selection.Clear();
			}
			else
			{
				this.Selection.Set(itemFindResult.Item ?? itemFindResult.Object);
			}
			
			if (e.Button == MouseButtons.Right)
			{
				var singleSelection = Selection.GetSingle();
				if (singleSelection is ExportMappingNamedElement || singleSelection is ExportMapping)
				{
					var menu = new SingleUseContextMenuStrip();
					var items = GetContextMenuItems(singleSelection, e);
					menu.Items.AddRange(items.ToArray());

					autoCanvas.ShowContextMenu(menu, e.Location);
				}
			}

			this.autoCanvas.ViewPort.Invalidate();
		}

		/// <summary>
		/// Object elements use their entity source's menu and value elements get the local menu.
		/// Anything else goes to the generic generator.
		/// </summary>
		private List<ToolStripItem> GetContextMenuItems(object singleSelection, MouseEventArgs e)
		{
			{
				var asObjectMappingElement = singleSelection as ExportMappingObjectElement;
				if (asObjectMappingElement != null)
				{
					return asObjectMappingElement.ExportEntitySource.GetContextMenuItems();
				}
			}
			{
				var asValueMappingElement = singleSelection as ExportMappingValueElement;
				if (asValueMappingElement != null)
				{
					return GetExportMappingValueMenuItems(asValueMappingElement);
				}
			}
			return ContextMenuGenerator.Generate(singleSelection, this, e.Location);
		}

		/// <summary>
		/// "Go to attribute" is enabled only when the attribute id resolves. "Go to converter" is
		/// enabled whenever a converter id is set.
		/// </summary>
		private List<ToolStripItem> GetExportMappingValueMenuItems(ExportMappingValueElement mappingElement)
		{
			var menuItems = new List<ToolStripItem>();

			var goToAttribute = "Go to attribute";
			if (mappingElement.AttributeId != null)
			{
				goToAttribute += String.Format(" ({0})", mappingElement.AttributeId);
			}
			ToolStripItem goToAttributeItem = new ToolStripMenuItem(goToAttribute, ImageRegistry.Get(typeof(Attr)), (s, a) =>
			{
				var attr = mappingElement.AttributeId.Resolve<IAttr>(mappingElement);
				DocumentUtil.Edit(attr.GetDocument(), attr);
			});
			goToAttributeItem.Enabled = mappingElement.AttributeId != null && mappingElement.AttributeId.Resolve<IAttr>(mappingElement) != null;
			menuItems.Add(goToAttributeItem);
			menuItems.Add(new ToolStripSeparator());

			var goToConverter = "Go to converter";
			if (mappingElement.ConverterId != null)
			{
				goToConverter += String.Format(" ({0})", mappingElement.ConverterId);
			}
			ToolStripItem goToConverterItem = new ToolStripMenuItem(goToConverter, ImageRegistry.Get(typeof(Microflow)), (s, a) =>
			{
				DocumentUtil.Edit(mappingElement.ConverterId.Resolve<IMicroflow>(mappingElement));
			});
			goToConverterItem.Enabled = mappingElement.ConverterId != null;
			menuItems.Add(goToConverterItem);

			return menuItems;
		}

		/// <summary>
		/// Container elements open the mapping dialog; anything else activates the properties dock.
		/// </summary>
		public override void EditProperties(object obj)
		{
			if (obj is IExportMappingElementContainerElement)
			{
				this.ShowObjectElementPropertiesForm((IExportMappingElementContainerElement) obj);
			}
			else
			{
				ModelerGui.Instance.MainForm.ActivatePropertiesDock();
			}
		}

		/// <summary>
		/// An unmapped element first asks for an entity, and cancelling stops there. The dialog
		/// runs in an undo transaction whose delegate returns whether OK was pressed. Element types
		/// other than object and choice throw.
		/// </summary>
		private void ShowObjectElementPropertiesForm(IExportMappingElementContainerElement containerExportMappingElement)
		{
			var entity = containerExportMappingElement.ExportEntitySource.Entity;
			if (entity == null)
			{
				var result = CommonSelectors.SelectEntity(xmlMapping.GetModule(), null, false);
				if (result.HasValue)
				{
					entity = result.Value;
					containerExportMappingElement.ExportEntitySource.Entity = entity;
				}
				else
				{ 
					return; // User cancelled
				}
			}
				
			string title;

			if (containerExportMappingElement is ExportMappingObjectElement)
			{
				title = String.Format("Map Entity '{0}' to Object Element '{1}'", entity.Name, ((ExportMappingObjectElement) containerExportMappingElement).Name);
			}
			else if (containerExportMappingElement is ExportMappingChoiceElement)
			{
				title = String.Format("Map Entity '{0}' to Choice", entity.Name);
			}
			else
			{
				throw new InvalidOperationException();
			}

			UndoManager.TransactionDo(containerExportMappingElement, "change mapping",
				delegate
				{
					using (FormsForm f = new FormsForm(title, new ExportContainerMappingElementForm(containerExportMappingElement), null))
					{
						return f.ShowDialog() == DialogResult.OK;
					}
				});

			autoCanvas.ViewPort.Invalidate();
		}

		/// <summary>
		/// Uses the views from the last paint, so results match what is on screen.
		/// </summary>
		private ObjectFindResult FindObjectAt(Point location)
		{
			return ObjectPainter.FindObjectAt(location, viewCollection);
		}

		/// <summary>
		/// Links one container element to the entity it displays (null when none) and to its entity
		/// column rectangle, which serves as the drop and double-click target.
		/// </summary>
		private class ViewGroup
		{
			private readonly IExportMappingElementContainerElement containerExportMappingElement;
			private readonly IEntity metaObject;
			private readonly Rectangle metaObjectDropZone;

			public ViewGroup(IExportMappingElementContainerElement containerExportMappingElement, IEntity metaObject, 
				Rectangle metaObjectDropZone)
			{
				this.containerExportMappingElement = containerExportMappingElement;
				this.metaObject = metaObject;
				this.metaObjectDropZone = metaObjectDropZone;
			}

			public IExportMappingElementContainerElement ContainerExportMappingElement
			{
				get { return containerExportMappingElement; }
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
		/// Only the left button counts. An XML box opens its mapping dialog directly; otherwise the
		/// first entity column under the pointer does.
		/// </summary>
		private void Canvas_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
			{
				return;
			}

			ObjectFindResult itemFindResult = this.FindObjectAt(e.Location);
			if (itemFindResult == null)
			{
				return;
			}
			if (itemFindResult.Object is IExportMappingElementContainerElement)
			{
				this.ShowObjectElementPropertiesForm((IExportMappingElementContainerElement) itemFindResult.Object);
				return;
			}
			foreach (var viewGroup in this.viewGroups.Where(viewGroup => viewGroup.MetaObjectDropZone.Contains(e.Location)))
			{
				ShowObjectElementPropertiesForm(viewGroup.ContainerExportMappingElement);
				break;
			}
		}

		#endregion ICanvasEditor Members

		/// <summary>
		/// Offers the entity tree from Trees.Entities for this mapping.
		/// </summary>
		public override List<Node> GetConnectorNodes(ref string disableReason)
		{
			return Trees.Entities(xmlMapping, true, false);
		}

		/// <summary>
		/// Sizes the bitmap with the same calculation as the canvas and paints with the shared
		/// routine. This also replaces viewGroups and viewCollection.
		/// </summary>
		public Image CreateImage()
		{
			var canvasSize = CalculateCanvasSize();
			Image retVal = new Bitmap(canvasSize.Width, canvasSize.Height);
			var g = Graphics.FromImage(retVal);
			g.FillRectangle(Brushes.White, new Rectangle(0, 0, canvasSize.Width, canvasSize.Height));
			DrawXmlMapping(g);
			return retVal;
		}

		private void btnGenerateDomainModel_Click(object sender, EventArgs e)
		{
			xmlMapping.DoGenerateDomainModel();
		}
	}
}
