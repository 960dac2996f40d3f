/*
 * Draws an export mapping as a scrollable diagram and lets the user edit it. Each element of the
 * mapping tree appears as a box on the right, and its mapped entity or a dashed drop zone appears
 * on the left, joined by an arrow. Every paint lays the tree out again from the root and records
 * the hit areas and views it drew. Mouse, drag-and-drop and delete handlers read those records.
 * Entities are drawn from cloned copies kept in a cache, which is rebuilt whenever a domain model
 * changes. Canvas size and scroll positions come from a separate height calculation that follows
 * the same layout rules as painting.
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
using Zenranix.Modeler.Integration.ExportMappings.MappingElements;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.WindowsShell;
using Zenranix.Modeler.Undo;
using Node = Zenranix.Modeler.Utility.Trees.Node;

namespace Zenranix.Modeler.Integration.ExportMappings
{
    public class MappingEditor : TabbedEditorControl, ICreateImage
    {
        /// <summary>
        /// Layout constants in pixels. Columns from left to right: entity or drop zone at
        /// LEFT_MARGIN plus indent, an arrow column ARROW_COLUMN_WIDTH wide, then the mapping
        /// element box. Each tree level shifts both sides right by INDENT.
        /// </summary>
        private const int LEFT_MARGIN = 40;
        private const int ARROW_COLUMN_WIDTH = 120;
        private const int META_OBJECT_WIDTH = 150;
        private const int TOP_MARGIN = 40;
        private const int OBJECT_PADDING = 40;
        private const int XML_OBJECT_WIDTH = 200;
        private const int INDENT = 32;

        /// <summary>
        /// Document being edited. Passed to the base class as well, and used as the undo target for
        /// top-level edits.
        /// </summary>
        private readonly ExportMapping xmlMapping;
        /// <summary>
        /// Layout records from the most recent paint, one per drawn element, in drawing order.
        /// Drag-drop, double-click and delete hit-test against these, so they reflect whatever was
        /// last painted.
        /// </summary>
        private List<ViewGroup> viewGroups;
        /// <summary>
        /// Views of the most recent paint, used by FindObjectAt to map a click to an element, value
        /// item, entity or attribute.
        /// </summary>
        private ObjectViewCollection viewCollection;

        private static readonly Pen dashedPen;
        private static readonly Color objectBgColor;
        private static readonly Image notMappedIcon;
        private static readonly Image converterIcon;

        private IContainer components;
        private ToolStripEx toolStrip;
        private OpenFileDialog openXsdFileDialog;
        private ToolStripButton btnSelectElements;
        private AutoCanvas autoCanvas;

        /// <summary>
        /// Maps each mapping element to a clone of its entity, or to null when it has none.
        /// Painting draws these clones, so entity selection and ViewGroup.MetaObject compare
        /// against the clone instances.
        /// </summary>
        private Dictionary<IMappingElementContainerElement, Entity> entityCache = new Dictionary<IMappingElementContainerElement, Entity>();

        /// <summary>
        /// Shared drawing resources for every editor instance. The dashed pen draws the tree
        /// connector lines and the outline of empty drop zones.
        /// </summary>
        static MappingEditor()
        {
            dashedPen = new Pen(Brushes.Gray);
            objectBgColor = Color.LightGray;
            notMappedIcon = Resources.NotMapped;
            converterIcon = Resources.microflow_nothing_small;
            dashedPen.DashStyle = DashStyle.Dash;
        }

        /// <summary>
        /// Subscribes to project document changes so the entity cache follows domain model edits.
        /// EditorClosed removes that handler. The first RebuildContents fills the cache and sizes
        /// the canvas before any paint.
        /// </summary>
        public MappingEditor(ExportMapping xmlMapping)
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
        }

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
        /// Attributes shown inside entity boxes can be selected for the property grid, but they
        /// cannot be deleted from here.
        /// </summary>
        protected override bool CanDelete()
        {
            // Only objects are selectable; not domain model attributes
            if (Selection.GetFirst() is Attr)
                return false;
            return base.CanDelete();
        }

        /// <summary>
        /// Deleting a selected entity does not touch the domain model. It only clears the entity
        /// source of the mapping element that shows it, inside an undoable step on the mapping.
        /// </summary>
        protected override void Delete()
        {
            if (Selection.GetFirst() is Entity)
                UndoManager.Do(xmlMapping, "delete", () => DeleteEntity((Entity)(object)Selection.GetFirst()));
            else
                base.Delete();
        }

        /// <summary>
        /// Finds the view group whose cached clone is this exact instance. Only the first match is
        /// unmapped, because of the break. The view is invalidated so the drop zone reappears.
        /// </summary>
        private void DeleteEntity(Entity entity)
        {
            foreach (ViewGroup viewGroup in viewGroups.Where(viewGroup => viewGroup.MetaObject == entity))
            {
                ClearSelection();
                viewGroup.ContainerMappingElement.EntitySource.Clear();
                autoCanvas.ViewPort.Invalidate();
                break;
            }
        }

        private void Canvas_Paint(object sender, PaintEventArgs e)
        {
            DrawXmlMapping(e.Graphics);
        }

        /// <summary>
        /// Restarts the hit-test records on every call, including off-screen renders from
        /// CreateImage. arrowX is the left edge of the arrow column: it leaves room for the entity
        /// column at the deepest indent. Example: root → A → B gives treeDepth 3, so arrowX = 40 +
        /// 150 + 2*32 = 254.
        /// </summary>
        private void DrawXmlMapping(Graphics graphics)
        {
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            viewGroups = new List<ViewGroup>();
            viewCollection = new ObjectViewCollection();

            if (xmlMapping.RootElement == null)
                return;

            int treeDepth = 1 + CalculateTreeDepth(xmlMapping.RootElement.GetChildren<IMappingElementContainerElement>());
            int arrowX = LEFT_MARGIN + META_OBJECT_WIDTH + (treeDepth - 1) * INDENT;
            DrawObjectElement(graphics, xmlMapping.RootElement, 0, TOP_MARGIN, arrowX, false, false, false);
        }

        /// <summary>
        /// Counts levels below the given elements; an empty list gives 0. Example: [A] where A has
        /// one leaf child B gives depth([B]) = 1 + 0 = 1, so depth([A]) = 1 + 1 = 2.
        /// </summary>
        private static int CalculateTreeDepth(IEnumerable<IMappingElementContainerElement> objectElements)
        {
            int depth = 0;
            foreach (IMappingElementContainerElement objectElement in objectElements)
            {
                depth = Math.Max(depth, 1 + CalculateTreeDepth(((IMappingElementContainer)objectElement).Children.OfType<IMappingElementContainerElement>()));
            }
            return depth;
        }

        /// <summary>
        /// Lays out one element and, recursively, its subtree, with its top edge at y. Returns the
        /// pixel height the subtree uses. That height is the taller of the element box and the
        /// entity box, plus OBJECT_PADDING and the subtree height for each child. The caller uses
        /// it to stack the next sibling.
        /// </summary>
        private int DrawObjectElement(Graphics graphics, IMappingElementContainerElement objectElement, int indent, int y, int arrowX,
                                      bool hasParent, bool isLastChild, bool isSameElementAsPrevious)
        {
            int x = LEFT_MARGIN + indent;
            Point location = new Point(x, y);
            // The element box sits right of the arrow column and carries the same indent as the
            // entity on the left, so both sides of the tree line up level by level.
            int objectElementX = arrowX + ARROW_COLUMN_WIDTH + indent;

            ObjectView objectElementView = DrawXmlObject(graphics, objectElement, y, objectElementX);
            int xmlObjectHeight = ObjectPainter.CalculateHeight(objectElementView);

            ObjectView entityView;
            Entity entity;
            // The entity rectangle begins with the height of the element box. It grows or shrinks
            // to the entity view's height when a resolved entity is drawn, and it becomes this
            // element's drop zone in the ViewGroup.
            Rectangle entityRectangle = DrawEntityOrDropZone(graphics, objectElement, xmlObjectHeight, location, out entityView, out entity);

            DrawAssociation(graphics, objectElement, location);
            DrawMicroflow(graphics, objectElement, y, x);
            DrawArrow(graphics, y, arrowX, entityRectangle, xmlObjectHeight);

            UpdateViewGroupsAndViewCollection(objectElement, objectElementView, entityView, entity, entityRectangle);

            // Children are stacked below whichever box is taller. Mismatched heights on the two
            // sides therefore never overlap the next row.
            int height = Math.Max(xmlObjectHeight, entityRectangle.Height);
            List<IMappingElementContainerElement> entityChildren = DrawEntityChildren(graphics, objectElement, indent, y, arrowX, hasParent,
                                                                                      isLastChild, isSameElementAsPrevious, objectElementX, ref height);
            DrawDashedLineToFirstChild(graphics, y, objectElementX, entityChildren, xmlObjectHeight, entityRectangle);
            return height;
        }

        private void UpdateViewGroupsAndViewCollection(IMappingElementContainerElement objectElement, ObjectView objectElementView,
                                                       ObjectView entityView, Entity entity, Rectangle entityRectangle)
        {
            viewGroups.Add(new ViewGroup(objectElement, entity, entityRectangle));
            viewCollection.Add(objectElementView);
            if (entityView != null)
                viewCollection.Add(entityView);
        }

        /// <summary>
        /// The child connector's vertical line runs at objectElementX + 8, the same as a child's
        /// lineX (child x + 32 - 24). A child's line starts just under the taller box. When the
        /// entity is taller than the element box, this fills the gap between the element box's
        /// bottom and that start.
        /// </summary>
        private static void DrawDashedLineToFirstChild(Graphics graphics, int y, int objectElementX,
                                                       List<IMappingElementContainerElement> entityChildren, int xmlObjectHeight,
                                                       Rectangle entityRectangle)
        {
            if (entityChildren.Count > 0 && xmlObjectHeight < entityRectangle.Height)
                graphics.DrawLine(dashedPen, objectElementX + 8, y + xmlObjectHeight, objectElementX + 8, y + entityRectangle.Height);
        }

        /// <summary>
        /// Draws each child below the previous one and adds to height as it goes. It then draws
        /// this element's own connector to its parent: a horizontal stub at y+12 and a vertical
        /// line reaching up into the padding above. The vertical line stops at the stub for a last
        /// child and otherwise runs to the subtree bottom, so the parent's line continues through
        /// to later siblings. Returns the child list so the caller can decide on the extra dashed
        /// segment.
        /// </summary>
        private List<IMappingElementContainerElement> DrawEntityChildren(Graphics graphics, IMappingElementContainerElement objectElement,
                                                                         int indent, int y, int arrowX, bool hasParent, bool isLastChild,
                                                                         bool isSameElementAsPrevious, int objectElementX, ref int height)
        {
            List<IMappingElementContainerElement> children = ((IMappingElementContainer)objectElement).Children.OfType<IMappingElementContainerElement>().ToList();
            for (int i = 0; i < children.Count; i++)
            {
                IMappingElementContainerElement child = children[i];
                MappingNamedElement namedChild = child as MappingNamedElement;
                MappingNamedElement previousNamedChild = i > 0 ? children[i - 1] as MappingNamedElement : null;
                // Consecutive named siblings whose paths match when type is ignored are
                // alternatives of one element. The later one gets an "or" label beside its
                // connector.
                bool isSameAsPrevious = namedChild != null && previousNamedChild != null && namedChild.Path.EqualsIgnoreType(previousNamedChild.Path);

                height += OBJECT_PADDING;
                height += DrawObjectElement(graphics, child, indent + INDENT, y + height, arrowX, true, i == children.Count - 1, isSameAsPrevious);
            }

            if (hasParent)
            {
                int lineY = y + 12;
                int lineX = objectElementX - 24;
                graphics.DrawLine(dashedPen, lineX, lineY, objectElementX, lineY);
                int lineBottom = isLastChild ? lineY : y + height;
                graphics.DrawLine(dashedPen, lineX, y - OBJECT_PADDING, lineX, lineBottom);
                graphics.DrawString(objectElement.Occurrence, StyleSheet.smallFont, Brushes.Black, objectElementX + 5, y - 18);
                if (isSameElementAsPrevious)
                    graphics.DrawString("or", StyleSheet.smallFont, Brushes.Black, lineX + 4, y - 4);
            }

            return children;
        }

        /// <summary>
        /// The arrow is centred on the shorter of the two boxes, so it stays within both. It spans
        /// arrowX+20 to arrowX+100, leaving 20 pixels clear on each side.
        /// </summary>
        private static void DrawArrow(Graphics graphics, int y, int arrowX, Rectangle entityRectangle, int xmlObjectHeight)
        {
            int arrowY = y + Math.Min(xmlObjectHeight, entityRectangle.Height) / 2;
            ArrowPainter.DrawArrow(graphics, new Point(arrowX + 20, arrowY), new Point(arrowX + ARROW_COLUMN_WIDTH - 20, arrowY));
        }

        /// <summary>
        /// An element with no entity id gets a dashed drop zone. Otherwise its entity comes from
        /// the clone cache. A missing key rebuilds the whole cache once and reads again. This
        /// covers elements added after the last rebuild.
        /// </summary>
        private Rectangle DrawEntityOrDropZone(Graphics graphics, IMappingElementContainerElement objectElement, int xmlObjectHeight,
                                               Point location, out ObjectView entityView, out Entity entity)
        {
            Rectangle entityRectangle = new Rectangle(location, new Size(META_OBJECT_WIDTH, xmlObjectHeight));
            entityView = null;
            entity = null;

            if (objectElement.EntitySource.EntityId == null)
            {
                DrawEntityDropZone(graphics, objectElement, entityRectangle);
            }
            else
            {
                try
                {
                    entity = entityCache[objectElement];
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

        private ObjectView DrawXmlObject(Graphics graphics, IMappingElementContainer objectElement, int y, int objectElementX)
        {
            ObjectView view = CreateObjectElementView(objectElement);
            view.Location = new Point(objectElementX, y);
            ObjectPainter.DrawObject(graphics, view);
            return view;
        }

        /// <summary>
        /// Shows the microflow that obtains the objects, if one is set, with its icon placed above
        /// the element's row at the entity column's x.
        /// </summary>
        private static void DrawMicroflow(Graphics graphics, IMappingElementContainerElement objectElement, int y, int x)
        {
            if (objectElement.EntitySource.ObtainObjectsMicroflowCall != null &&
                objectElement.EntitySource.ObtainObjectsMicroflowCall.MicroflowId != null)
            {
                Image image = ImageRegistry.Get(typeof(Microflow));
                graphics.DrawImage(image, x + 8, y - 20);
                graphics.DrawString(objectElement.EntitySource.ObtainObjectsMicroflowCall.MicroflowId.Name, StyleSheet.smallFont,
                                    StyleSheet.normalTextBrush, x + 30, y - 18);
            }
        }

        /// <summary>
        /// Shows the association name at the same position as the microflow label. An element with
        /// both an association and a microflow draws them over each other.
        /// </summary>
        private static void DrawAssociation(Graphics graphics, IMappingElementContainerElement objectElement, Point location)
        {
            if (objectElement.EntitySource.AssociationId != null)
            {
                Image image = ImageRegistry.Get(typeof(AbstractAssociation));
                graphics.DrawImage(image, location.X + 8, location.Y - 20);
                graphics.DrawString(objectElement.EntitySource.AssociationId.Name, StyleSheet.smallFont,
                                    StyleSheet.normalTextBrush, location.X + 30, location.Y - 18);
            }
        }

        /// <summary>
        /// When an id is set but no entity is cached, the id is drawn with a trailing "?" and the
        /// rectangle keeps the element box height. Otherwise the rectangle takes the entity view's
        /// height, which also changes the drop zone recorded for this element.
        /// </summary>
        private ObjectView DrawEntity(Graphics graphics, IMappingElementContainerElement objectElement, ref Rectangle entityRectangle, Entity entity)
        {
            ObjectView entityView = null;
            if (entity == null)
            {
                graphics.DrawString(objectElement.EntitySource.EntityId + "?", StyleSheet.smallFont, StyleSheet.normalTextBrush,
                                    new Point(entityRectangle.X, entityRectangle.Y));
            }
            else
            {
                entityView = DomainModelHelper.CreateView(entity, Selection, true);
                entityView.Location = entityRectangle.Location;
                entityRectangle.Height = ObjectPainter.CalculateHeight(entityView);
                ObjectPainter.DrawObject(graphics, entityView);
            }
            return entityView;
        }

        private static void DrawEntityDropZone(Graphics graphics, IMappingElementContainerElement objectElement, Rectangle entityRectangle)
        {
            graphics.DrawRectangle(dashedPen, entityRectangle);
            string text = "Drag entity here";
            if (!objectElement.MustBeMapped)
                text = text + Environment.NewLine + "(optional)";
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            graphics.DrawString(text, StyleSheet.evenSmallerFont, StyleSheet.subtleBrush, entityRectangle, format);
        }

        /// <summary>
        /// Builds the right-hand box. Choice elements show only "(Choice)". Object elements show
        /// their name, plus the last path step's type name in brackets when present, and one item
        /// per value element. Any other container type throws. Selection is highlighted only when
        /// exactly one object is selected.
        /// </summary>
        private ObjectView CreateObjectElementView(IMappingElementContainer elementContainer)
        {
            object selected = Selection.IsSingle ? (object)Selection.GetFirst() : null;

            if (elementContainer is MappingChoiceElement)
            {
                return new ObjectView(elementContainer, "(Choice)", XML_OBJECT_WIDTH, Color.White, objectBgColor)
                    {
                        IsSelected = selected == elementContainer
                    };
            }

            if (elementContainer is MappingObjectElement)
            {
                MappingObjectElement objectElement = (MappingObjectElement)elementContainer;
                string caption = objectElement.Name;
                if (!objectElement.Path.LastStep.QualifiedTypeName.IsEmpty)
                    caption = caption + " [" + objectElement.Path.LastStep.QualifiedTypeName.Name + "]";

                ObjectView view = new ObjectView(elementContainer, caption, XML_OBJECT_WIDTH, Color.White, objectBgColor);
                view.IsSelected = selected == elementContainer;

                ObjectItemGroup group = new ObjectItemGroup("ValueElements");
                foreach (MappingValueElement valueElement in objectElement.GetChildren<MappingValueElement>())
                {
                    ObjectItem item = new ObjectItem(valueElement, valueElement.Name + " (" + valueElement.XmlType + ")");
                    item.IsSelected = selected == valueElement;
                    // XML attributes are indented with spaces and italicised so they stand apart
                    // from child value elements.
                    if (valueElement.IsXmlAttribute)
                    {
                        item.Text = "   " + item.Text;
                        item.FontStyle = FontStyle.Italic;
                    }
                    // An unmapped marker takes priority over the converter marker, so an item
                    // never shows both.
                    if (!valueElement.IsEverythingMapped())
                        item.RightImage = notMappedIcon;
                    else if (valueElement.ConverterId != null)
                        item.RightImage = converterIcon;
                    group.Items.Add(item);
                }
                view.Groups.Add(group);
                return view;
            }

            throw new InvalidOperationException();
        }

        /// <summary>
        /// Rebuilds the cache into a new dictionary. The old one is kept only as a source of clones
        /// to reuse, so entries for elements no longer in the tree are dropped.
        /// </summary>
        private void UpdateEntityCache()
        {
            Dictionary<IMappingElementContainerElement, Entity> oldCache = entityCache;
            entityCache = new Dictionary<IMappingElementContainerElement, Entity>();
            if (xmlMapping.RootElement != null)
                UpdateEntityCache((IMappingElementContainerElement)xmlMapping.RootElement, oldCache);
        }

        private void UpdateEntityCache(IEnumerable<IMappingElementContainerElement> elements, Dictionary<IMappingElementContainerElement, Entity> oldCache)
        {
            foreach (IMappingElementContainerElement element in elements)
                UpdateEntityCache(element, oldCache);
        }

        /// <summary>
        /// Children are handled before the element itself. An element without an entity is stored
        /// with a null value, which keeps later lookups from missing. A clone from the old cache
        /// with the same ID is updated in place; otherwise a fresh clone is made. Both happen
        /// through UndoManager.JustDo on the entity's container, and keeping the same instance
        /// preserves reference equality with existing selections.
        /// </summary>
        private void UpdateEntityCache(IMappingElementContainerElement element, Dictionary<IMappingElementContainerElement, Entity> oldCache)
        {
            UpdateEntityCache(((IMappingElementContainer)element).Children.OfType<IMappingElementContainerElement>(), oldCache);

            Entity original = element.EntitySource.Entity;
            if (original == null)
            {
                entityCache[element] = null;
                return;
            }

            Entity clone;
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
        /// Width covers both indented columns at full depth plus the arrow column and a margin on
        /// each side. Example: treeDepth 3 gives 40 + 200 + 64 + 120 + 150 + 64 + 40 = 678. Height
        /// is the full tree height plus top and bottom margins.
        /// </summary>
        private Size CalculateCanvasSize()
        {
            if (xmlMapping.RootElement == null)
                return new Size(10, 10);

            int treeDepth = 1 + CalculateTreeDepth(xmlMapping.RootElement.GetChildren<IMappingElementContainerElement>());
            int width = LEFT_MARGIN + XML_OBJECT_WIDTH + (treeDepth - 1) * INDENT + ARROW_COLUMN_WIDTH + META_OBJECT_WIDTH +
                        (treeDepth - 1) * INDENT + LEFT_MARGIN;
            int height = 2 * TOP_MARGIN + CalculateHeight(xmlMapping.RootElement, true);
            return new Size(width, height);
        }

        /// <summary>
        /// Mirrors DrawObjectElement's height rule without drawing: the taller of the element box
        /// and entity box, plus padding and height per child. It resolves the entity from its id
        /// and not from the cache. An id that does not resolve counts as zero height here, while
        /// painting keeps the element box height.
        /// </summary>
        private int CalculateHeight(IMappingElementContainerElement element, bool includeChildren)
        {
            ObjectView elementView = CreateObjectElementView(element);
            int elementHeight = ObjectPainter.CalculateHeight(elementView);
            int entityHeight = 0;

            if (element.EntitySource.EntityId != null)
            {
                Entity entity = IdentifierUtil.Resolve<Entity>(element.EntitySource.EntityId, element);
                if (entity != null)
                {
                    ObjectView entityView = DomainModelHelper.CreateView(entity, null, true);
                    entityHeight = ObjectPainter.CalculateHeight(entityView);
                }
            }

            int height = Math.Max(elementHeight, entityHeight);
            if (includeChildren)
            {
                List<IMappingElementContainerElement> children = ((IMappingElementContainer)element).Children.OfType<IMappingElementContainerElement>().ToList();
                height += children.Count * OBJECT_PADDING;
                foreach (IMappingElementContainerElement child in children)
                    height += CalculateHeight(child, true);
            }
            return height;
        }

        /// <summary>
        /// Returns the canvas y of the vertical centre of the element's box, for scrolling to it.
        /// </summary>
        private int CalculateY(IMappingElementContainerElement objectElement)
        {
            return TOP_MARGIN + CalculateHeightUntil(ListUtil.New<IMappingElementContainerElement>(new IMappingElementContainerElement[] { xmlMapping.RootElement }), objectElement);
        }

        /// <summary>
        /// Walks siblings in order. A sibling that is not the needle and does not contain it adds
        /// its whole subtree height plus padding. An ancestor adds only its own row plus padding
        /// and then recurses into its children. Reaching the needle adds half its box height.
        /// Example: root row 60, first child subtree 80, needle is the second child with box 50 →
        /// 60+40 + 80+40 + 25 = 245, plus TOP_MARGIN in CalculateY.
        /// </summary>
        private int CalculateHeightUntil(IEnumerable<IMappingElementContainerElement> haystack, IMappingElementContainerElement needle)
        {
            int height = 0;
            foreach (IMappingElementContainerElement element in haystack)
            {
                if (element == needle)
                {
                    height += ObjectPainter.CalculateHeight(CreateObjectElementView(element)) / 2;
                    break;
                }
                if (StorageUtil.Contains(element, needle, true))
                {
                    height += CalculateHeight(element, false) + OBJECT_PADDING;
                    height += CalculateHeightUntil(((IMappingElementContainer)element).Children.OfType<IMappingElementContainerElement>(), needle);
                    break;
                }
                height += CalculateHeight(element, true) + OBJECT_PADDING;
            }
            return height;
        }

        /// <summary>
        /// Only domain model documents matter, because they are the source of the cloned entities
        /// drawn here.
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
        /// Refreshes the entity clones and resizes the canvas. Repainting happens through the
        /// canvas and the invalidations in the handlers.
        /// </summary>
        public override void RebuildContents()
        {
            UpdateEntityCache();
            UpdateCanvasDimensions();
        }

        /// <summary>
        /// Invalidates after the base selection update so highlight changes are painted.
        /// </summary>
        public override void SetSelection<T>(List<T> selection, bool enablePropertyGrid)
        {
            base.SetSelection(selection, enablePropertyGrid);
            autoCanvas.ViewPort.Invalidate();
        }

        /// <summary>
        /// Ignores objects outside this mapping. The mapping itself only clears the selection. A
        /// value element is focused through its parent object element, whose row centre the canvas
        /// scrolls to vertically.
        /// </summary>
        public override void FocusOnObject(object obj, string details)
        {
            if (!StorageUtil.Contains<IStorageObject>(xmlMapping, obj as IStorageObject, true))
                return;

            if (obj == xmlMapping)
            {
                ClearSelection();
                return;
            }

            if (!(obj is IMappingElementContainerElement) && !(obj is MappingValueElement))
                return;

            SetSingleSelection(obj, true);
            IMappingElementContainerElement objectElement = obj as IMappingElementContainerElement ??
                                                            (MappingObjectElement)((MappingValueElement)obj).Container;
            int y = CalculateY(objectElement);
            autoCanvas.CenterOn(new Point(0, y));
        }

        /// <summary>
        /// Only entity drags are accepted, and only while the pointer is over an element's entity
        /// area. That area covers both empty drop zones and already mapped entities, so dropping
        /// onto a mapped entity replaces it.
        /// </summary>
        private void Canvas_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            if (DragDropUtil.GetModelerData<Entity>(e.Data) == null)
                return;

            Point location = new Point(e.X, e.Y);
            foreach (ViewGroup viewGroup in viewGroups)
            {
                if (viewGroup.MetaObjectDropZone.Contains(location))
                {
                    e.Effect = DragDropEffects.Move;
                    break;
                }
            }
        }

        /// <summary>
        /// Assigns the dropped entity to the first element whose recorded entity area contains the
        /// drop point, and selects that element.
        /// </summary>
        private void Canvas_DragDrop(object sender, DragEventArgs e)
        {
            Entity entity = DragDropUtil.GetModelerData<Entity>(e.Data);
            Point location = new Point(e.X, e.Y);
            foreach (ViewGroup viewGroup in viewGroups)
            {
                if (viewGroup.MetaObjectDropZone.Contains(location))
                {
                    SetSingleSelection(viewGroup.ContainerMappingElement, true);
                    viewGroup.ContainerMappingElement.EntitySource.Entity = entity;
                    autoCanvas.ViewPort.Invalidate();
                    break;
                }
            }
        }

        /// <summary>
        /// The selection dialog runs inside an undoable step on the mapping. Selection is cleared
        /// after OK because the element tree may have changed under it.
        /// </summary>
        private void btnSelectElements_Click(object sender, EventArgs e)
        {
            UndoManager.Do(xmlMapping, "select XSD elements", () =>
                {
                    using (SelectXsdElementsForm form = new SelectXsdElementsForm(xmlMapping))
                    {
                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            ClearSelection();
                            autoCanvas.ViewPort.Invalidate();
                        }
                    }
                });
        }

        /// <summary>
        /// A left or right click selects the hit value item if any, otherwise the hit box, and
        /// clears the selection on empty canvas. Entities and their attributes are selected without
        /// enabling the property grid. A context menu is offered only for mapping named elements or
        /// the mapping itself.
        /// </summary>
        private void Canvas_MouseDown(object sender, MouseEventArgs e)
        {
            ObjectFindResult found = FindObjectAt(e.Location);
            if (found == null)
            {
                ClearSelection();
            }
            else
            {
                bool enablePropertyGrid = !(found.Item is Attr) && !(found.Object is Entity);
                SetSingleSelection((object)found.Item ?? found.Object, enablePropertyGrid);
            }

            object selected = Selection.IsSingle ? (object)Selection.GetFirst() : null;
            if (e.Button == MouseButtons.Right)
            {
                if (selected is MappingNamedElement || selected is ExportMapping)
                {
                    SingleUseContextMenuStrip contextMenu = new SingleUseContextMenuStrip();
                    contextMenu.Items.AddRange(ContextMenuGenerator.Generate(selected, this, e.Location).ToArray());
                    autoCanvas.ShowContextMenu(contextMenu, e.Location);
                }
            }

            autoCanvas.ViewPort.Invalidate();
        }

        /// <summary>
        /// Container elements open the mapping dialog. Anything else just brings the properties
        /// dock forward.
        /// </summary>
        public override void EditProperties(object obj)
        {
            if (obj is IMappingElementContainerElement)
            {
                ShowObjectElementPropertiesForm((IMappingElementContainerElement)obj);
                return;
            }
            ModelerGui.Instance.MainForm.ActivatePropertiesDock();
        }

        /// <summary>
        /// With no entity mapped yet, the user picks one from the module first. Cancelling leaves
        /// everything unchanged. A picked entity is assigned before the dialog opens, outside the
        /// transaction below. The dialog then runs in a transaction, and its lambda returns whether
        /// OK was pressed.
        /// </summary>
        private void ShowObjectElementPropertiesForm(IMappingElementContainerElement containerMappingElement)
        {
            Entity entity = containerMappingElement.EntitySource.Entity;
            if (entity == null)
            {
                Option<Entity> selectedEntity = CommonSelectors.SelectEntity(xmlMapping.GetModule(), null, false);
                if (!selectedEntity.HasValue)
                    return;
                entity = selectedEntity.Value;
                containerMappingElement.EntitySource.Entity = entity;
            }

            string title;
            if (containerMappingElement is MappingObjectElement)
                title = string.Format("Map Entity '{0}' to Object Element '{1}'", entity.Name, ((MappingObjectElement)containerMappingElement).Name);
            else if (containerMappingElement is MappingChoiceElement)
                title = string.Format("Map Entity '{0}' to Choice", entity.Name);
            else
                throw new InvalidOperationException();

            UndoManager.TransactionDo(containerMappingElement, "change mapping", () =>
                {
                    using (FormsForm form = new FormsForm(title, new ContainerMappingElementForm(containerMappingElement), null))
                    {
                        return form.ShowDialog() == DialogResult.OK;
                    }
                });
            autoCanvas.ViewPort.Invalidate();
        }

        private ObjectFindResult FindObjectAt(Point location)
        {
            return ObjectPainter.FindObjectAt(location, viewCollection);
        }

        /// <summary>
        /// Double-clicking an element box opens its mapping dialog directly. Otherwise a hit inside
        /// an entity area, such as an entity or attribute, opens the dialog of the element that
        /// area belongs to, first match only.
        /// </summary>
        private void Canvas_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            ObjectFindResult found = FindObjectAt(e.Location);
            if (found == null)
                return;

            if (found.Object is IMappingElementContainerElement)
            {
                ShowObjectElementPropertiesForm((IMappingElementContainerElement)found.Object);
                return;
            }

            foreach (ViewGroup viewGroup in viewGroups.Where(viewGroup => viewGroup.MetaObjectDropZone.Contains(e.Location)))
            {
                ShowObjectElementPropertiesForm(viewGroup.ContainerMappingElement);
                break;
            }
        }

        /// <summary>
        /// Offers the entity tree for this mapping as the source of drag-and-drop connections.
        /// </summary>
        public override List<Node> GetConnectorNodes(ref string disableReason)
        {
            return Projects.Trees.Entities(xmlMapping, true, false);
        }

        /// <summary>
        /// Renders the whole diagram at full canvas size on a white bitmap. DrawXmlMapping also
        /// replaces the hit-test records with this render's layout, which matches the on-screen
        /// layout apart from scrolling.
        /// </summary>
        public Image CreateImage()
        {
            Size size = CalculateCanvasSize();
            Image image = new Bitmap(size.Width, size.Height);
            Graphics graphics = Graphics.FromImage(image);
            graphics.FillRectangle(Brushes.White, new Rectangle(0, 0, size.Width, size.Height));
            DrawXmlMapping(graphics);
            return image;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar with its single button that selects XSD elements, the XSD open dialog
        /// and the drawing canvas. The canvas is docked to fill and accepts drops.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip = new ToolStripEx();
            this.btnSelectElements = new ToolStripButton();
            this.openXsdFileDialog = new OpenFileDialog();
            this.autoCanvas = new AutoCanvas();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            //
            // toolStrip
            //
            this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new ToolStripItem[] { this.btnSelectElements });
            this.toolStrip.Location = new Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new Size(641, 25);
            this.toolStrip.TabIndex = 0;
            this.toolStrip.Text = "toolStrip1";
            //
            // btnSelectElements
            //
            this.btnSelectElements.Image = Resources.XsdFile;
            this.btnSelectElements.ImageTransparentColor = Color.Magenta;
            this.btnSelectElements.Name = "btnSelectElements";
            this.btnSelectElements.Size = new Size(118, 22);
            this.btnSelectElements.Text = "Select elements...";
            this.btnSelectElements.Click += new EventHandler(this.btnSelectElements_Click);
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
            this.autoCanvas.Dock = DockStyle.Fill;
            this.autoCanvas.Location = new Point(0, 25);
            this.autoCanvas.Name = "autoCanvas";
            this.autoCanvas.Size = new Size(641, 323);
            this.autoCanvas.TabIndex = 1;
            //
            // MappingEditor
            //
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.autoCanvas);
            this.Controls.Add(this.toolStrip);
            this.Name = "MappingEditor";
            this.Size = new Size(641, 348);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Immutable record of one element as drawn in the last paint: the element, its cached
        /// entity clone (or null) and the rectangle used as its entity area for drag-drop and
        /// double-click.
        /// </summary>
        private sealed class ViewGroup
        {
            private readonly IMappingElementContainerElement containerMappingElement;
            private readonly Entity metaObject;
            private readonly Rectangle metaObjectDropZone;

            public ViewGroup(IMappingElementContainerElement containerMappingElement, Entity metaObject,
                             Rectangle metaObjectDropZone)
            {
                this.containerMappingElement = containerMappingElement;
                this.metaObject = metaObject;
                this.metaObjectDropZone = metaObjectDropZone;
            }

            public IMappingElementContainerElement ContainerMappingElement
            {
                get { return containerMappingElement; }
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
    }
}
