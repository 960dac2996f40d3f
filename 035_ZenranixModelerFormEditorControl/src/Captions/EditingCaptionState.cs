/*
 * Runs inline caption editing by placing an EditCaptionTextBox on the canvas viewport, sized and
 * scaled to the caption at the current zoom. Enter calls the caption's OnStartEditing, builds and
 * shows the box, and wires its events. Enter or F2, a loss of focus and a left click commit the
 * edit; Escape discards it. Each exit goes through Dispose, which writes the text back only if it
 * changed and the caption accepts it, then removes the box and calls OnStopEditing, after which
 * Finish returns the control to pointer state.
 */
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.FormEditorControls.Captions
{
	internal class EditingCaptionState : EditState
	{
		private EditCaptionTextBox textBox;
		private const int MINIMUM_TEXTBOX_WIDTH = 30;
		private readonly char firstCharacter;
		/// <summary>
		/// Set by the TextChanged handler. The initial Text from the initializer is assigned before
		/// that handler exists, so it does not count; a seeded first character does.
		/// </summary>
		private bool textChanged;

		internal EditingCaptionState(FormEditorControl formEditorControl, IViewWithCaption view, IKeysPressedProvider keysPressedProvider, char firstCharacter = '\0')
			: base(formEditorControl, keysPressedProvider)
		{
			View = view;
			this.firstCharacter = firstCharacter;
		}

		internal IViewWithCaption View { get; private set; }

		private void InitTextBox()
		{
			var caption = View.Caption;
			var captionFormat = caption.GetCaptionStringFormat();
			textBox = new EditCaptionTextBox
			{
				BorderStyle = BorderStyle.None,
				Multiline = caption.CaptionMultiline,
				Text = caption.EditableCaptionText,
				TextAlign = GetHorizontalAlignment(captionFormat),
				ForeColor = caption.CaptionColor,
				BackColor = caption.CaptionBackColor
			};
			DetermineTextBoxBounds();
		}

		private void DetermineTextBoxBounds()
		{
			var caption = View.Caption;
			// The font size scales with zoom, so 9 pt at 150% becomes 13.5 pt. The font is set
			// before the height is read, so a single-line box's height follows the scaled font.
			textBox.Font = ChangeFontSize(caption.CaptionFont, caption.CaptionFont.Size * formEditorControl.Canvas.ZoomPercentage / 100);
			var rectangle = caption.CaptionRectangle;
			var detransformedRectangle = formEditorControl.Canvas.Detransform(rectangle);
			// The minimum width scales too: 30 at 200% becomes 60. The width is the caption's
			// width raised to that minimum and then capped by the viewport width.
			var minimumWidth = formEditorControl.Canvas.ZoomPercentage * MINIMUM_TEXTBOX_WIDTH / 100;
			var width = System.Math.Min(formEditorControl.Canvas.ViewPort.Width, System.Math.Max(minimumWidth, detransformedRectangle.Width));
			var height = caption.CaptionMultiline ? detransformedRectangle.Height : textBox.Height;
			textBox.Bounds = new Rectangle(detransformedRectangle.X, detransformedRectangle.Y, width, height);
		}

		private HorizontalAlignment GetHorizontalAlignment(StringFormat captionFormat)
		{
			switch(captionFormat.Alignment)
			{
				case StringAlignment.Center:
					return HorizontalAlignment.Center;
				case StringAlignment.Far:
					return HorizontalAlignment.Right;
				default:
					return HorizontalAlignment.Left;
			}
		}

		private static Font ChangeFontSize(Font font, float fontSize)
		{
			// Reuses the given font when the size already matches, creating a new one only when
			// scaling changes it.
			if (font.Size != fontSize)
			{
				font = new Font(font.Name, fontSize, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
			}
			return font;
		}

		internal override void Enter()
		{
			View.Caption.OnStartEditing();
			InitTextBox();
			formEditorControl.Canvas.ViewPort.Controls.Add(textBox);
			textBox.EnterOrF2Pressed += textBox_EnterOrF2Pressed;
			textBox.EscapePressed += textBox_EscapePressed;
			textBox.LostFocus += textBox_LostFocus;
			textBox.TextChanged += (s, e) => textChanged = true;
			textBox.Focus();
			// A typed character that started editing replaces the caption text, with the caret
			// placed after it; the handlers are already attached, so this marks the text as
			// changed.
			if (firstCharacter != 0)
			{
				textBox.Text = firstCharacter.ToString();
				textBox.Select(1, 0);
			}
		}

		private void textBox_LostFocus(object sender, System.EventArgs e)
		{
			Finish(true);
		}

		private void textBox_EnterOrF2Pressed()
		{
			Finish(true);
		}

		private void textBox_EscapePressed()
		{
			Finish(false);
		}

		internal override void Leave()
		{
			Dispose(true, true);
		}

		internal override void LeftMouseDown(MouseEventArgs e)
		{
			Finish(true);
		}

		void Finish(bool applyChanges)
		{
			// The control switches to pointer state only once the box is actually gone; a rejected
			// caption keeps this state active.
			if (Dispose(applyChanges))
				formEditorControl.EnterPointerState();
		}

		bool Dispose(bool applyChanges, bool isDisposing = false)
		{
			// A second call, such as a LostFocus raised while the box is being removed, finds null
			// and does nothing.
			if (textBox == null)
				return false;
			if (applyChanges && textChanged)
			{
				var caption = View.Caption;
				// LostFocus is detached during validation so a focus change while validating
				// cannot re-enter Finish. It is reattached if the text is rejected and the box
				// stays open; when leaving the state, rejected text is dropped and the box closes
				// anyway.
				textBox.LostFocus -= textBox_LostFocus;
				if (caption.ValidateCaption(textBox.Text))
					caption.EditableCaptionText = textBox.Text;
				else if (!isDisposing)
				{
					textBox.LostFocus += textBox_LostFocus;
					return false;
				}
			}
			// The field is cleared before Remove and Dispose, so any events those raise see no
			// box.
			var tb = textBox;
			textBox = null;
			formEditorControl.Canvas.ViewPort.Controls.Remove(tb);
			tb.Dispose();
			View.Caption.OnStopEditing();
			return true;
		}

		internal override bool CanHandleEditAction(EditAction editAction)
		{
			return true; // take over cut/copy/paste
		}

		internal override bool HandleEditAction(EditAction editAction)
		{
			switch (editAction)
			{
				case EditAction.Undo:
					textBox.Undo();
					break;
				case EditAction.Cut:
					textBox.Cut();
					break;
				case EditAction.Copy:
					textBox.Copy();
					break;
				case EditAction.Paste:
					textBox.Paste();
					break;
				case EditAction.Delete:
					// Delete clears a selection; otherwise it removes the character after the
					// caret unless the caret is at the end. For example, "abc" with the caret at 1
					// becomes "ac", and the caret is put back at 1 because assigning Text moves
					// it.
					if (textBox.SelectionLength != 0)
						textBox.SelectedText = "";
					else
					{
						var i = textBox.SelectionStart;
						if (i != textBox.Text.Length)
						{
							textBox.Text = textBox.Text.Substring(0, i) + textBox.Text.Substring(i + 1);
							textBox.SelectionStart = i;
						}
					}
					break;
			}
			return true;
		}
	}
}
