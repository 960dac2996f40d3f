/*
 * Wraps a view helper so that a one-line label is drawn above it and the label's text can be
 * edited in place. The label takes the full available width and a height of one line of the
 * default font plus padding. The content is sized, placed and painted below the label, and child
 * views and their removal pass straight to the content. The caption handed out reads the template
 * text and writes edits back to the template's text.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.FormEditorControls.Captions;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;

namespace Zenranix.Modeler.WebUI.Forms.ViewHelpers
{
	/// <summary>
	/// Puts a label above a view helper: the text of a client template in the current language,
	/// edited in place through the caption it hands out.
	/// </summary>
	public static class LabeledViewHelper
	{
		/// <summary>
		/// Without a label template the content is returned as it is, with no caption.
		/// </summary>
		public static (IViewHelper viewHelper, IEditableCaption caption) Create(ClientTemplate labelTemplate, IViewHelper content)
		{
			// No label means no wrapper, so callers must accept a null caption.
			if (labelTemplate == null)
				return (content, null);
			var helper = new LabelAboveViewHelper(labelTemplate, content);
			return (helper, helper.Caption);
		}

		private sealed class LabelAboveViewHelper : IViewHelper
		{
			/// <summary>
			/// Used both for the label's height and for the inset of its text.
			/// </summary>
			private static readonly int PADDING = DpiUtil.DpiAware(2);

			private readonly ClientTemplate labelTemplate;
			private readonly IViewHelper content;
			private Point location;
			private Size labelSize;

			public LabelAboveViewHelper(ClientTemplate labelTemplate, IViewHelper content)
			{
				this.labelTemplate = labelTemplate;
				this.content = content;
				Caption = new LabelCaption(this);
			}

			public IEditableCaption Caption { get; }

			private Rectangle LabelRectangle => new Rectangle(location, labelSize);

			public void CalculateSize(Graphics graphics, int maxWidth)
			{
				// The height is one line rounded up plus padding above and below: a 13.2 pixel
				// line with a padding of 2 gives 14 + 4 = 18. CalculateSize must run before
				// SetPreferredHeight and SetLocation, which use the label height stored here.
				labelSize = new Size(maxWidth, (int) System.Math.Ceiling(StyleSheet.DefaultFont.GetHeight(graphics)) + 2 * PADDING);
				content.CalculateSize(graphics, maxWidth);
			}

			public void SetPreferredHeight(int preferredHeight)
			{
				// The content gets what remains after the label.
				content.SetPreferredHeight(preferredHeight - labelSize.Height);
			}

			public Rectangle Rectangle => new Rectangle(location.X, location.Y,
				System.Math.Max(labelSize.Width, content.Rectangle.Width), labelSize.Height + content.Rectangle.Height);

			public void SetLocation(Graphics graphics, Point location)
			{
				this.location = location;
				// The content starts directly under the label.
				content.SetLocation(graphics, new Point(location.X, location.Y + labelSize.Height));
			}

			public IEnumerable<IView> GetChildren()
			{
				// The label is not a child view; only the content's children are exposed.
				return content.GetChildren();
			}

			public IView RemoveChild(IMoveableView childView)
			{
				return content.RemoveChild(childView);
			}

			public void Paint(Graphics graphics)
			{
				var textRectangle = LabelRectangle;
				// This is the same inset as CaptionRectangle, so the edit box lies over the
				// painted text.
				textRectangle.Inflate(-PADDING, -PADDING);
				graphics.DrawString(Caption.CaptionText, Caption.CaptionFont, Brushes.Black, textRectangle);
				content.Paint(graphics);
			}

			private sealed class LabelCaption : EditableCaption<LabelAboveViewHelper>
			{
				public LabelCaption(LabelAboveViewHelper helper) : base(helper)
				{
				}

				public override string CaptionText => View.labelTemplate.Template;

				public override Rectangle CaptionRectangle
				{
					get
					{
						var result = View.LabelRectangle;
						result.Inflate(-PADDING, -PADDING);
						return result;
					}
				}

				public override string EditableCaptionText
				{
					get => View.labelTemplate.Template;
					set
					{
						// An edit is kept only when the template has a text to hold it; otherwise
						// the new value is dropped.
						if (View.labelTemplate.TemplateText != null)
							View.labelTemplate.TemplateText.CurrentText = value;
					}
				}
			}
		}
	}
}
