/*
 * Draws a free-text annotation on the domain model canvas and handles its hit testing, moving,
 * resizing and caption editing. The constructor measures the caption once and fixes the outer box,
 * caption area and resize handle from that measurement. Move and IncreaseWidth change only the
 * model, so the stored rectangles keep the layout from construction time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Theming;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DomainModels
{
	internal class AnnotationView : DomainView<IAnnotation>, IDomainBoxView
	{
		private readonly Rectangle rectangle;
		private readonly Rectangle captionRectangle;
		private readonly Rectangle resizeHandle;
		private readonly Selection selection;
		private static readonly Font captionFont;
		private static readonly StringFormat captionFormat;
		private static readonly Pen borderPen;
		private static readonly Pen selectedBorderPen;
		private static readonly Brush captionBrush;
		private const int PADDING = 5;
		private const int MINIMUM_CAPTION_HEIGHT = 20;

		static AnnotationView()
		{
			captionFont = DpiUtil.CreateUnscaledFont("Verdana", 8);
			captionFormat = new StringFormat { LineAlignment = StringAlignment.Center };
			borderPen = new Pen(Brushes.Black);
			selectedBorderPen = new Pen(Brushes.Orange, 2);
			captionBrush = Brushes.Black;

			// Tab stop interval of 56 on the shared caption format.
			captionFormat.SetTabStops(0, new[] { 8.0f * 7 });
		}

		public AnnotationView([NotNull] IAnnotation annotation, Selection selection, Graphics graphics, Point? locationOverride = null)
			: base(annotation)
		{
			this.selection = selection;
			Point location = locationOverride ?? Element.Location;
			// Worked layout: Width 200 gives a 190-wide caption area; a caption measured 14 high
			// is raised to 20, so the box is 30 high, the caption area sits at (x+5, y+5) sized
			// 190x20, and the handle is an 8x8 square at (x+196, y+11), centred on the right edge
			// at half height.
			int maxCaptionWidth = Element.Width - 10;
			Size captionMeasuredSize = graphics.MeasureString(Element.Caption, captionFont, maxCaptionWidth, captionFormat).Ceiling();
			int captionHeight = Math.Max(captionMeasuredSize.Height, MINIMUM_CAPTION_HEIGHT);

			this.rectangle = new Rectangle(location, new Size(Element.Width, captionHeight + 10));
			this.captionRectangle = new Rectangle(this.rectangle.X + PADDING, this.rectangle.Y + PADDING, maxCaptionWidth, captionHeight);
			this.resizeHandle = new Rectangle(location.X + Element.Width - 4, location.Y + this.rectangle.Height/2 - 4, 8, 8);
		}

		/// <summary>
		/// Leaves the rectangles empty and the selection null; used for views that only carry an
		/// annotation, as in GetCopy.
		/// </summary>
		private AnnotationView(IAnnotation annotation)
			: base(annotation)
		{
		}

		public static AnnotationView CreateDummyView(IAnnotation annotation)
		{
			return new AnnotationView(annotation);
		}

		public Rectangle Rectangle
		{
			get { return this.rectangle; }
		}

		public void Move(Size vector)
		{
			Element.Location += vector;
		}

		public void Paint(Graphics graphics)
		{
			Pen pen = this.selection.Contains(this) ? selectedBorderPen : borderPen;

			// The format is static and shared, so its alignment is set again on each paint.
			captionFormat.LineAlignment = StringAlignment.Center;
			graphics.FillRectangle(new SolidBrush(Color.FromArgb(240, 240, 240)), this.rectangle);
			// The border is only a bracket on the left: a short top stroke, the full left side and
			// a short bottom stroke, each 20 long.
			graphics.DrawLine(pen, rectangle.Location, new Point(rectangle.X + MINIMUM_CAPTION_HEIGHT, rectangle.Y));
			graphics.DrawLine(pen, rectangle.Location, new Point(rectangle.X, rectangle.Bottom));
			graphics.DrawLine(pen, new Point(rectangle.X, rectangle.Y + rectangle.Height), new Point(rectangle.X + MINIMUM_CAPTION_HEIGHT, rectangle.Bottom));
			graphics.DrawString(Element.Caption, captionFont, captionBrush, this.captionRectangle, captionFormat);
			// The handle shows only when the container is editable and this view is the single
			// selected item.
			if (Element.Container.Editable && object.Equals(this.selection.GetSingle(), this))
			{
				graphics.FillRectangle(Brushes.White, resizeHandle);
				graphics.DrawRectangle(borderPen, resizeHandle);
			}
		}

		public AnnotationView FindView(Point location)
		{
			if (!this.rectangle.Contains(location))
			{
				return null;
			}
			return this;
		}

		public void CollectViews(IList<IDomainView> views)
		{
			views.Add(this);
		}

		public System.ComponentModel.ICustomTypeDescriptor GetCustomProperties()
		{
			return PropertiesControl.GetCustomTypeDescriptor(new AnnotationForm(Element), Element);
		}

		public bool CanBeDeleted()
		{
			return true;
		}

		public void Delete()
		{
			Element.Container.DeleteAnnotation(Element);
		}

		/// <summary>
		/// The copy is an unlaid-out view around a replicated annotation.
		/// </summary>
		public ICopyable GetCopy()
		{
			var annotation = Replicator.MakeCopy<IAnnotation>(Element, null, typeof(DomainModel));
			return new AnnotationView(annotation);
		}

		public List<ToolStripItem> GetExtraContextMenuItems(TabbedEditorControl editor, Point location)
		{
			return new List<ToolStripItem>();
		}

		public override void Edit()
		{
			var form = new StringEditorForm("Edit Annotation", Element.Caption);
			// The caption changes only on confirm, inside an undo step.
			if (form.ShowDialog())
			{
				UndoManager.Do(Element, "edit annotation", delegate { Element.Caption = form.Text; });
			}
		}

		public bool CloseToResizeHandle(Point point)
		{
			Rectangle area = this.resizeHandle;
			// Grows the 8x8 handle to 10x10 so a click one pixel outside still hits it.
			area.Inflate(1, 1);
			return area.Contains(point);

		}

		public void IncreaseWidth(int deltaX)
		{
			// The new width is snapped to the grid, so small drags may leave it unchanged.
			Element.Width = Grid.Snap(Element.Width + deltaX);
		}
	}
}
