using System;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.ArrowRenderer;
using Zenranix.Common;

namespace Zenranix.Modeler.DomainModels
{
	static class AbstractAssociationViewHelper
	{
		public static readonly Pen NormalAssocationPen = new Pen(Color.Black, 1);
		public static readonly Pen SelectedAssociationPen = new Pen(Brushes.Orange, 2);
		public static readonly Pen ReadonlyAssociationPen = new Pen(Color.Gray, 1);

		public static readonly Image ImgMultiple = Resources.multiple;
		public static readonly Image Img0 = Resources._0;
		public static readonly Image ImgOne = Resources.one;
	}

	abstract class AbstractAssociationView<TAssociation> : DomainView<TAssociation>, IAbstractAssociationView where TAssociation : AbstractAssociation
	{
		/// <summary>
		/// M and N both map to the multiple image in DrawCardinality and differ only in which end
		/// they label.
		/// </summary>
		private enum CardinalityType
		{
			One,
			M,
			N,
			Zero
		}

		// Text is inside a white rectangle with a thin border and some padding
		private const int TEXT_PADDING = 2;


		protected readonly Font associationFont = DpiUtil.CreateUnscaledFont("Verdana", 7);

		private readonly bool showAssociationNames;

		protected AbstractAssociationView([NotNull] TAssociation association, bool showAssociationNames)
			: base(association)
		{
			this.showAssociationNames = showAssociationNames;
		}

		public AbstractAssociation AbstractAssociation
		{
			get { return Element; }
		}

		protected void DrawAssociation(Graphics graphics, Point parentPoint, Point childPoint, bool isSelected, bool isReadOnly, Point parentCardinalityPoint, Point childCardinalityPoint)
		{
			Pen p = isSelected ? AbstractAssociationViewHelper.SelectedAssociationPen : isReadOnly ? AbstractAssociationViewHelper.ReadonlyAssociationPen : AbstractAssociationViewHelper.NormalAssocationPen;

			// A two-way owner draws a plain line with dots at both ends; any other owner draws an
			// arrow from parent to child.
			if (Element.Owner == AssociationOwner.Both)
			{
				graphics.DrawLine(p, parentPoint, childPoint);
				// black dots at connection end
				graphics.FillEllipse(Brushes.Black, parentPoint.X - 3, parentPoint.Y - 3, 6, 6);
				graphics.FillEllipse(Brushes.Black, childPoint.X - 3, childPoint.Y - 3, 6, 6);
			}
			else
			{
				// use arrow when owner is Default, to show direction
				var arrow = new ArrowRenderer();
				arrow.SetThetaInDegrees(70);
				arrow.DrawArrow(graphics, p, Brushes.White, false, parentPoint, childPoint);
				// black dot at non arrow connection end
				graphics.FillEllipse(Brushes.Black, parentPoint.X - 3, parentPoint.Y - 3, 6, 6);
			}

			// Cardinality images (ones, multiples, empty) are drawn depending on owner and type.
			switch (Element.Type)
			{
				// For a reference the parent end shows multiple unless both sides own it, in
				// which case both ends show one.
				case AssociationType.Reference:
					DrawCardinality(graphics, childCardinalityPoint, CardinalityType.One);
					DrawCardinality(graphics, parentCardinalityPoint, Element.Owner == AssociationOwner.Both ? CardinalityType.One : CardinalityType.N);
					break;
				// For a reference set both ends get the multiple image, whatever the owner.
				case AssociationType.ReferenceSet:
					DrawCardinality(graphics, parentCardinalityPoint, CardinalityType.N);
					DrawCardinality(graphics, childCardinalityPoint, CardinalityType.M);
					break;
			}

			// A selected association always shows its name, even when names are turned off.
			if (showAssociationNames || isSelected)
			{
				// Calculate position of text
				Point middlePoint = PercentageOfLineToPoint(parentPoint, childPoint, 50);
				Rectangle textRectangle = CalculateRectangleByMiddlePoint(graphics, Element.Name, this.associationFont, middlePoint);

				// Draw background rectangle
				graphics.FillRectangle(StyleSheet.associationNameBackGroundBrush, textRectangle);

				// This area is four pixels wider and taller than the name box, so after the white
				// fill it leaves a two-pixel coloured frame.
				Rectangle area = Microflows.Util.GetRectangle(Microflows.Util.GetMiddlePoint(textRectangle), new Size(textRectangle.Width + 4, textRectangle.Height + 4));

				// DeleteMeAndReferences on either end takes priority and gives blue; otherwise
				// DeleteMe on either end gives red, and anything else gives no frame.
				if (Element.DeleteBehavior.ParentDeleteBehavior == DeletingBehavior.DeleteMeAndReferences ||
					 Element.DeleteBehavior.ChildDeleteBehavior == DeletingBehavior.DeleteMeAndReferences)
					graphics.FillRectangle(Brushes.Blue, area);
				else if (Element.DeleteBehavior.ParentDeleteBehavior == DeletingBehavior.DeleteMe ||
					Element.DeleteBehavior.ChildDeleteBehavior == DeletingBehavior.DeleteMe)
					graphics.FillRectangle(Brushes.Red, area);

				graphics.FillRectangle(Brushes.White, textRectangle);

				graphics.DrawRectangle(StyleSheet.associationNameBorderPen, textRectangle);

				// Draw the name in the field
				graphics.DrawString(Element.Name, this.associationFont, StyleSheet.associationFontBrush, textRectangle.X + TEXT_PADDING, textRectangle.Y + TEXT_PADDING);
			}
		}

		// Computes the point on the line that is 15 pixels away from the base point
		protected static Point ComputeCardinalityPoint(Point basePoint, Point baseConnection, Boolean isHorizontal, Point otherSidePoint)
		{
			// Calculate 50% line between both points
			Point middlePoint = PercentageOfLineToPoint(basePoint, otherSidePoint, 50);

			// Calculate the percentage of the length of this line that the text needs to draw to be 15 pixels away from the block
			int percentageOfDistance = (int)(1500 / Distance(basePoint, middlePoint));

			// Calculate the point we are looking for
			Point where = PercentageOfLineToPoint(basePoint, middlePoint, percentageOfDistance);

			// Correct the y for horizontal lines and x for vertical lines so the text will be drawn at the right side of the lines
			if (isHorizontal)
			{
				// Connection coordinates appear to be percentages of the box, so 100 is the bottom
				// edge and 0 the left edge. The marker is then pushed outward from the line.
				if (baseConnection.Y == 100)
				{
					where.Y += 15;
				}
				else
				{
					where.Y -= 15;
				}
			}
			else
			{
				if (baseConnection.X == 0)
				{
					where.X -= 15;
				}
				else
				{
					where.X += 15;
				}
			}

			return where;
		}

		private static void DrawCardinality(Graphics graphics, Point middlePoint, CardinalityType type)
		{
			Image image;

			switch (type)
			{
				case CardinalityType.M:
					image = AbstractAssociationViewHelper.ImgMultiple;
					break;
				case CardinalityType.N:
					image = AbstractAssociationViewHelper.ImgMultiple;
					break;
				case CardinalityType.Zero:
					image = AbstractAssociationViewHelper.Img0;
					break;
				default:
					image = AbstractAssociationViewHelper.ImgOne;
					break;
			}

			Rectangle imageBounds = CalculateRectangleByMiddlePoint(image.Size, middlePoint);
			graphics.DrawImage(image, imageBounds);
		}

		/// <summary>
		/// Returns the point on the line with the given percentage of the length from the start
		/// </summary>
		protected static Point PercentageOfLineToPoint(Point start, Point end, int percentage)
		{
			// Integer division truncates toward zero, so the result can be up to a pixel short of
			// the exact point.
			return new Point { X = start.X + ((end.X - start.X) * percentage / 100), Y = start.Y + ((end.Y - start.Y) * percentage / 100) };
		}

		/// <summary>
		/// Moves the given point to the given location while using the middle of the item as base
		/// </summary>
		protected static Rectangle CalculateRectangleByMiddlePoint(Graphics graphics, String text, Font font, Point middlePoint)
		{
			SizeF size = graphics.MeasureString(text, font);

			// The width and height include extra padding, and the position is centred on
			// middlePoint using those padded sizes.
			return new Rectangle // note that the size calculated by graphics.MeasureString is adjusted by some padding for text rendering to avoid cropping letters
			{
				Width = ((int)size.Width) + 6, 
				Height = ((int)size.Height) + 4, 
				X = middlePoint.X - ((int)size.Width + 6) / 2, 
				Y = middlePoint.Y - ((int)size.Height + 4) / 2
			};
		}

		private static Rectangle CalculateRectangleByMiddlePoint(Size size, Point middlePoint)
		{
			return new Rectangle { Width = size.Width, Height = size.Height, X = middlePoint.X - (size.Width / 2), Y = middlePoint.Y - (size.Height / 2) };
		}

		/// <summary>
		/// Calculates the distance between the two points
		/// </summary>
		private static float Distance(Point p0, Point p1)
		{
			return (float)Math.Sqrt((Math.Pow(p0.X - p1.X, 2) + Math.Pow(p0.Y - p1.Y, 2)));
		}

		/// <summary>
		/// Returns the distance from the given point to the line segment.
		/// </summary>
		protected static float DistanceToLine(Point P, Point P0, Point P1)
		{
			// v is the direction of the segment from P0 to P1.
			Vector v = new Vector(P1.X, P1.Y) - new Vector(P0.X, P0.Y);
			float inprod;

			// A projection at or before P0 means P0 is the closest point.
			if ((inprod = InProduct(new Vector(P.X, P.Y) - new Vector(P0.X, P0.Y), v)) <= 0.0) return Distance(P, P0);

			float inprod2;

			// A projection at or past P1 means P1 is the closest point. This check also covers a
			// zero-length segment, so the division below never divides by zero.
			if ((inprod2 = InProduct(v, v)) <= inprod) return Distance(P, P1);

			Vector vfrac = MultiplyBy((inprod / inprod2), v);

			// The foot point is truncated to whole pixels, so the distance can be off by less than
			// a pixel.
			Point point = AddPoints(P0, new Point((int)vfrac.X, (int)vfrac.Y));

			return Distance(P, point);
		}

		private static float InProduct(Vector v0, Vector v1)
		{
			return (v0.X * v1.X) + (v0.Y * v1.Y);
		}

		private static Vector MultiplyBy(float number, Vector v)
		{
			return new Vector(v.X * number, v.Y * number);
		}

		private static Point AddPoints(Point p0, Point p1)
		{
			return new Point(p0.X + p1.X, p0.Y + p1.Y);
		}

		internal void CollectViews(IList<IDomainView> views)
		{
			views.Add(this);
		}

		public abstract void Delete();

		#region ICustomPropertiesProvider Members

		public bool CanBeDeleted()
		{
			return true;
		}

		public System.ComponentModel.ICustomTypeDescriptor GetCustomProperties()
		{
			return PropertiesControl.GetCustomTypeDescriptor(new AssociationForm(this.AbstractAssociation, true), this.AbstractAssociation);
		}

		#endregion

		public virtual List<System.Windows.Forms.ToolStripItem> GetExtraContextMenuItems(TabbedEditorControl editor, Point location)
		{
			return new List<System.Windows.Forms.ToolStripItem>();
		}

		public IIdentifiable GetIdentifiable()
		{
			return Element;
		}
	}

}
