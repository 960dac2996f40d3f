/*
 * Draws an association whose other end lies in another module. It appears as a horizontal line
 * from the diagram's left edge to the left side of the entity shown here. Several such lines on
 * one entity are spread evenly down its height using their index and count. Editing and deleting
 * happen only where the parent side is shown; from the child side the user gets a message naming
 * the module to open instead. The context menu adds an item that opens the other side's domain
 * model focused on this association.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.DomainModels;
using static Zenranix.Modeler.Utility.Dialogs;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    class CrossAssociationView : AbstractAssociationView<CrossAssociation>
    {
        private readonly Selection selection;
        private readonly IIconManager iconManager;
        private readonly bool parentHere;
        private readonly PointF leftPoint;
        private readonly PointF rightPoint;
    
        public CrossAssociationView([NotNull] CrossAssociation association, [NotNull] Selection selection, [NotNull] EntityView entityView, IIconManager iconManager, bool showAssociationNames, bool parentHere, int index, int count) : base(association, showAssociationNames)
        {
            if (entityView == null)
                throw new ArgumentNullException(nameof(entityView));
            this.selection = selection ?? throw new ArgumentNullException(nameof(selection));
            this.parentHere = parentHere;
            this.iconManager = iconManager;
            // Spreads the lines evenly down the entity. With a height of 90 and a count of 2, the
            // gap is 30, so index 0 sits 30 below the top and index 1 sits 60 below it.
            var gap = entityView.Rectangle.Height / (count + 1);
            var y = entityView.Rectangle.Y + (index + 1) * gap;
            leftPoint = new PointF(0, y);
            rightPoint = new PointF(entityView.Rectangle.X, y);
            // When the parent is here, the parent end touches the entity and the child end lies at
            // x = 0; otherwise the two ends swap.
            parentPoint = parentHere ? rightPoint : leftPoint;
            childPoint = parentHere ? leftPoint : rightPoint;
            parentCardinalityPoint = ComputeCardinalityPoint(parentPoint, childPoint);
            childCardinalityPoint = ComputeCardinalityPoint(childPoint, parentPoint);
        }
    
        protected override PointF GetNameRectangleMiddlePoint() => PercentageOfLineToPoint(parentPoint, childPoint, 50);
    
        public override RectangleF GetBoundingBox(RectangleF _nameRectangle)
        {
            // Unlike the in-module view, there are no connector rectangles to add to the box.
            var bbox = base.GetBoundingBox(_nameRectangle);
            bbox.Union(new RectangleF(parentPoint, childPoint));
            bbox = AddArrowHeadBoundingBox(bbox);
            return bbox;
        }
    
        public void Paint(Drawing.IGraphics graphics, RectangleF visibleRect)
        {
            var selected = selection.Contains(this);
            var nameRectangle = CalculateNameRectangle(Element.Name, graphics, selected);
        
            var bbox = GetBoundingBox(nameRectangle);
            if (!visibleRect.Intersects(bbox))
                return;
        
            DrawAssociation(graphics, selected, false, nameRectangle);
            ProblemHighlight.PaintProblemCounts(graphics, Element, nameRectangle.TopRight, true);
        }
        
        public CrossAssociationView FindView(PointF location)
        {
            // Only the line is hit-tested, within 5 units; clicks on the name rectangle do not
            // select this view.
            var nearLine = DomainModelViewUtil.DistanceToLine(location, leftPoint, rightPoint) < 5;
            return nearLine ? this : null;
        }
    
        public static bool CanEditOrDelete(bool isParentHere, string moduleName, bool isDelete = false)
        {
            // Returns true with no message when the parent side is in this diagram.
            if (isParentHere)
                return true;
            // When the parent is elsewhere, the message names the module passed in and the blocked
            // operation, and false is returned.
            var operation = isDelete ? "delete" : "edit";
            Info($"Please open the domain model of module '{moduleName}' to {operation} this cross-module association.");
            return false;
        }
    
        public override List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
        {
            var items = base.GetExtraContextMenuItems(editor, locationX, locationY);
            var parentModel = Element.Parent.Container;
            // The child entity may be absent, in which case the other side is null and the menu
            // item is shown disabled.
            var childModel = Element.ChildEntity?.Container;
            var otherSideModel = parentHere ? childModel : parentModel;
            var otherSide = parentHere ? Element.ChildId.ToString() : Element.Parent.Identifier.ToString();
            var goToOtherSideItem = new ActionMenuItemModel($"Go to other side ({otherSide})", () => DocumentUtil.Edit(otherSideModel, new FocusInfo(Element, true)), iconManager.GetIcon(typeof(Association)), enabled: otherSideModel != null);
            items.Add(goToOtherSideItem);
            return items;
        }
    
        public override void Delete()
        {
            // The module named in the message is this element's own module.
            var module = Element.GetModule();
            if (CanEditOrDelete(parentHere, module.Name, true))
                Element.Container.DeleteAssociation(Element);
        }
    
        public override void Edit()
        {
            var module = Element.GetModule();
            if (CanEditOrDelete(parentHere, module.Name))
                AbstractAssociationView.EditAssociation(Element, null);
        }
    }
}
