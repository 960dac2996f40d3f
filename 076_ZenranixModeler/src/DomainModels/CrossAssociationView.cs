using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Dialogs;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.DomainModels
{
	internal class CrossAssociationView : AbstractAssociationView<CrossAssociation>
	{
		private readonly Selection selection;
		private readonly bool parentHere;
		private readonly Point leftPoint;
		private readonly Point rightPoint;

		public CrossAssociationView([NotNull] CrossAssociation association, [NotNull] Selection selection, bool showAssociationNames,
			[NotNull] EntityView entityView, bool parentHere, int index, int count)
			: base(association, showAssociationNames)
		{
			if (selection == null)
				throw new ArgumentNullException("selection");
			if (entityView == null)
				throw new ArgumentNullException("entityView");
			
			this.selection = selection;
			this.parentHere = parentHere;

			// Spreads the count links evenly over the entity's height. For example, height 120 and
			// count 3 give distance 30, so links sit at Y+30, Y+60 and Y+90. index is expected in
			// 0..count-1.
			int distance = entityView.Rectangle.Height / (count + 1);
			int height = entityView.Rectangle.Y + (index + 1) * distance;

			// The link is a horizontal line from x = 0 to the entity's left edge.
			leftPoint = new Point(0, height);
			rightPoint = new Point(entityView.Rectangle.X, height);
		}

		public void Paint(Graphics graphics)
		{
			bool selected = selection.Contains(this);

			// When the parent is in this model, the parent end goes at the entity edge
			// (rightPoint). Otherwise it goes at x = 0. Each cardinality point is computed from
			// the same end it labels.
			if (parentHere)
			{
				Point cardinalityParentPoint = ComputeCardinalityPoint(rightPoint, Point.Empty, true, leftPoint);
				Point cardinalityChildPoint = ComputeCardinalityPoint(leftPoint, Point.Empty, true, rightPoint);

				DrawAssociation(graphics, rightPoint, leftPoint, selected, false, cardinalityParentPoint, cardinalityChildPoint);
			}
			else
			{
				Point cardinalityParentPoint = ComputeCardinalityPoint(leftPoint, Point.Empty, true, rightPoint);
				Point cardinalityChildPoint = ComputeCardinalityPoint(rightPoint, Point.Empty, true, leftPoint);

				DrawAssociation(graphics, leftPoint, rightPoint, selected, false, cardinalityParentPoint, cardinalityChildPoint);
			}
		}

		public CrossAssociationView FindView(Point location)
		{
			float distance = DistanceToLine(location, leftPoint, rightPoint);

			// Hit-test tolerance of 5 pixels around the line. Anything farther away returns null
			// so other views can be tried.
			return distance < 5 ? this : null;
		}

		// General edit method for a cross association. Because a part of the association is shown in two model views (In the owner and in the child model), the
		// same dialog should be opened from the owner model as from the child model. When it is opened from the non-owner model all actions are blocked first (an information dialog is
		// displayed indicating this). If it is opened from the owner model the real association form is shown below.
		public static void Edit(CrossAssociation association)
		{
			ModelerGui gui = ModelerGui.Instance;

			IDocument activeDocument = gui.GetActiveDocument();
			// Reference comparison: editing is only allowed when the active document is the
			// association's own container.
			if (!(activeDocument == association.Container))
			{
				Dialogs.Info(string.Format("Please open the domain model of module '{0}' to edit this cross-module association.", association.GetModule().Name));
				return;
			}
			
			string description = string.Format("edit {0}", Description.TypeAndName(association, true, true));
			FormSpecUtil.ShowDialogInTransaction(new AssociationForm(association, false), association, description);
		}

		public override List<ToolStripItem> GetExtraContextMenuItems(TabbedEditorControl editor, Point location)
		{
            
            var list = new List<ToolStripItem>();

            IDomainModel myDomainModel = Element.Parent.Container;
            IDomainModel otherSideDomainModel = Element.ChildEntity == null ? null : Element.ChildEntity.Container; // ChildEntity may be null if the child entity cannot be resolved
            // From the owning model this jumps to the child entity's model, and from any other
            // model it jumps back to the parent's.
            bool gotoOtherSide = ModelerGui.Instance.GetActiveDocument() == myDomainModel;
            IDomainModel matchDomainModel = gotoOtherSide ? otherSideDomainModel : myDomainModel;
            string matchEntityQN = gotoOtherSide ? Element.ChildId.ToString() : Element.Parent.Identifier.ToString();

            ToolStripMenuItem menuItem = new ToolStripMenuItem(String.Format("Go to other side ({0})", matchEntityQN),
                ImageRegistry.Get(typeof(CrossAssociation)),
                (s, e) => {
                    DocumentUtil.Edit(matchDomainModel, Element, false);
                });

            // Disabled when the target model is null, for example when the child entity cannot be
            // resolved.
            menuItem.Enabled = matchDomainModel != null;

            list.Insert(0, menuItem);

            return list;
		}

		// General delete method for a cross-module association. Check for active document.
		public override void Delete()
		{
			IDocument activeDocument = ModelerGui.Instance.GetActiveDocument();
            // Deletion is allowed only from the owning document, the same rule as Edit.
            if (activeDocument != Element.Container)
            {
                Dialogs.Info(string.Format("Please open the domain model of module '{0}' to delete this cross-module association.", Element.GetModule().Name));
                return;
            }
            Element.Container.DeleteAssociation(Element);
		}

        // General edit method for a cross-module association.
        public override void Edit()
        {
            Edit(base.Element);
        }

    }
}
