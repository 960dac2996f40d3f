/*
 * Extends the Eto text area with an optional length limit that is enforced in three ways. Typed
 * input that would overflow is cancelled, and Enter and Space are swallowed near the limit. Any
 * text that still ends up too long, such as a programmatic assignment, is cut back. The handlers
 * are attached only while the limit is positive.
 */
using System;
using Eto.Forms;
using Environment = System.Environment;

namespace Zenranix.Modeler.Controls.TextBoxes;
public class TextArea : Eto.Forms.TextArea
{
    private int maxLength;

    public int MaxLength
    {
        set
        {
            if (value < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(value), "MaxLength must be greater or equal to zero.");
            }

            this.maxLength = value;
            SubscribeEvents();
        }
    }

    private void OnKeyDown(object sender, KeyEventArgs e)
    {
        // Enter is checked against the text plus a platform newline. With a limit of 10 and 9
        // characters, a two-character newline gives 11 and is blocked, while a one-character
        // newline gives 10 and is allowed.
        if (e.Key == Keys.Enter && (this.Text + Environment.NewLine).Length > this.maxLength ||
            e.Key == Keys.Space && this.Text.Length >= this.maxLength)
        {
            e.Handled = true;
        }
    }

    private void OnTextInput(object sender, TextInputEventArgs e)
    {
        if ((this.Text + e.Text).Length > this.maxLength)
        {
            e.Cancel = true;
        }
    }

    private void OnTextChanged(object sender, EventArgs e)
    {
        if (this.Text.Length > this.maxLength)
        {
            this.Text = this.Text.Substring(0, this.maxLength);
        }
    }

    private void SubscribeEvents()
    {
        // Detaching first keeps repeated MaxLength assignments from stacking handlers; a limit of
        // 0 leaves them detached, so there is no limit.
        this.UnSubscribeEvents();

        if (this.maxLength <= 0)
        {
            return;
        }

        this.TextInput += this.OnTextInput;
        this.KeyDown += this.OnKeyDown;
        this.TextChanged += this.OnTextChanged;
    }

    private void UnSubscribeEvents()
    {
        this.TextInput -= this.OnTextInput;
        this.KeyDown -= this.OnKeyDown;
        this.TextChanged -= this.OnTextChanged;
    }

    protected override void Dispose(bool disposing)
    {
        if (this.IsDisposed)
        {
            return;
        }

        base.Dispose(disposing);
        if (!disposing)
        {
            return;
        }

        this.UnSubscribeEvents();
    }
}
