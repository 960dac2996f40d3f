/*
 * Supplies defaults for an editable caption over some view type, and builds a StringFormat from
 * any caption's settings. Subclasses must provide the displayed text, its rectangle and the
 * editable text. The other members default to an editable, single-line, black, middle-left caption
 * in the stylesheet's default font on a near-white background. By default validation accepts any
 * text, and the start and stop hooks do nothing.
 */
using System.Drawing;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.FormEditorControls.Captions
{
	public abstract class EditableCaption<TView> : IEditableCaption
	{
		protected readonly TView View;

		protected EditableCaption(TView elementView)
		{
			View = elementView;
		}

		public virtual bool IsCaptionEditable
		{
			get { return true; }
		}

		public virtual Font CaptionFont
		{
			get { return StyleSheet.DefaultFont; }
		}

		public virtual Color CaptionColor
		{
			get { return Color.Black; }
		}

		public virtual Color CaptionBackColor
		{
			get { return Color.FromArgb(254, 254, 254); }
		}

		public virtual bool CaptionMultiline
		{
			get { return false; }
		}

		public virtual ContentAlignment CaptionAlignment
		{
			get { return ContentAlignment.MiddleLeft; }
		}

		public virtual bool ValidateCaption(string newCaption)
		{
			return true;
		}

		public virtual void OnStartEditing()
		{
		}

		public virtual void OnStopEditing()
		{
		}

		public abstract string CaptionText { get; }
		public abstract Rectangle CaptionRectangle { get; }
		public abstract string EditableCaptionText { get; set; }
	}

	internal static class EditableCaptionExtensions
	{
		/// <summary>
		/// Returns a new StringFormat on each call, centered on both axes with ellipsis trimming,
		/// and adds NoWrap for single-line captions. The switch then overrides only the axes that
		/// differ from center. For example, BottomLeft gives Far vertically and Near horizontally,
		/// while MiddleCenter and any value not listed stay centered on both axes.
		/// </summary>
		internal static StringFormat GetCaptionStringFormat(this IEditableCaption caption)
		{
			var captionFormat = new StringFormat();
			captionFormat.Alignment = StringAlignment.Center;
			captionFormat.LineAlignment = StringAlignment.Center;
			captionFormat.Trimming = StringTrimming.EllipsisCharacter;
			if (!caption.CaptionMultiline)
			{
				captionFormat.FormatFlags |= StringFormatFlags.NoWrap;
			}
			switch (caption.CaptionAlignment)
			{
				case ContentAlignment.BottomCenter:
					captionFormat.LineAlignment = StringAlignment.Far;
					break;
				case ContentAlignment.BottomLeft:
					captionFormat.LineAlignment = StringAlignment.Far;
					captionFormat.Alignment = StringAlignment.Near;
					break;
				case ContentAlignment.BottomRight:
					captionFormat.LineAlignment = StringAlignment.Far;
					captionFormat.Alignment = StringAlignment.Far;
					break;
				case ContentAlignment.MiddleLeft:
					captionFormat.Alignment = StringAlignment.Near;
					break;
				case ContentAlignment.MiddleRight:
					captionFormat.Alignment = StringAlignment.Far;
					break;
				case ContentAlignment.TopCenter:
					captionFormat.LineAlignment = StringAlignment.Near;
					break;
				case ContentAlignment.TopLeft:
					captionFormat.LineAlignment = StringAlignment.Near;
					captionFormat.Alignment = StringAlignment.Near;
					break;
				case ContentAlignment.TopRight:
					captionFormat.LineAlignment = StringAlignment.Near;
					captionFormat.Alignment = StringAlignment.Far;
					break;
			}
			return captionFormat;
		}
	}
}
