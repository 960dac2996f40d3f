/*
 * Builds and lays out the two-column mapping canvas, with a domain-model entity box on the left
 * and a schema object box on the right for each mapped object, grouped into a tree of view groups.
 * CreateMappingViewGroups rebuilds everything from the mapping document. It clears the group list
 * and the shared ViewCollection, adds a parameter group first for import mappings, and then walks
 * RootMappingElements depth-first, creating a group with its schema and entity views for each
 * element. It finishes by calling AlignMappingViewGroups. Only visible groups are stacked, and
 * SetChildrenVisible, ExpandAllChildren and MakeVisible do not realign, so positions stay as they
 * were until AlignMappingViewGroups runs again. The hit-test methods read ViewCollection and the
 * rectangles from the last alignment.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Zenranix.Modeler.Core.View.DomainModels;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using StyleSheet = Zenranix.Modeler.Core.View.DomainModels.StyleSheet;
using Point = Eto.Drawing.Point;
using DrawingColor = System.Drawing.Color;

namespace Zenranix.Modeler.Integration
{
    // This class calculates the layout of the domain model view of the import/export mapping.
    public class MappingViewCalculator
    {
        private readonly IMappingDocument mappingDocument;
        private readonly bool isImport;
        private static readonly Pen dashedPen = new Pen(Brushes.Gray) { DashStyle = DashStyle.Dash };
        /// <summary>
        /// Border and fill colours for schema object boxes; entity boxes take their colours from
        /// the style sheet instead.
        /// </summary>
        private static readonly DrawingColor objectFgColor = DrawingColor.LightGray;
        private static readonly DrawingColor objectBgColor = DrawingColor.FromArgb(0xEE, 0xEE, 0xEE);
        /// <summary>
        /// Half-size icons shown at the right of schema items to mark unmapped values, keys,
        /// microflow arguments and converters.
        /// </summary>
        private static readonly Image notMappedIcon = Icons.RedLight_Half;
        private static readonly Image isKeyIcon = Icons.KeySolid_Half;
        private static readonly Image usedAsArgumentIcon = Icons.InputObject_Half;
        private static readonly Image converterIcon = Icons.MicroflowSolid_Half;

        /// <summary>
        /// Used both as the y of the first group and as the empty space added below the last group
        /// in CalculateCanvasSize.
        /// </summary>
        public const int TOP_MARGIN = 60;
        const int LEFT_MARGIN = 80;
        const int ARROW_WIDTH = 132;
        const int ARROW_PADDING_X = 64;
        const int ENTITY_WIDTH = 150;
        const int SCHEMA_OBJECT_WIDTH = 150;
        /// <summary>
        /// Offset from the group's indented x, not an absolute x. With indentation 2, x = 80 + 2 *
        /// 40 = 160, so the entity spans 160 to 310 and the schema box spans 570 to 720.
        /// </summary>
        const int SCHEMA_OBJECT_X = 410;
        const int INDENT_X = 40;
        /// <summary>
        /// Vertical gap between consecutive groups; the 20-pixel collapse icon is placed inside
        /// this gap.
        /// </summary>
        const int OBJECT_PADDING_Y = 80;
        const int ENTITY_DROPBOX_HEIGHT = 60;

        /// <summary>
        /// Flat list in pre-order creation order, with the parameter group first for imports. This
        /// order is the top-to-bottom drawing order and also decides which group wins in the hit
        /// tests.
        /// </summary>
        private readonly List<MappingViewGroup> mappingViewGroups;

        public MappingViewCalculator(IMappingDocument mappingDocument)
        {
            this.mappingDocument = mappingDocument;
            // Read once here; CreateParameterViewGroup relies on this cached flag.
            isImport = mappingDocument.IsImport;
            mappingViewGroups = new List<MappingViewGroup>();

            ViewCollection = new ObjectViewCollection();
        }

        private Image SourceImage
        {
            get
            {
                // The first non-null identifier wins in this order, so a document with both a web
                // service and an XML schema gets the web service icon. Returns null when none is
                // set, and the schema box then has no right image.
                if (mappingDocument.ImportedWebServiceId != null) return Icons.ConsumedWebService;
                if (mappingDocument.XmlSchemaId != null) return Icons.XML;
                if (mappingDocument.JsonStructureId != null) return Icons.Json;
                if (mappingDocument.MessageDefinitionId != null) return Icons.MessageDefinition;
                return null;
            }
        }

        public IList<MappingViewGroup> MappingViewGroups
        {
            get { return mappingViewGroups; }
        }

        private IEnumerable<MappingViewGroup> VisibleMappingViewGroups
        {
            // Lazily re-evaluated on each enumeration, so it always reflects the current Visible
            // flags and keeps list order.
            get { return mappingViewGroups.Where(v => v.Visible); }
        }

        public ObjectViewCollection ViewCollection { get; }

        // Align the entity and schema boxes of the visible mapping view groups.
        public void AlignMappingViewGroups()
        {
            // y advances by each group's Height plus OBJECT_PADDING_Y. If the first group is 100
            // pixels high, the second starts at 60 + 80 + 100 = 240.
            int y = TOP_MARGIN;

            foreach (MappingViewGroup mappingViewGroup in VisibleMappingViewGroups)
            {
                int x = LEFT_MARGIN + mappingViewGroup.Indentation * INDENT_X;

                // Align the entity box
                int entityHeight = CalculateEntityHeight(mappingViewGroup);
                // EntityRect and SchemaObjectRect must both be assigned before y advances, because
                // the group's Height is the larger of the two rectangle heights.
                mappingViewGroup.EntityRect = new System.Drawing.Rectangle(x, y, ENTITY_WIDTH, entityHeight);

                // EntityView is null when a group has no entity; the space is still reserved at
                // ENTITY_DROPBOX_HEIGHT.
                if (mappingViewGroup.EntityView != null)
                    mappingViewGroup.EntityView.Location = new Point(mappingViewGroup.EntityRect.Location.X,
                        mappingViewGroup.EntityRect.Location.Y);

                // Align the schema box
                int schemaObjectHeight = CalculateSchemaObjectHeight(mappingViewGroup);
                mappingViewGroup.SchemaObjectRect = new System.Drawing.Rectangle(x + SCHEMA_OBJECT_X, y,
                    SCHEMA_OBJECT_WIDTH, schemaObjectHeight);

                if (mappingViewGroup.SchemaObjectView != null)
                    mappingViewGroup.SchemaObjectView.Location = new Point(
                        mappingViewGroup.SchemaObjectRect.Location.X, mappingViewGroup.SchemaObjectRect.Location.Y);

                // Placed 15 pixels below the schema box and 3 pixels in from its left. It ends 35
                // pixels below the box, which is still inside the 80-pixel gap before the next
                // group.
                mappingViewGroup.CollapseIconRect = new System.Drawing.Rectangle(mappingViewGroup.SchemaObjectRect.X + 3,
                    mappingViewGroup.SchemaObjectRect.Bottom + 15, 20,
                    20);

                y += OBJECT_PADDING_Y + mappingViewGroup.Height;
            }
        }

        /// <summary>
        /// Recursive; each child is visible only if its parent is visible and not collapsed.
        /// Because the parent is updated before recursing, collapsing any ancestor hides its whole
        /// subtree. Collapsed flags are left untouched, so inner collapse states survive
        /// re-expanding.
        /// </summary>
        public void SetChildrenVisible(MappingViewGroup mappingViewGroup)
        {
            foreach (MappingViewGroup child in mappingViewGroup.Children)
            {
                child.Visible = child.Parent.Visible && !child.Parent.Collapsed;
                SetChildrenVisible(child);
            }
        }

        /// <summary>
        /// Applies to all descendants but not to the group passed in, whose own Collapsed and
        /// Visible flags are left unchanged.
        /// </summary>
        public void ExpandAllChildren(MappingViewGroup mappingViewGroup, bool expand)
        {
            foreach (MappingViewGroup child in mappingViewGroup.Children)
            {
                child.Collapsed = !expand;
                child.Visible = expand;

                ExpandAllChildren(child, expand);
            }
        }

        /// <summary>
        /// Does nothing for elements without an object group. Each ancestor, nearest first, is
        /// shown, expanded and has its subtree visibility recomputed. The outermost ancestor is
        /// processed last, so the final pass covers the whole chain.
        /// </summary>
        public void MakeVisible(IObjectMappingElement objectMappingElement)
        {
            MappingViewGroup mappingViewGroup = FindMappingViewGroup(objectMappingElement);
            if (mappingViewGroup == null) return;

            mappingViewGroup.Visible = true;

            for (MappingViewGroup parent = mappingViewGroup.Parent; parent != null; parent = parent.Parent)
            {
                parent.Visible = true;
                parent.Collapsed = false;
                SetChildrenVisible(parent);
            }
        }

        private int CalculateEntityHeight(MappingViewGroup mappingViewGroup)
        {
            // Groups without an entity get a fixed-height drop box.
            if (mappingViewGroup.Entity == null)
                return ENTITY_DROPBOX_HEIGHT;

            return ObjectPainter.CalculateHeight(mappingViewGroup.EntityView);
        }

        private int CalculateSchemaObjectHeight(MappingViewGroup mappingViewGroup)
        {
            // The parameter group has no schema view, so its Height comes from the entity box
            // alone.
            if (mappingViewGroup.SchemaObjectView == null)
                return 0;

            return ObjectPainter.CalculateHeight(mappingViewGroup.SchemaObjectView);
        }

        public void CreateMappingViewGroups()
        {
            // Both collections are cleared together because groups and views are always created as
            // pairs below.
            mappingViewGroups.Clear();
            ViewCollection.Clear();

            CreateParameterViewGroup();
            // The parameter group for an import, or null for an export. In either case the root
            // groups start at indentation 1.
            MappingViewGroup parentViewGroup = mappingViewGroups.FirstOrDefault();

            foreach (IObjectMappingElement childObjectMappingElement in mappingDocument.RootMappingElements)
                CreateObjectMappingViewGroup(childObjectMappingElement, parentViewGroup, 1);

            AlignMappingViewGroups();
        }

        private void CreateObjectMappingViewGroup(IObjectMappingElement objectMappingElement, MappingViewGroup parentViewGroup, int indentation)
        {
            // The group is added to the list before its children so that list order matches
            // pre-order, which alignment uses as vertical order.
            var mappingViewGroup = new ObjectMappingViewGroup(parentViewGroup, objectMappingElement);

            parentViewGroup?.Children.Add(mappingViewGroup);
            mappingViewGroup.Visible = true;
            mappingViewGroup.Indentation = indentation;
            mappingViewGroups.Add(mappingViewGroup);

            CreateSchemaObjectView(mappingViewGroup);
            CreateEntityObjectView(mappingViewGroup);

            // Only groups with object children get a collapse toggle.
            mappingViewGroup.Collapsable = objectMappingElement.ObjectChildren.Any();

            // Create child view groups
            foreach (IObjectMappingElement childObjectMappingElement in objectMappingElement.ObjectChildren)
                CreateObjectMappingViewGroup(childObjectMappingElement, mappingViewGroup, indentation + 1);
        }

        private void CreateParameterViewGroup()
        {
            // Export mappings have no parameter group.
            if (!isImport)
                return;

            var mappingViewGroup = new ParameterMappingViewGroup(mappingDocument) { Visible = true };
            mappingViewGroups.Add(mappingViewGroup);
            UpdateParameterViewGroup(mappingViewGroup);
        }

        /// <summary>
        /// With a parameter entity, the box keeps only one empty item group, so it shows the entity
        /// name without attributes. Without a parameter entity, the view is cleared and alignment
        /// reserves the drop box height.
        /// </summary>
        public void UpdateParameterViewGroup(MappingViewGroup mappingViewGroup)
        {
            if (mappingDocument.ParameterEntity != null)
            {
                mappingViewGroup.EntityView = CreateEntityView(null, mappingDocument.ParameterEntity, true);
                mappingViewGroup.EntityView.Groups.Clear();
                mappingViewGroup.EntityView.Groups.Add(new ObjectItemGroup());
            }
            else
            {
                mappingViewGroup.EntityView = null;
            }
        }

        // Create a schema object view (on the mapping structure).
        public void CreateSchemaObjectView(ObjectMappingViewGroup mappingViewGroup)
        {
            // Get information.
            IObjectMappingElement objectMappingElement = mappingViewGroup.ObjectMappingElement;
            // Value children on a parameter path are left out, so the box lists only schema
            // values.
            string objectName = objectMappingElement.DisplayNameAndType;

            // Add schema object.
            var objectView = new ObjectView(objectMappingElement, objectName, SCHEMA_OBJECT_WIDTH, objectFgColor,
                objectBgColor)
            {
                RightImage = SourceImage
            };
            mappingViewGroup.SchemaObjectView = objectView;
            ViewCollection.Add(objectView);

            // Add mapped elements.
            var itemGroup = new ObjectItemGroup();

            foreach (IValueMappingElement childValueMappingElement in objectMappingElement.ValueChildren.Where(v => !v.Path.IsParameterPath))
            {
                var objectItem = new ObjectItem(childValueMappingElement, childValueMappingElement.DisplayNameAndType);
                // XML attributes are indented three spaces and shown in italics to set them apart
                // from child elements.
                if (childValueMappingElement.IsXmlAttribute)
                {
                    objectItem.Text = "   " + objectItem.Text;
                    objectItem.FontStyle = FontStyle.Italic;
                }

                // Icon choice: an unmapped value shows only the red light. A mapped value without
                // a converter shows the key icon or the argument icon, with key taking precedence,
                // or nothing. With a converter, the converter icon comes first, followed by the
                // key or argument icon if either applies.
                if (!childValueMappingElement.IsMapped())
                {
                    objectItem.RightImages = new List<Image>() { notMappedIcon };
                }
                else if (childValueMappingElement.ConverterId == null)
                {
                    if (childValueMappingElement.IsKey)
                        objectItem.RightImages = new List<Image>() { isKeyIcon };
                    else if (childValueMappingElement.IsMicroflowArgument)
                        objectItem.RightImages = new List<Image>() { usedAsArgumentIcon };
                }
                else
                {
                    if (childValueMappingElement.IsKey)
                        objectItem.RightImages = new List<Image>() { converterIcon, isKeyIcon };
                    else if (childValueMappingElement.IsMicroflowArgument)
                        objectItem.RightImages = new List<Image>() { converterIcon, usedAsArgumentIcon };
                    else
                        objectItem.RightImages = new List<Image>() { converterIcon };
                }

                itemGroup.Items.Add(objectItem);
            }

            objectView.Groups.Add(itemGroup);
        }

        //  Create an entity view (on the domain model).
        public void CreateEntityObjectView(ObjectMappingViewGroup mappingViewGroup)
        {
            // Groups whose element has no entity keep a null EntityView and are drawn as drop
            // boxes.
            IObjectMappingElement objectMappingElement = mappingViewGroup.ObjectMappingElement;
            if(mappingViewGroup.Entity != null)
            {
                mappingViewGroup.EntityView = CreateEntityView(objectMappingElement, mappingViewGroup.Entity, true);
                // Choice and inheritance elements show the entity name only, with their attribute
                // list emptied.
                if(objectMappingElement.IsChoiceOrInheritanceType)
                {
                    mappingViewGroup.EntityView.Groups.Clear();
                    mappingViewGroup.EntityView.Groups.Add(new ObjectItemGroup());
                }
            }
        }

        private ObjectView CreateEntityView(IObjectMappingElement objectMappingElement, IEntity entity,
            bool includeInheritedAttrs = false)
        {
            // The property object is the mapping element, or a ParameterEntity when no element is
            // given.
            var objectView = new ObjectView(CreateEntityPropertyObject(objectMappingElement, entity), entity.Name, ENTITY_WIDTH, GetBorderColor(entity), GetBackgroundColor(entity));
            ViewCollection.Add(objectView);

            // This initial location is overwritten by AlignMappingViewGroups for views attached to
            // groups.
            objectView.Location = (Point)entity.Location;

            // Add entity attributes.
            var itemGroup = new ObjectItemGroup();

            using (IEnumerator<Attr> enumerator = entity.GetAttributes(includeInheritedAttrs, true, false).Cast<Attr>().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    Attr attribute = enumerator.Current;
                    var objectItem = new ObjectItem(CreateAttributePropertyObject(objectMappingElement, attribute),
                        attribute.Name + " (" + Description.Type(attribute.Type, false) + ")");

                    // Attributes not in the entity's own Attributes list, which come in through
                    // includeInheritedAttrs, are drawn in darker grey.
                    if (entity.Attributes.All(a => a != attribute))
                        objectItem.Color = DrawingColor.FromArgb(0x60, 0x60, 0x60);

                    itemGroup.Items.Add(objectItem);
                }
            }

            objectView.Groups.Add(itemGroup);

            return objectView;
        }

        private static DrawingColor GetBorderColor(IEntity entity)
        {
            return GetColor(entity, StyleSheet.EntityRemoteBorderColor, StyleSheet.EntityPersistableBorderColor, StyleSheet.EntityNonPersistableBorderColor);
        }
        
		private static DrawingColor GetBackgroundColor(IEntity entity)
        {
            return GetColor(entity, StyleSheet.EntityRemoteBackgroundColor, StyleSheet.EntityPersistableBackgroundColor, StyleSheet.EntityNonPersistableBackgroundColor);
        }

        private static DrawingColor GetColor(IEntity entity, Eto.Drawing.Color remoteColor, Eto.Drawing.Color persistableColor, Eto.Drawing.Color nonPersistableColor)
        {
            // Remote takes precedence over persistable; the Eto colour is converted to a
            // System.Drawing colour for the painter.
            Eto.Drawing.Color color = entity.IsRemote ? remoteColor : entity.Persistable ? persistableColor : nonPersistableColor;
            return color.ToLegacy();
        }
		
		/// <summary>
		/// The parameter entity has no mapping element, so it is wrapped to give the property grid
		/// something to show.
		/// </summary>
		private object CreateEntityPropertyObject(IObjectMappingElement objectMappingElement, IEntity entity)
        {
            if (objectMappingElement == null)
                return new ParameterEntity(entity);

            return objectMappingElement;
        }

        private object CreateAttributePropertyObject(IObjectMappingElement objectMappingElement, IAttr attribute)
        {
            if (objectMappingElement == null)
                return new UnmappedAttribute(attribute);

            // The first value mapping element with the same attribute identifier wins. If none
            // matches, an UnmappedAttribute tied to this element is returned.
            IValueMappingElement valueMappingElement =
                objectMappingElement.ValueChildren.FirstOrDefault(v => v.AttributeId == attribute.Identifier);
            if (valueMappingElement != null)
                return valueMappingElement;

            return new UnmappedAttribute(attribute, objectMappingElement);
        }

        public Size CalculateCanvasSize()
        {
            // Returns 0 by 0 when nothing is visible.
            if (!VisibleMappingViewGroups.Any())
                return new Size(0, 0);

            MappingViewGroup lastMappingViewGroup = VisibleMappingViewGroups.Last();
            // The height mirrors the top margin below the last visible group; for example, y = 400
            // and Height = 120 give 580. The width is taken over all groups, hidden ones included,
            // using their last aligned rectangles.
            int canvasHeight = lastMappingViewGroup.EntityRect.Y +
                           lastMappingViewGroup.Height + TOP_MARGIN;

            return new Size(MappingViewGroups.Max(v => v.Width), canvasHeight);
        }

        public int CalculateY(IObjectMappingElement objectMappingElement)
        {
            MappingViewGroup mappingViewGroup = FindMappingViewGroup(objectMappingElement);
            if (mappingViewGroup == null)
                return 0;

            // Returns 0 when the element has no group; otherwise it is the group's top from the
            // last alignment.
            return mappingViewGroup.EntityRect.Y;
        }

        public MappingViewGroup FindMappingViewGroup(IObjectMappingElement objectMappingElement)
        {
            // Matches by reference and includes hidden groups.
            return mappingViewGroups.OfType<ObjectMappingViewGroup>().FirstOrDefault(v => v.ObjectMappingElement == objectMappingElement);
        }

        // Find mapping object at current location.
        public IObjectMappingElement FindObjectMappingElementAt(System.Drawing.Point location)
        {
            ObjectFindResult objectFindResult = ObjectPainter.FindObjectAt(location, ViewCollection);
            // When the painter finds nothing, null is returned without checking the entity
            // rectangles.
            if (objectFindResult == null)
                return null;

            var objectMappingElement = objectFindResult.Object as IObjectMappingElement;
            if (objectMappingElement != null)
                return objectMappingElement;

            // A hit on something other than an object mapping element, such as an attribute item,
            // falls back to the visible object group whose entity box contains the point. The
            // parameter group is skipped here.
            foreach (ObjectMappingViewGroup objectMappingViewGroup in VisibleMappingViewGroups.OfType<ObjectMappingViewGroup>())
            {
                if (objectMappingViewGroup.EntityRect.Contains(location))
                    return objectMappingViewGroup.ObjectMappingElement;
            }

            return null;
        }

        public ObjectHandling FindObjectHandlingElementAt(System.Drawing.Point location)
        {
            // Returns null when nothing is hit or the hit object is not an ObjectHandling.
            return ObjectPainter.FindObjectAt(location, ViewCollection)?.Object as ObjectHandling;
        }

        /// <summary>
        /// Returns the first visible group in list order whose entity box contains the point.
        /// </summary>
        public MappingViewGroup FindMappingViewGroupAtEntity(System.Drawing.Point location)
        {
            foreach (MappingViewGroup mappingViewGroup in VisibleMappingViewGroups)
            {
                if (mappingViewGroup.EntityRect.Contains(location))
                    return mappingViewGroup;
            }
            return null;
        }

		/// <summary>
		/// Every visible group has a collapse icon rectangle, so this can return groups that are
		/// not Collapsable.
		/// </summary>
		public MappingViewGroup FindMappingViewGroupAtCollapseIcon(System.Drawing.Point location)
		{
			foreach (MappingViewGroup mappingViewGroup in VisibleMappingViewGroups)
			{
				if (mappingViewGroup.CollapseIconRect.Contains(location))
					return mappingViewGroup;
			}

			return null;
		}

		public ObjectFindResult FindObjectAt(System.Drawing.Point location)
		{
			return ObjectPainter.FindObjectAt(location, ViewCollection);
		}
    }
}
