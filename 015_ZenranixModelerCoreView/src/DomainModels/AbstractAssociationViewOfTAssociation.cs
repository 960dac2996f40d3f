/*
 * Draws an association between two entities as a line or arrow, with cardinality icons near both
 * ends and an optional name box, and computes the bounding box that the drawing covers. Subclasses
 * supply the endpoints through the protected point fields and the name position through
 * GetNameRectangleMiddlePoint. CalculateNameRectangle produces the rectangle that DrawAssociation
 * and GetBoundingBox both take, so callers should pass the same rectangle to both. The class also
 * serves deletion, the property grid, context menu items and identity lookup for the underlying
 * association.
 */
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Drawing;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Theming;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    abstract class AbstractAssociationView<TAssociation> : 
        DomainView<TAssociation>,
        IAbstractAssociationView,
        IDeletable,
        ICustomPropertiesProvider,
        IContextMenu,
        IIdentifiableView
        where TAssociation : AbstractAssociation
    {        
        /// <summary>
        /// M and N are drawn with the same icon, so they differ only in which end they are used
        /// for.
        /// </summary>
        protected enum CardinalityType
        {
            One,
            M,
            N,
            Zero
        }
        private const int TEXT_PADDING = 2;
        private const int ARROW_DEGREES = 70;
        private const int NAME_RECTANGLE_OUTLINE = 2;
        /// <summary>
        /// Distance in pixels from a line end to its cardinality icon, turned into a percentage of
        /// the line length by ComputeCardinalityPoint.
        /// </summary>
        private const int CARDINALITY_OFFSET_IN_PIXELS = 20;
        /// <summary>
        /// When false, the name box is drawn and measured only while the association is selected.
        /// </summary>
        protected readonly bool showAssociationNames;        
        /// <summary>
        /// Read by the drawing and bounding-box methods; this class never assigns these points
        /// itself.
        /// </summary>
        protected PointF parentPoint;
        protected PointF childPoint;
        protected PointF parentCardinalityPoint;
        protected PointF childCardinalityPoint;

        public abstract void Delete();
        protected abstract PointF GetNameRectangleMiddlePoint();


        protected AbstractAssociationView([Zenranix.Common.NotNull] TAssociation association, bool showAssociationNames) : base(association)
        {
            this.showAssociationNames = showAssociationNames;
        }

        public AbstractAssociation AbstractAssociation => Element;

        protected void DrawAssociation(IGraphics graphics, bool isSelected, bool isReadOnly, RectangleF nameRectangle)
        {

            // Order matters: the line goes first so that the cardinality icons and the name box
            // are painted over it.
            DrawLine(graphics, isSelected, isReadOnly);

            DrawCardinalities(graphics, Element, parentCardinalityPoint, childCardinalityPoint);

            if (showAssociationNames | isSelected)
            {
                DrawAssociationName(graphics, nameRectangle);
            }
        }

        private void DrawLine(IGraphics graphics, bool isSelected, bool isReadOnly)
        {
            // Pen priority is selected, then read-only, then remote-to-remote, then normal, so a
            // selected read-only association still shows the selection pen.
            Pen linePen = isSelected ? StyleSheet.SelectedAssociationPen :
                isReadOnly ? StyleSheet.ReadonlyAssociationPen :
                Element.IsRemoteToRemote ? StyleSheet.RemoteAssociationPen :
                StyleSheet.NormalAssociationPen;

            // An association owned by both sides is a plain line with a dot at the child end; any
            // other owner is drawn as an arrow from parent to child.
            if (Element.Owner == AssociationOwner.Both)
            {
                graphics.DrawLine(linePen, parentPoint, childPoint);
                graphics.FillEllipse(StyleSheet.AssociationConnectionPointBrush, new RectangleF(childPoint.X - 3, childPoint.Y - 3, 6, 6));
            }                
            else
            {
                var arrowRenderer = new ArrowRenderer();
                arrowRenderer.SetThetaInDegrees(ARROW_DEGREES);
                arrowRenderer.DrawArrow(graphics, parentPoint, childPoint, linePen, linePen);
            }                       

            // The parent dot is painted after the line or arrow, so it always sits on top.
            graphics.FillEllipse(StyleSheet.AssociationConnectionPointBrush, new RectangleF(parentPoint.X - 3, parentPoint.Y - 3, 6, 6));
        }

        protected static void DrawCardinalities(IGraphics graphics, TAssociation association, PointF parentCardinalityPoint, PointF childCardinalityPoint)
        {
            switch (association.Type)
            {
                case AssociationType.ReferenceSet:
                    DrawCardinality(graphics, parentCardinalityPoint, CardinalityType.N);
                    DrawCardinality(graphics, childCardinalityPoint, CardinalityType.M);
                    break;

                // A reference is always One at the child; the parent end shows One only when both
                // sides own it, otherwise N.
                case AssociationType.Reference:
                    DrawCardinality(graphics, childCardinalityPoint, CardinalityType.One);
                    DrawCardinality(graphics, parentCardinalityPoint, association.Owner == AssociationOwner.Both ? CardinalityType.One : CardinalityType.N);
                    break;

                default:
                    // Any association type other than Reference or ReferenceSet fails here rather
                    // than being drawn without cardinalities.
                    throw new ArgumentOutOfRangeException();
            }
        }

        protected void DrawAssociationName(IGraphics graphics, RectangleF nameRectangle)
        {
            var rect = nameRectangle;
            // Grows the rectangle by 2 pixels on each side; the name background painted later
            // covers the middle, leaving only a 2-pixel coloured rim.
            rect.Inflate(NAME_RECTANGLE_OUTLINE, NAME_RECTANGLE_OUTLINE);

            // DeleteMeIfNoReferences on either side takes precedence over DeleteMeAndReferences;
            // with neither behaviour, no rim is drawn.
            if (Element.DeleteBehavior.ParentDeleteBehavior == DeletingBehavior.DeleteMeIfNoReferences || Element.DeleteBehavior.ChildDeleteBehavior == DeletingBehavior.DeleteMeIfNoReferences)
            {
                graphics.FillRectangle(StyleSheet.AssociationOutlineDeleteNoReferencesBrush, rect);
            }
            else if (Element.DeleteBehavior.ParentDeleteBehavior == DeletingBehavior.DeleteMeAndReferences || Element.DeleteBehavior.ChildDeleteBehavior == DeletingBehavior.DeleteMeAndReferences)
            {
                graphics.FillRectangle(StyleSheet.AssociationOutlineDeleteReferencesBrush, rect);
            }

            graphics.FillRectangle(StyleSheet.AssociationNameBackgroundBrush, nameRectangle);
            graphics.DrawRectangle(StyleSheet.AssociationNameBorderPen, nameRectangle);

            graphics.DrawString(Element.Name, StyleSheet.AssociationFont, StyleSheet.AssociationFontBrush, nameRectangle.X + TEXT_PADDING, nameRectangle.Y + TEXT_PADDING);
        }

        protected static PointF ComputeCardinalityPoint(PointF basePoint, PointF otherSidePoint)
        {
            var distance = basePoint.Distance(otherSidePoint);
            // The result is a percentage of the line length. For example, a distance of 200 gives
            // 20 * 100 / 200 = 10, a point 20 pixels from basePoint; at 60 pixels or less it gives
            // 0, which is basePoint itself.
            var otherTo = distance > 60 ? CARDINALITY_OFFSET_IN_PIXELS * 100f / distance : 0; //if line is smaller than the cardinalities, there is no math possible 
            return PercentageOfLineToPoint(basePoint, otherSidePoint, otherTo);
        }

        protected static void DrawCardinality(IGraphics graphics, PointF middlePoint, CardinalityType type)
        {
            Image icon = type == CardinalityType.M || type == CardinalityType.N ? EtoIcons.Multiple : type == CardinalityType.Zero ? EtoIcons.Zero : EtoIcons.One;
            var rect = RectangleF.FromCenter(middlePoint, StyleSheet.DefaultIconSize);
            graphics.DrawImage(icon, rect);                 
        }

        protected static PointF PercentageOfLineToPoint(PointF start, PointF end, float percentage)
        {
            // Linear interpolation: start (0,0), end (100,50) and percentage 10 give (10,5).
            return new PointF
            {
                X =  start.X +  (end.X-start.X) * percentage/100f,
                Y = start.Y + (end.Y - start.Y) * percentage / 100f
            };
        }

        public bool CanBeDeleted()
        {
            return true;
        }

        public ICustomTypeDescriptor GetCustomProperties()
        {
            return PropertiesControl.GetCustomTypeDescriptor(new AssociationForm(Element, true), Element);
        }

        public virtual List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
        {
            return ProblemHighlight.GetContextMenuItems(Element).ToList();
        }

        public IIdentifiable GetIdentifiable()
        {
            return Element;
        }

        public virtual RectangleF GetBoundingBox(RectangleF nameRectangle) {
            // Covers both cardinality icons at the same size that DrawCardinality uses.
            RectangleF cardinalityBB = RectangleF.FromCenter(parentCardinalityPoint, StyleSheet.DefaultIconSize);
            cardinalityBB.Union(RectangleF.FromCenter(childCardinalityPoint, StyleSheet.DefaultIconSize));

            return nameRectangle.IsEmpty ? cardinalityBB : AddNameBoundingBox(cardinalityBB, nameRectangle);
        }

        RectangleF AddNameBoundingBox(RectangleF boundingBox, RectangleF nameRectangle) {
            boundingBox.Union(nameRectangle);
            // Inflating by the outline width includes the coloured rim drawn around the name box.
            boundingBox.Inflate(NAME_RECTANGLE_OUTLINE, NAME_RECTANGLE_OUTLINE);
            return boundingBox;
        }

        protected RectangleF AddArrowHeadBoundingBox(RectangleF boundingBox) {
            // Only the arrow case adds anything; it uses the same angle as DrawLine, so the box
            // matches the drawn arrowhead.
            if (Element.Owner != AssociationOwner.Both) {
                var arrowRenderer = new ArrowRenderer();
                arrowRenderer.SetThetaInDegrees(ARROW_DEGREES);
                boundingBox.Union(arrowRenderer.CalculateBoundingBox(parentPoint, childPoint));
            }
            return boundingBox;
        }

        internal RectangleF CalculateNameRectangle(string name, IGraphics graphics, bool isSelected)
        {
            PointF middlePoint = GetNameRectangleMiddlePoint();
            
            if (showAssociationNames | isSelected) {
                var nameSize = graphics.MeasureString(name, StyleSheet.AssociationFont);
                // The text is drawn at X + 2, Y + 2, so for text measuring 50 by 12 the box
                // becomes 56 by 16, centred on the middle point.
                nameSize.Width += 3 * TEXT_PADDING;
                nameSize.Height += 2 * TEXT_PADDING;
                return RectangleF.FromCenter(middlePoint, nameSize);
            }
            
            // Hidden names yield a zero-size rectangle at the middle point, which is what
            // GetBoundingBox treats as empty.
            return RectangleF.FromCenter(middlePoint, SizeF.Empty);
        }
    }
}
