/*
 * Draws one association as a line between two entity views on a diagram and hit-tests clicks
 * against it. The constructor checks its arguments and turns the stored percentage connections
 * into pixel points on each entity view. It also sizes a name rectangle around the line's
 * midpoint. These values are fixed for the view's lifetime, so new positions need a new view.
 * Paint marks the endpoints when the view is selected and hands the line to the base
 * DrawAssociation; FindView accepts clicks near the line or inside the name. CreateDummyView
 * builds a view with no selection, entity views or points.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.DomainModels
{
	class AssociationView : AbstractAssociationView<Association>
	{
		private readonly Selection selection;
		private readonly EntityView parentView;
		private readonly EntityView childView;

		/// <summary>
		/// Pixel endpoints and name area are computed once in the constructor and reused by Paint
		/// and FindView.
		/// </summary>
		private readonly Point parentPoint;
		private readonly Point childPoint;
		private readonly Rectangle nameRectangle;

		public AssociationView([NotNull] Association association, [NotNull] Selection selection, [NotNull] EntityView parentView, [NotNull] EntityView childView, bool showAssocationNames, Graphics graphics)
			: base(association, showAssocationNames)
		{
		    if (selection == null)
		    {
		        throw new ArgumentNullException("selection");
		    }

		    if (parentView == null)
			{
				throw new ArgumentNullException("parentView");
			}

			if (childView == null)
			{
				throw new ArgumentNullException("childView");
			}

			this.selection = selection;
			this.parentView = parentView;
			this.childView = childView;

			parentPoint = parentView.PercentagesToPoint(association.ParentConnection);
			childPoint = childView.PercentagesToPoint(association.ChildConnection);

			// 50 percent along the line is its midpoint, where the name is centred.
			Point nameCenter = PercentageOfLineToPoint(parentPoint, childPoint, 50);
			nameRectangle = CalculateRectangleByMiddlePoint(graphics, association.Name, associationFont, nameCenter);
		}

		private AssociationView(Association association)
			: base(association, false)
		{
		}

		/// <summary>
		/// Creates a dummy IDomainView, because we do not want to save a Zenranix.Modeler.Core.View assembly reference in
		/// the Zenranix.Modeler.DomainModels namespace
		/// </summary>
		/// <param name="association">Association that needs to be repsented by a dummy view</param>
		/// <returns></returns>
		public static IDomainView CreateDummyView(Association association)
		{
			return new AssociationView(association);
		}

		public EntityView ParentView
		{
			get
			{
				return parentView;
			}
		}

		public EntityView ChildView
		{
			get
			{
				return childView;
			}
		}

		public void Paint(Graphics graphics)
		{
			bool highlighted = selection.Contains(this);

			if (highlighted)
			{
				var parentEndPoint = parentView.PercentagesToRectangle(Element.ParentConnection);
				var childEndPoint = childView.PercentagesToRectangle(Element.ChildConnection);

				graphics.FillEllipse(new SolidBrush(Color.Blue), parentEndPoint);
				graphics.FillEllipse(new SolidBrush(Color.Blue), childEndPoint);
			}

			int horDistance = Math.Abs(parentPoint.X - childPoint.X);
			int verDistance = Math.Abs(parentPoint.Y - childPoint.Y);
			// True when the line is more horizontal than vertical: parent (0,0) and child (100,40)
			// give 100 > 40, so true; the flag steers both cardinality points.
			bool maxWidth = horDistance > verDistance;

			var parentGraphicsPathPoint = ComputeCardinalityPoint(parentPoint, Element.ParentConnection, maxWidth, childPoint);
			var childGraphicsPathPoint = ComputeCardinalityPoint(childPoint, Element.ChildConnection, maxWidth, parentPoint);

		    DrawAssociation(graphics, parentPoint, childPoint, highlighted, false, parentGraphicsPathPoint, childGraphicsPathPoint);
		}

		public AssociationView FindView(Point location)
		{
			// A click within 5 units of the line's distance counts as a hit, as does any click
			// inside the name rectangle.
			bool closeToLine = DistanceToLine(location, parentPoint, childPoint) < 5;
			bool insideName = nameRectangle.Contains(location);

			if (!closeToLine && !insideName)
			{
				return null;
			}
			return this;
		}

		internal bool CloseToParentConnectionPoint(Point point)
		{
			// Tests the same handle rectangle that Paint fills blue when the association is
			// selected.
			return parentView.PercentagesToRectangle(Element.ParentConnection).Contains(point);
		}

		internal bool CloseToChildConnectionPoint(Point point)
		{
			return childView.PercentagesToRectangle(Element.ChildConnection).Contains(point);
		}

        public static void Edit(Association association)
        {
            string operation = string.Format("edit {0}", Description.TypeAndName(association, true, true));
            // Opens the dialog layout of AssociationForm, not the property-grid one, inside a
            // transaction whose name describes the edited association.
            FormSpecUtil.ShowDialogInTransaction(new AssociationForm(association, false), association, operation);
        }

        #region IDomainView Members

        public override void Delete()
		{
			// Deletion goes through the owning container rather than this view.
			Element.Container.DeleteAssociation(Element);
		}

		public override void Edit()
		{
            Edit(Element);
		}

		#endregion
	}
}
