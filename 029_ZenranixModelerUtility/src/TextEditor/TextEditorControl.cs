/*
 * Hosts a rich text box whose whole content is re-rendered through the language object on every
 * change: the text is syntax-coloured, checked for errors, and the errors are listed in the grid
 * and marked red in the text. Key presses drive an autocompletion popup, and a chosen item is
 * spliced in through ReplaceText. Undo and redo keep two stacks of text-and-caret snapshots, and
 * stateBeforeEdit holds the snapshot that the next edit pushes. The updating flag stops the text
 * box's own TextChanged and SelectionChanged handlers from running while the control rewrites the
 * text. SetLanguage must be called before Text is assigned.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Utility.TextEditor
{
  public partial class TextEditorControl : UserControl
  {
    /// <summary>
    /// Snapshot used by the undo and redo stacks.
    /// </summary>
    private class State
    {
      public string Text { get; set; }
      public int Cursor { get; set; }
    }

    private ITextEditorLanguage language;
    private readonly AutoCompletionList autoCompletionList;

    /// <summary>
    /// Set by a trigger character in KeyPress and consumed by the next SelectionChanged.
    /// </summary>
    private bool openAutoCompletion;
    private bool updating;
    /// <summary>
    /// Turned off while Text is loaded and during undo or redo, so those rewrites do not push
    /// history.
    /// </summary>
    private bool undoEnabled = true;
    /// <summary>
    /// Last known form position, used to move the popup by the same offset as the form.
    /// </summary>
    private Point currentLocation;
    /// <summary>
    /// Set after an item is inserted, so the next update can drop the confirm character typed right
    /// after it.
    /// </summary>
    private bool justAutoCompleted;
    private readonly Stack<State> history;
    private readonly Stack<State> future;
    /// <summary>
    /// State after the most recent update; the next user edit pushes it onto history.
    /// </summary>
    private State stateBeforeEdit;

    public TextEditorControl()
    {
      this.InitializeComponent();
      this.Column1.MinimumWidth = DpiUtil.DpiAware(20);
      this.rtfText.AutoWordSelection = false;
      this.autoCompletionList = new AutoCompletionList();
      this.autoCompletionList.ItemSelected += this.InsertAutoCompletionItem;

      this.history = new Stack<State>();
      this.future = new Stack<State>();
      this.stateBeforeEdit = null;
      this.justAutoCompleted = false;
    }

    public bool ReadOnly
    {
      get { return this.rtfText.ReadOnly; }
      set { this.rtfText.ReadOnly = value; }
    }

    /// <summary>
    /// Reassigning Text re-colours the existing content with the new language, without recording an
    /// undo step.
    /// </summary>
    public void SetLanguage(ITextEditorLanguage _language)
    {
      this.language = _language;
      this.Text = this.rtfText.Text;
    }

    public override string Text
    {
      get { return this.rtfText.Text; }
      set
      {
        if (this.language == null)
          throw new InvalidOperationException("Language not set.");
        
        this.undoEnabled = false;
        this.UpdateText(value);
        this.undoEnabled = true;
      }
    }

    public bool ShowErrors
    {
      get { return this.grdErrors.Visible; }
      set { this.grdErrors.Visible = value; }
    }

    public event Action<string> TextChangedEvent;

    public Func<bool> InvokeDefaultFormButton { get; set; }

    /// <summary>
    /// ReplaceText's UpdateText clears justAutoCompleted, so the flag is set afterwards. The caret
    /// goes after the inserted text, e.g. a range at offset 10 plus item "Name" gives 14. The
    /// snapshot is retaken so that it holds this caret position and not the one UpdateText
    /// restored.
    /// </summary>
    private void InsertAutoCompletionItem(AutoCompleteViewModel item)
    {
      this.ReplaceText(this.autoCompletionList.Info.ReplaceRange, item.Text);
      this.updating = true;
      this.rtfText.SelectionStart = this.autoCompletionList.Info.ReplaceRange.ToCursor(this.rtfText.Text) + item.Text.Length;
      this.rtfText.SelectionLength = 0;
      this.HideAutoCompletionList();
      this.justAutoCompleted = true;
      this.updating = false;
      this.stateBeforeEdit = this.GetState();
    }

    /// <summary>
    /// Splices by absolute offset, e.g. "ab\ncd" with range (2,1,1) gives offset 4 and, with "X",
    /// the result "ab\ncX". The range must lie inside the text, or Substring throws.
    /// </summary>
    private void ReplaceText(TextRange range, string replaceText)
    {
      var cursor = range.ToCursor(rtfText.Text);
      var sb = new StringBuilder();
      sb.Append(this.rtfText.Text.Substring(0, cursor));
      sb.Append(replaceText);
      sb.Append(this.rtfText.Text.Substring(cursor + range.Length));
      this.UpdateText(sb.ToString());
    }

    private void UpdateText(string text)
    {
      this.updating = true;
      // The caret is saved before the content is replaced and restored afterwards.
      int cursor = this.rtfText.SelectionStart;

      this.rtfText.BeginUpdate();

      if (this.justAutoCompleted && this.EndsWithDiscardableConfirmChar(text))
      {
        // Drops the confirm character and keeps the caret within the shortened text.
        text = text.Substring(0, text.Length - 1);
        cursor = Math.Min(text.Length, cursor);
      }
      // Cleared on every update, so the discard only happens on the first update after an
      // insertion.
      this.justAutoCompleted = false;

      this.rtfText.Rtf = this.language.GetSyntaxColoringString(text).ToRichText();
      var errors = this.language.CheckForErrors(text);
      this.UpdateErrorsGrid(errors);
      // Must come after the error grid is filled, because marking errors moves the selection.
      this.rtfText.Select(cursor, 0);
      this.rtfText.EndUpdate();
      this.rtfText.Invalidate();

      this.updating = false;

      if (this.undoEnabled)
      {
        // A new edit invalidates redo, so the future stack is cleared.
        if (this.stateBeforeEdit != null)
        {
          this.history.Push(this.stateBeforeEdit);
          this.future.Clear();
        }
      }

      // Refreshed even when undo is disabled, so an undo after loading Text returns to the loaded
      // text.
      this.stateBeforeEdit = this.GetState();

      if (this.TextChangedEvent != null) 
       this.TextChangedEvent(text);
    }

    private bool EndsWithDiscardableConfirmChar(string text)
    {
      return text.Any() && this.language.DiscardConfirmChar(text.Last());
    }

    /// <summary>
    /// When the grid is hidden, nothing is marked in the text either. Columns are shown 1-based,
    /// and each row's Tag keeps its Error for double-click navigation. Only entries of kind Error
    /// that have a range are marked in red.
    /// </summary>
    private void UpdateErrorsGrid(ErrorCollection errors)
    {
      if (!this.ShowErrors)
        return;

      this.grdErrors.RowCount = errors.Count;
      for (int index = 0; index < errors.Count; ++index)
      {
        var error = errors[index];
        var row = this.grdErrors.Rows[index];
        row.Cells[0].Value = error.Kind == ErrorKind.Error ? Icons.Error : Icons.Deprecation;
        row.Cells[1].Value = error.Range?.Line.ToString() ?? "";
        row.Cells[2].Value = (error.Range?.Column + 1)?.ToString() ?? "";
        row.Cells[3].Value = error.Text;
        row.Tag = error;
        if (error.Kind == ErrorKind.Error && error.Range != null)
          this.MarkAsError(error.Range);
      }
    }

    private void MarkAsError(TextRange range)
    {
      if (range.Line < 0 || range.Column < 0 || range.Length < 0)
        return;

      this.SelectRange(range);
      this.rtfText.SelectionColor = Color.Red;
      // SelectionFont is null when the selection spans more than one font.
      if (this.rtfText.SelectionFont != null)
        this.rtfText.SelectionFont = new Font(this.rtfText.SelectionFont, FontStyle.Bold);
    }

    private void SelectRange(TextRange range)
    {
      this.rtfText.Select(range.ToCursor(this.rtfText.Text), range.Length);
    }

    /// <summary>
    /// Hides the popup when the language offers no candidates. Otherwise it places the popup 20
    /// DPI-scaled pixels below the caret's character in screen coordinates. On first show, focus
    /// goes back to the editor so typing continues there.
    /// </summary>
    private void UpdateAutoCompletionList()
    {
      var info = this.language.GetAutoCompletionInfo(this.rtfText.Text, this.rtfText.SelectionStart, this.rtfText.SelectionLength);
      if (info.FilteredViewModels.Count == 0)
      {
        this.HideAutoCompletionList();
        return;
      }

      this.autoCompletionList.Info = info;
      this.autoCompletionList.Owner = FindForm();
      var screenLocation = this.rtfText.GetPositionFromCharIndex(this.rtfText.SelectionStart);
      screenLocation.Y += DpiUtil.DpiAware(20);
      this.autoCompletionList.Location = this.rtfText.PointToScreen(screenLocation);
      if (!this.autoCompletionList.Visible)
      {
        this.autoCompletionList.TopMost = true;
        this.autoCompletionList.Show();
        this.Focus();
      }
    }

    private void HideAutoCompletionList()
    {
      this.autoCompletionList.Hide();
    }

    /// <summary>
    /// Ctrl+Enter is handed to InvokeDefaultFormButton, and returning false lets the key go on. For
    /// undo and redo, the current state is pushed onto the opposite stack before the popped one is
    /// restored. While the popup is visible, navigation keys are consumed so the caret does not
    /// move.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      if (keyData == (Keys.Control | Keys.Enter)) // return
      {
        if (this.InvokeDefaultFormButton != null)
          return this.InvokeDefaultFormButton();

        return false;
      }
      else if (keyData == (Keys.Control | Keys.Space))
      {
        if (!this.autoCompletionList.Visible)
          this.UpdateAutoCompletionList();

        return true;
      }
      else if (keyData == (Keys.Control | Keys.Z))
      {
        if (this.history.Count > 0)
        {
          this.future.Push(this.GetState());
          this.undoEnabled = false;
          this.SetState(this.history.Pop());
          this.undoEnabled = true;
        }

        return true;
      }
      else if (keyData == (Keys.Control | Keys.Y))
      {
        if (this.future.Count > 0)
        {
          this.history.Push(this.GetState());
          this.undoEnabled = false;
          this.SetState(this.future.Pop());
          this.undoEnabled = true;
        }

        return true;
      }

      if (this.autoCompletionList.Visible)
      {
        switch (keyData)
        {
          case Keys.Escape:
            this.HideAutoCompletionList();
            break;
          case Keys.Enter:
            this.autoCompletionList.ActivateItem();
            break;
          case Keys.Up:
            this.autoCompletionList.MoveUp();
            break;
          case Keys.Down:
            this.autoCompletionList.MoveDown();
            break;
          case Keys.PageUp:
            this.autoCompletionList.PageUp();
            break;
          case Keys.PageDown:
            this.autoCompletionList.PageDown();
            break;
          case Keys.Home:
            this.autoCompletionList.MoveToFirst();
            break;
          case Keys.End:
            this.autoCompletionList.MoveToLast();
            break;
          default:
            return base.ProcessCmdKey(ref msg, keyData);
        }

        return true;
      }

      return base.ProcessCmdKey(ref msg, keyData);
    }

    private State GetState()
    {
      return new State()
      {
        Text = this.rtfText.Text,
        Cursor = this.rtfText.SelectionStart
      };
    }

    /// <summary>
    /// The text is assigned while updating is false, so a TextChanged raised here runs UpdateText
    /// and recolours the text. The caller's undoEnabled=false keeps that from pushing history.
    /// </summary>
    private void SetState(State newState)
    {
      this.rtfText.BeginUpdate();
      this.rtfText.Text = newState.Text;
      this.rtfText.SelectionStart = newState.Cursor;
      this.rtfText.EndUpdate();
      this.rtfText.Invalidate();
    }

    private void TextEditorControl_Load(object sender, EventArgs e)
    {
      var form = this.FindForm();
      if (form != null)
      {
        this.currentLocation = form.Location;
        // Keeps the popup next to the form, e.g. a form moving from (100,100) to (130,90) shifts
        // the popup by (30,-10).
        form.Move += (a, b) =>
        {
          var offset = new Size(form.Location.X - this.currentLocation.X, form.Location.Y - this.currentLocation.Y);
          this.autoCompletionList.Location += offset;
          this.currentLocation = form.Location;
        };
      }
    }

    /// <summary>
    /// Runs before the character enters the text, so a confirm character inserts the item first and
    /// is then typed; UpdateText may discard it.
    /// </summary>
    private void rtfText_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (this.autoCompletionList.Visible && this.language.IsConfirmChar(e.KeyChar, this.rtfText.Text, this.rtfText.SelectionStart))
        this.autoCompletionList.ActivateItem();

      if (this.language.IsTriggerChar(e.KeyChar, this.rtfText.Text, this.rtfText.SelectionStart))
        this.openAutoCompletion = true;
    }

    private void rtfText_TextChanged(object sender, EventArgs e)
    {
      if (!this.updating)
        this.UpdateText(this.rtfText.Text);
    }

    private void rtfText_SelectionChanged(object sender, EventArgs e)
    {
      if (!this.updating && (this.openAutoCompletion || this.autoCompletionList.Visible))
        this.UpdateAutoCompletionList();

      // Reset on every selection change, so a trigger character opens the popup only at the next
      // selection change.
      this.openAutoCompletion = false;
    }

    private void rtfText_Leave(object sender, EventArgs e)
    {
      this.HideAutoCompletionList();
    }

    private void rtfText_MouseDown(object sender, MouseEventArgs e)
    {
      this.HideAutoCompletionList();
    }

    private void grdErrors_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
      // A double-click on the header row reports row index -1.
      if (e.RowIndex < 0 || e.RowIndex >= this.grdErrors.Rows.Count)
        return;

      var error = (Error)this.grdErrors.Rows[e.RowIndex].Tag;
      if (error.Range != null)
        this.SelectRange(error.Range);

      this.rtfText.Focus();
    }
  }
}
