/*
 * Draws an annotation on a diagram and handles its editing. The constructor measures the caption
 * once to lay out three rectangles: the outer box, the inset caption area and a small resize
 * handle. Paint, hit testing and the bounding box all reuse those rectangles. Moving, resizing and
 * editing write back to the annotation element, so a new view is needed to see the new geometry.
 */
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.View.Drawing;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.UIFramework;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Core.View.DomainModels
{
	internal class AnnotationView : DomainView<IAnnotation>, IDomainBoxView, IDomainView, IDocumentObjectView, ICustomPropertiesProvider, ICopyable, IDeletable, IContextMenu
	{
		private const int PADDING = 5;

		private const int MINIMUM_CAPTION_HEIGHT = 20;

		private readonly RectangleF captionRectangle;

		private readonly RectangleF resizeHandle;

		private readonly Selection selection;

		private readonly FormattedText captionFormat = new FormattedText
		{
			ForegroundBrush = StyleSheet.AnnotationCaptionBrush,
			Wrap = FormattedTextWrapMode.Word
		};

		public RectangleF Rectangle { get; }

		/// <summary>
		/// locationOverride replaces the stored location when laying out, and the caption is
		/// measured at the width left after 5 units of padding on each side. For example, with a
		/// Width of 200, a caption that measures 13 high is raised to 20, giving a 200×30 box and a
		/// 190×20 caption area.
		/// </summary>
		public AnnotationView([NotNull] IAnnotation annotation, Selection selection, IGraphics graphics, Location? locationOverride = null)
			: base(annotation)
		{
			this.selection = selection;
			Location location = locationOverride ?? base.Element.Location;
			int captionLineWidth = base.Element.Width - PADDING * 2;
			Size size = graphics.MeasureString(base.Element.Caption, StyleSheet.AnnotationCaptionFont, captionLineWidth, captionFormat).Ceiling();
			int captionHeight = Math.Max(size.Height, MINIMUM_CAPTION_HEIGHT);
			Rectangle = new RectangleF((PointF)location, new Size(base.Element.Width, captionHeight + PADDING * 2));
			captionRectangle = new RectangleF(Rectangle.X + PADDING, Rectangle.Y + PADDING, captionLineWidth, captionHeight);
			// The handle is an 8×8 square centred on the middle of the right edge. For a 200×30
			// box at (x,y), it sits at (x+196, y+11).
			resizeHandle = new RectangleF(location.X + (float)base.Element.Width - 4f, location.Y + Rectangle.Height / 2f - 4f, 8f, 8f);
		}

		/// <summary>
		/// Leaves selection and all three rectangles at their default values, so the view carries
		/// only the element.
		/// </summary>
		private AnnotationView(IAnnotation annotation)
			: base(annotation)
		{
		}

		public static AnnotationView CreateDummyView(IAnnotation annotation)
		{
			return new AnnotationView(annotation);
		}

		/// <summary>
		/// Converts the location to a point, adds the offset and converts back. Only the element
		/// changes; this view's rectangles keep their old position.
		/// </summary>
		public void Move(SizeF vector)
		{
			base.Element.Location = (Location)((PointF)base.Element.Location + vector);
		}

		public void Paint(IGraphics graphics, RectangleF visibleRect)
		{
			// Skips all drawing when the box, widened for the border and handle, lies outside the
			// visible area.
			if (visibleRect.Intersects(GetBoundingBox()))
			{
				Pen pen = (selection.Contains(this) ? StyleSheet.AnnotationSelectedBorderPen : StyleSheet.AnnotationBorderPen);
				graphics.FillRectangle(StyleSheet.AnnotationBackgroundBrush, Rectangle);
				// After the fill, the pen draws a bracket: the full left side plus 20-unit stubs
				// along the top and bottom.
				graphics.DrawLine(pen, Rectangle.Location, new PointF(Rectangle.X + 20f, Rectangle.Y));
				graphics.DrawLine(pen, Rectangle.Location, new PointF(Rectangle.X, Rectangle.Bottom));
				graphics.DrawLine(pen, new PointF(Rectangle.X, Rectangle.Y + Rectangle.Height), new PointF(Rectangle.X + 20f, Rectangle.Bottom));
				graphics.DrawString(base.Element.Caption, StyleSheet.AnnotationCaptionFont, StyleSheet.AnnotationCaptionBrush, captionRectangle, captionFormat);
				// The handle appears only when the container can be edited and this view is the
				// only selected item.
				if (base.Element.Container.Editable && object.Equals(selection.GetSingle(), this))
				{
					graphics.FillRectangle(StyleSheet.AnnotationResizeHandleBackgroundBrush, resizeHandle);
					graphics.DrawRectangle(StyleSheet.AnnotationBorderPen, resizeHandle);
				}
			}
		}

		public AnnotationView FindView(PointF location)
		{
			if (!Rectangle.Contains(location))
			{
				return null;
			}
			return this;
		}

		public ICustomTypeDescriptor GetCustomProperties()
		{
			return PropertiesControl.GetCustomTypeDescriptor(new AnnotationForm(base.Element), base.Element);
		}

		public bool CanBeDeleted()
		{
			return true;
		}

		public void Delete()
		{
			base.Element.Container.DeleteAnnotation(base.Element);
		}

		public bool CanBeCopied()
		{
			return true;
		}

		/// <summary>
		/// The copy wraps a replicated element using the geometry-free constructor, so it has no
		/// measured layout.
		/// </summary>
		public ICopyable GetCopy()
		{
			return new AnnotationView(Replicator.MakeCopy(base.Element, null, typeof(DomainModel)));
		}

		public List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
		{
			return new List<MenuItemModel>();
		}

		public RectangleF GetBoundingBox()
		{
			RectangleF result = Rectangle;
			// The box grows by the selected border's thickness so a thick selected outline is
			// included. It is then joined with the handle, which sticks 4 units past the right
			// edge.
			result.Inflate(StyleSheet.AnnotationSelectedBorderPen.Thickness, StyleSheet.AnnotationSelectedBorderPen.Thickness);
			result.Union(resizeHandle);
			return result;
		}

		public override void Edit()
		{
			StringEditorForm stringEditorForm = new StringEditorForm("Edit Annotation", base.Element.Caption);
			if (DialogUtils.ShowDialog(stringEditorForm))
			{
				// The caption changes only if the dialog returns true, and the change is recorded
				// through the undo manager.
				global::Zenranix.Modeler.Undo.UndoManager.Do(base.Element, "edit annotation", delegate
				{
					base.Element.Caption = stringEditorForm.Text;
				});
			}
		}

		public bool CloseToResizeHandle(PointF point)
		{
			RectangleF rectangle = resizeHandle;
			// Growing by 1 on each side turns the 8×8 handle into a 10×10 target, which is easier
			// to hit.
			rectangle.Inflate(1f, 1f);
			return rectangle.Contains(point);
		}

		public void IncreaseWidth(float deltaX)
		{
			// The new width is passed through Grid.Snap and then cut to an int.
			base.Element.Width = (int)Grid.Snap(base.Element.Width + deltaX);
		}
	}
}
