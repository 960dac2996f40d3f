/*
 * Renders a mapping document as a two-column diagram: XML object boxes on one side, mapped entity
 * boxes on the other, arrows between, and nested children indented under their parent with dashed
 * tree lines. Import mappings put the XML side left and entities right; export mappings swap them.
 * Drawing rebuilds the canvas's view groups and view collection, so what the canvas can hit-test
 * reflects the last draw. Entities are drawn from a cache of clones that UpdateEntityCache
 * refreshes, while CalculateCanvasSize, CalculateHeight and CalculateY redo the same vertical
 * layout without drawing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
	public class MappingDrawer : ICreateImage 
	{
		private readonly MappingCanvas mappingCanvas;
		private readonly MappingDocument mappingDocument;
		private readonly bool isImport;
		
		/// <summary>
		/// Maps each mapping element to a clone of its entity, or to null when it has none;
		/// replaced as a whole by UpdateEntityCache and read while drawing.
		/// </summary>
		private Dictionary<IObjectMappingElement, IEntity> entityCache = new Dictionary<IObjectMappingElement, IEntity>();
		
		private const int LEFT_MARGIN = 40;
		private const int ARROW_COLUMN_WIDTH = 120;
		private const int ENTITY_WIDTH = 150;
		private const int TOP_MARGIN = 40;
		private const int OBJECT_PADDING = 40;
		private const int XML_OBJECT_WIDTH = 200;
		private const int INDENT = 32;
		
		/// <summary>
		/// Static and shared by every drawer; each constructor call sets the dash style again.
		/// </summary>
		private static readonly Pen dashedPen = new Pen(Brushes.Gray);
		static readonly Color objectBgColor = Color.LightGray;
		
		private static readonly Image createIcon = Resources.entity_create_change;
		private static readonly Image findIcon = Resources.Find;
		private static readonly Image customIcon = Resources.microflow;
		private static readonly Image notMappedIcon = Resources.NotMapped;
		private static readonly Image isKeyIcon = Resources.key_small;
		private static readonly Image usedAsArgumentIcon = Resources.ParameterSmall;
		private static readonly Image converterIcon = Resources.microflow_nothing_small;
		private static readonly Image converterAndIsKeyIcon = Resources.microflow_key_small;
		private static readonly Image converterAndUsedAsArgumentIcon = Resources.microflow_parameter_small;
		
		
		public MappingDrawer(MappingCanvas mappingCanvas, MappingDocument mappingDocument)
		{
			this.mappingCanvas = mappingCanvas;
			this.mappingDocument = mappingDocument;
			this.isImport = mappingDocument.IsImport;

			dashedPen.DashStyle = DashStyle.Dash;
		}
		
		public Image CreateImage()
		{
			var size = CalculateCanvasSize();
			// The bitmap size comes from CalculateCanvasSize, which uses the same spacing
			// constants as the drawing code.
			Image image = new Bitmap(size.Width, size.Height);
			Graphics graphics = Graphics.FromImage(image);
			graphics.FillRectangle(Brushes.White, new Rectangle(0, 0, size.Width, size.Height));
			
			DrawXmlMapping(graphics);
			
			return image;
		}

		public void DrawXmlMapping(Graphics graphics)
		{
			graphics.SmoothingMode = SmoothingMode.AntiAlias;
			
			// For import one level is added. Example: one root with one child gives depth 2,
			// import makes it 3, so totalWidth = 40 + 200 + 2 * 32 = 304; export gives 40 + 150 +
			// 32 = 222.
			var treeDepth = CalculateTreeDepth(mappingDocument.RootMappingElements);

			if (isImport)
				treeDepth++;
			
			int xmlObjectWidth = isImport ? XML_OBJECT_WIDTH : ENTITY_WIDTH;
			// totalWidth is passed on as arrowX: the arrow column starts just right of the
			// deepest-indented left-hand box.
			var totalWidth = LEFT_MARGIN + xmlObjectWidth + ((treeDepth - 1) * INDENT);
			
			int y = TOP_MARGIN;
			
			// Fresh lists on every draw, filled by DrawObjectMappingElement, so entries from an
			// earlier draw never linger.
			mappingCanvas.viewGroups = new List<MappingViewGroup>();
			mappingCanvas.viewCollection = new ObjectViewCollection();
			
			// Each root advances y by the full height of its subtree plus OBJECT_PADDING.
			foreach (var objectMappingElement in mappingDocument.RootMappingElements) 
				y += OBJECT_PADDING + DrawObjectMappingElement(graphics, objectMappingElement, 0 , y, totalWidth, false, false, false);
		}

		/// <summary>
		/// Counts levels: an empty list gives 0, a single element without children gives 1.
		/// </summary>
		private int CalculateTreeDepth(IEnumerable<IObjectMappingElement> objectMappingElements)
		{
			var maxChildDepth = 0;
			foreach (var element in objectMappingElements)
				maxChildDepth = Math.Max(maxChildDepth, 1 + CalculateTreeDepth(element.ObjectChildren));
			return maxChildDepth;
		}

		/// <summary>
		/// Draws one element and its subtree starting at y and returns the height they use. The
		/// left box sits at LEFT_MARGIN + indent and the right box at arrowX + ARROW_COLUMN_WIDTH +
		/// indent.
		/// </summary>
		private int DrawObjectMappingElement(Graphics graphics, IObjectMappingElement objectMappingElement, int indent, int y, int arrowX, bool hasParent, bool isLastChild, bool isSameElementAsPrevious)
		{
			int xmlObjectX = LEFT_MARGIN + indent + 0;
			
			ObjectView xmlObjectView = CreateXmlObjectView(objectMappingElement);
			
			int objectX = (isImport ? xmlObjectX : arrowX + ARROW_COLUMN_WIDTH + indent);
			xmlObjectView.Location = new Point(objectX, y);
			ObjectPainter.DrawObject(graphics, xmlObjectView);
			
			int xmlObjectHeight = ObjectPainter.CalculateHeight(xmlObjectView);

			int entityX = (isImport ? arrowX + ARROW_COLUMN_WIDTH + indent : xmlObjectX);
			// The drop zone starts as tall as the XML box; it becomes the entity box's height when
			// an entity is drawn.
			var entityDropZone = new Rectangle(entityX, y, ENTITY_WIDTH, xmlObjectHeight);
			
			ObjectView entityView = null;
			IEntity entity = null;

			if (objectMappingElement.EntityId == null) {
				graphics.DrawRectangle(dashedPen, entityDropZone);
				var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
				var text = "Drag entity here";
				if (objectMappingElement.IsOptional)
					text += Environment.NewLine + "(optional)";
				graphics.DrawString(text, StyleSheet.evenSmallerFont, StyleSheet.subtleBrush, entityDropZone, sf);
			} else {
				// A cache miss rebuilds the whole cache and looks up again; if the element is
				// still missing, the second lookup throws KeyNotFoundException.
				try {
					entity = entityCache[objectMappingElement];
				} catch (KeyNotFoundException) {
					// The cache was not updated yet, force update and try again:
					UpdateEntityCache();
					entity = entityCache[objectMappingElement];
				}
				// A null cache entry means the element has an entity id but no entity, so the id
				// is drawn with a question mark.
				if (entity == null) {
					graphics.DrawString(objectMappingElement.EntityId + "?", StyleSheet.smallFont, StyleSheet.normalTextBrush, new Point(entityX, y));
				} else {
					entityView = entity.CreateView(mappingCanvas.selection, true);
					entityView.Location = entityDropZone.Location;
					entityDropZone.Height = ObjectPainter.CalculateHeight(entityView);
					ObjectPainter.DrawObject(graphics, entityView);
				}
			}
			
			if(objectMappingElement.AssociationId != null) {
				var associationImage = ImageRegistry.Get(typeof(AbstractAssociation));
				// Association and microflow labels go 20 pixels above the boxes, inside the
				// padding gap left by the caller.
				graphics.DrawImage(associationImage, entityX + 8, y - 20);
				graphics.DrawString(objectMappingElement.AssociationId.Name, StyleSheet.smallFont, 
				                    StyleSheet.normalTextBrush, entityX + 30, y - 18);
			}

			if(objectMappingElement.MappingMicroflowCall != null && objectMappingElement.MappingMicroflowCall.MicroflowId != null) {
				var microflowImage = ImageRegistry.Get(typeof(Microflow));
				graphics.DrawImage(microflowImage, xmlObjectX + 8, y - 20);
				graphics.DrawString(objectMappingElement.MappingMicroflowCall.MicroflowId.Name, StyleSheet.smallFont, 
				                    StyleSheet.normalTextBrush, xmlObjectX + 30, y - 18);
			}
			
			// The arrow sits at mid-height of the shorter box. Example: XML box 60 high and entity
			// box 100 high put it at y + 30, inset 20 pixels from each side of the arrow column.
			int middle = y + Math.Min(xmlObjectHeight, entityDropZone.Height) / 2;
			ArrowPainter.DrawArrow(graphics, new Point(arrowX + 20, middle), new Point(arrowX + ARROW_COLUMN_WIDTH - 20, middle));

			// The drop zone is recorded with the element and its cached entity.
			mappingCanvas.viewGroups.Add(new MappingViewGroup(objectMappingElement, entity, entityDropZone));
			mappingCanvas.viewCollection.Add(xmlObjectView);
			if (entityView != null)
				mappingCanvas.viewCollection.Add(entityView);
			
			// Row height before children: the taller of the two boxes.
			int totalHeight = Math.Max(xmlObjectHeight, entityDropZone.Height);
			
			var children = objectMappingElement.ObjectChildren;
			for (int i = 0; i < children.Count; i++) {
				// Consecutive children whose paths match, ignoring type, get an "or" label on the
				// second one.
				bool childIsSameElementAsPrevious = (i > 0 && children[i].Path.EqualsIgnoreType(children[i - 1].Path));
				totalHeight += OBJECT_PADDING;
				// Each child is placed OBJECT_PADDING below what has been drawn so far, and its
				// whole subtree height is added.
				totalHeight += DrawObjectMappingElement(graphics, children[i], indent + INDENT, y + totalHeight, arrowX, true, i == children.Count - 1, childIsSameElementAsPrevious);
			}
			
			// Tree connector: a horizontal stub 12 pixels below the box top, starting 24 pixels to
			// its left; the vertical line starts at the top of the padding gap and stops at the
			// stub for the last child, or else runs to the bottom of this subtree to reach the
			// next sibling.
			if (hasParent) {
				int horizontalLineY = y + 12;
				int verticalLineX = objectX - 24;
				graphics.DrawLine(dashedPen, verticalLineX, horizontalLineY, objectX, horizontalLineY);
				int verticalLineEndY = isLastChild ? horizontalLineY : y + totalHeight;
				graphics.DrawLine(dashedPen, verticalLineX, y - OBJECT_PADDING, verticalLineX, verticalLineEndY);
				graphics.DrawString(objectMappingElement.Occurrence, StyleSheet.smallFont, Brushes.Black, objectX + 5, y - 18);
				if(isSameElementAsPrevious)
					graphics.DrawString("or", StyleSheet.smallFont, Brushes.Black, verticalLineX + 4, y - 4);
			}
			
			// When the entity box is taller than the XML box and there are children, a dashed line
			// bridges the gap below the XML box.
			if (children.Count > 0 && xmlObjectHeight < entityDropZone.Height)
				graphics.DrawLine(dashedPen, objectX + 8, y + xmlObjectHeight, objectX + 8, y + entityDropZone.Height);

			return totalHeight;
		}
		
		/// <summary>
		/// Builds the XML box: a title, a right-hand icon from the object handling, and one item
		/// per value child, with selection taken from the canvas.
		/// </summary>
		private ObjectView CreateXmlObjectView(IObjectMappingElement objectMappingElement)
		{
			var selectedElement = mappingCanvas.selection.GetSingle();
			
			string text = GetNameAndType(objectMappingElement);
			if (!isImport && objectMappingElement.ElementType == ElementType.Choice)
				text = "(Choice)";

			var objectView = new ObjectView(objectMappingElement, text, XML_OBJECT_WIDTH, Color.White, objectBgColor) { IsSelected = selectedElement == objectMappingElement };
			
			// Create and Find have their own icons; any other handling gets the microflow icon.
			switch(objectMappingElement.ObjectHandling) {
				case ObjectHandlingEnum.Create:
					objectView.RightImage = createIcon;
					break;
				case ObjectHandlingEnum.Find:
					objectView.RightImage = findIcon;
					break;
				default:
					objectView.RightImage = customIcon;
					break;
			}
			
			var list = new ObjectItemGroup("ValueElements");
			foreach (var valueElement in objectMappingElement.ValueChildren) {
				var valueElementItem = new ObjectItem(valueElement, string.Format("{0} ({1})", valueElement.Name, valueElement.XmlType)) { IsSelected = selectedElement == valueElement };
				// Attributes are indented by three spaces and set in italics.
				if (valueElement.IsXmlAttribute) {
					valueElementItem.Text = string.Format("   {0}", valueElementItem.Text);
					valueElementItem.FontStyle = FontStyle.Italic;
				}
				// Icon priority: unmapped first, then converter or not, then key before microflow
				// argument; a mapped value without converter that is neither key nor argument gets
				// no icon.
				if (!valueElement.IsMapped())
					valueElementItem.RightImage = notMappedIcon;
				else {
					if (valueElement.ConverterId == null) {
						if (valueElement.IsKey)
							valueElementItem.RightImage = isKeyIcon;
						else if (valueElement.IsMicroflowArgument)
							valueElementItem.RightImage = usedAsArgumentIcon;
					} else {
						if (valueElement.IsKey)
							valueElementItem.RightImage = converterAndIsKeyIcon;
						else if (valueElement.IsMicroflowArgument)
							valueElementItem.RightImage = converterAndUsedAsArgumentIcon;
						else
							valueElementItem.RightImage = converterIcon;
					}
				}
				list.Items.Add(valueElementItem);
			}
			objectView.Groups.Add(list);

			return objectView;
		}

		private string GetNameAndType(IObjectMappingElement objectMappingElement)
		{
			var text = objectMappingElement.Name;
			if (!string.IsNullOrEmpty(objectMappingElement.TypeName))
				text += string.Format(" [{0}]", objectMappingElement.TypeName);
			return text;
		}

		/// <summary>
		/// The old dictionary is kept so that clones of unchanged entities can be reused instead of
		/// recreated.
		/// </summary>
		public void UpdateEntityCache() {
			var oldCache = entityCache;
			entityCache = new Dictionary<IObjectMappingElement, IEntity>();
			UpdateEntityCache(mappingDocument.RootMappingElements, oldCache);
		}

		// Use recursion to go through the elements. Method below does each individual element.
		private void UpdateEntityCache(IEnumerable<IObjectMappingElement> objectMappingElements, Dictionary<IObjectMappingElement, IEntity> oldCache) {
			// Import visits each element before its children; export visits children first through
			// the per-element overload. Both reach every element once.
			foreach (var objectMappingElement in objectMappingElements) {
				UpdateEntityCache(objectMappingElement, oldCache);
				if (isImport)
					UpdateEntityCache(objectMappingElement.ObjectChildren, oldCache);
			}
		}

		private void UpdateEntityCache(IObjectMappingElement objectMappingElement, Dictionary<IObjectMappingElement, IEntity> oldCache) {
			
			if (!isImport)
				UpdateEntityCache(objectMappingElement.ObjectChildren, oldCache);
			
			var original = objectMappingElement.Entity;
			if (original == null) {
				// There is no entity associated, so clone = null
				entityCache[objectMappingElement] = null;
				return;
			}
			
			IEntity clone;
			// TryGetValue leaves clone null when the element had no entry.
			oldCache.TryGetValue(objectMappingElement, out clone);
			
			// For the same entity id, the original's state is copied into the existing clone;
			// otherwise a new clone is made. Both happen inside the container's JustDo call.
			original.Container.JustDo(() => {
				if (clone != null && clone.ID == original.ID) {
					// Same entity, check for changes in the entity
					Replicator.CopyTo(original, clone);
				} else {
					// Different entity: do a full clone
					clone = Replicator.MakeClone(original, original.Container);
				}
			});
			// Set entity with possibly new clone:
			entityCache[objectMappingElement] = clone;
		}
		
		/// <summary>
		/// Width holds two margins, both box widths, the arrow column and two indents per extra
		/// level. Example: depth 2 gives 80 + 200 + 150 + 120 + 32 + 32 = 614.
		/// </summary>
		public Size CalculateCanvasSize()
		{
			var treeDepth = CalculateTreeDepth(mappingDocument.RootMappingElements);
			
			int n = LEFT_MARGIN * 2 + XML_OBJECT_WIDTH + ENTITY_WIDTH + ARROW_COLUMN_WIDTH;
			n += (treeDepth - 1) * INDENT;
			n += (treeDepth - 1) * INDENT;
			var width = n;
			
			// Padding only goes between roots; with no roots this is 80 - 40 = 40.
			int height = TOP_MARGIN * 2 + (mappingDocument.RootMappingElements.Count - 1) * OBJECT_PADDING;
			foreach (var objectMappingElement in mappingDocument.RootMappingElements)
				height += CalculateHeight(objectMappingElement, true);

			return new Size(width, height);
		}
		
		/// <summary>
		/// Unlike drawing, this reads the element's own Entity rather than the cached clone, and
		/// builds its view with no selection.
		/// </summary>
		private int CalculateHeight(IObjectMappingElement objectMappingElement, bool includeChildren) {
			var xmlObjectView = CreateXmlObjectView(objectMappingElement);
			int xmlObjectHeight = ObjectPainter.CalculateHeight(xmlObjectView);

			int entityHeight = 0;
			if (objectMappingElement.Entity != null) {
				var entity = objectMappingElement.Entity;
				if (entity != null) {
					var view = entity.CreateView(null, true);
					entityHeight = ObjectPainter.CalculateHeight(view);
				}
			}
			
			var height = Math.Max(xmlObjectHeight, entityHeight);
			if (includeChildren) {
				var children = objectMappingElement.ObjectChildren;
				height += children.Count * OBJECT_PADDING;
					// For every child, there will be 'OBJECT_PADDING' offset (it doesn't matter where you draw it, just always add it)
				foreach (var child in children)
					height += CalculateHeight(child, true);
			}
			
			return height;
		}

		/// <summary>
		/// Sums the heights above the target: whole subtrees plus padding for siblings before it,
		/// and only the row plus padding for its ancestor, then it descends. The target adds half
		/// its XML box height, so the result points at the box's middle. If the target is never
		/// found, every subtree is counted.
		/// </summary>
		private int CalculateHeightUntil(IEnumerable<IObjectMappingElement> objectMappingElements, IObjectMappingElement untilObjectMappingElement)
		{
			int height = 0;
			foreach (var objectMappingElement in objectMappingElements)
			{
				if (objectMappingElement == untilObjectMappingElement)
				{
					height += ObjectPainter.CalculateHeight(CreateXmlObjectView(objectMappingElement)) / 2;
					break;
				}
				if (objectMappingElement.Contains(untilObjectMappingElement, true))
				{
					height += CalculateHeight(objectMappingElement, false) + OBJECT_PADDING;
					height += CalculateHeightUntil(objectMappingElement.ObjectChildren, untilObjectMappingElement);
					break;
				}
				height += CalculateHeight(objectMappingElement, true) + OBJECT_PADDING;
			}
			return height;
		}

		/// <summary>
		/// The vertical middle of the element's XML box in drawing coordinates.
		/// </summary>
		public int CalculateY(IObjectMappingElement objectMappingElement)
		{
			return TOP_MARGIN + CalculateHeightUntil(mappingDocument.RootMappingElements, objectMappingElement);
		}
	}
	
	/// <summary>
	/// Records one drawn element: its mapping element, the cached entity clone or null, and the
	/// drop zone whose height follows the entity box when one was drawn.
	/// </summary>
	public class MappingViewGroup {
		
		private readonly IObjectMappingElement objectMappingElement;
		private readonly IEntity entity;
		private readonly Rectangle entityDropZone;
		
		public MappingViewGroup(IObjectMappingElement objectMappingElement, IEntity entity, Rectangle entityDropZone) {
			this.objectMappingElement = objectMappingElement;
			this.entity = entity;
			this.entityDropZone = entityDropZone;
		}
		
		public IObjectMappingElement ObjectMappingElement { get { return objectMappingElement; } }
		public IEntity Entity { get { return entity; } }
		public Rectangle EntityDropZone { get { return entityDropZone; } }
	}
}
