/*
 * Hosts a rich text editor that restyles its text through a platform handler once edits settle,
 * marks error ranges, keeps its own undo and redo stacks and drives an auto-completion popup.
 * OnTextChanged handles each text change in one of two ways. When code raises
 * suppressInputDebounce, it formats at once. Otherwise it waits through two delays before
 * UpdateTextCallback restyles via UpdateRtf and UpdateFormatting and saves history. The language
 * object supplies coloring, completion lists and trigger and confirm characters, so Language must
 * be set before Text is assigned or keys arrive. The popup gets its position only when it is
 * created, and it is closed on clicks, resizes, window moves and loss of focus or activity;
 * closing it disposes it and clears the field.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using Eto.Drawing;
using Eto;
using Eto.Forms;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.Expressions;
using Zenranix.Modeler.Utility.Threading;

namespace Zenranix.Modeler.Controls.TextEditors;

/// <summary>
/// Every Handler call in this class goes through the IRicherTextAreaHandler contract declared
/// below.
/// </summary>
[Handler(typeof(IRicherTextAreaHandler))]
internal class RicherEtoTextArea : RichTextArea
{
    /// <summary>
    /// Delay handed to GuiThreadUtils.ExecuteWithDelay for each of the two text debounce stages and
    /// for the selection-change debounce.
    /// </summary>
    private const int DEBOUNCE_INTERVAL = 200;
    /// <summary>
    /// Delay before the popup is checked after focus loss on platforms other than Windows.
    /// </summary>
    private const int FOCUS_INTERVAL = 100;

    /// <summary>
    /// Platform contract for formatting: a false return from StartFormatting makes UpdateRtf skip
    /// the pass, and a true return is paired with EndFormatting after all FormatRange calls.
    /// </summary>
    public interface IRicherTextAreaHandler : RichTextArea.IHandler
    {
        bool StartFormatting();
        void EndFormatting();
        void ScrollToSelection();
        Point GetAutoCompletionPopupPosition();

        void Replace(int position, int length, string replaceText);

        void FormatRange(
            Range<int> range,
            Color foreground,
            Color background,
            bool bold = false,
            bool italic = false,
            bool strikethrough = false,
            bool underline = false
        );
    }

    private IRicherTextAreaHandler Handler => (IRicherTextAreaHandler)base.Handler;

    /// <summary>
    /// Invoked with the current text at the start of each formatting pass, before errorRanges is
    /// read, and called without a null check, so it has to be set.
    /// </summary>
    public Action<string> UpdateErrors { get; init; }

    public override string Text
    {
        get => base.Text;
        set
        {
            // Assigning text triggers a synchronous formatting pass that reads language, so an
            // unset language is rejected up front.
            if (language == null)
            {
                throw new InvalidOperationException("Language not set.");
            }

            // Disabling undo keeps SaveHistory from pushing the old state, and raising
            // suppressInputDebounce makes OnTextChanged restyle immediately instead of after the
            // delays.
            undoEnabled = false;
            suppressInputDebounce++;

            base.Text = value;

            suppressInputDebounce--;
            undoEnabled = true;
        }
    }

    public bool Multiline
    {
        get => multiline;
        set
        {
            multiline = value;
            // Only the false case changes Style; setting it back to true leaves the single-line
            // style in place.
            if (!multiline)
            {
                Style = "TextEditorSingleLineStyle";
            }
        }
    }

    public ITextEditorLanguage Language
    {
        get => language;
        set
        {
            // A language is taken when none is set yet, or when it differs and no formatting pass
            // is running; an equal value, or one assigned during UpdateRtf, is ignored.
            if (language == null || (!language.Equals(value) && !updating))
            {
                language = value;
            }
        }
    }

    /// <summary>
    /// Undo stack of states captured before edits; future holds redo states and is cleared whenever
    /// a new edit is saved.
    /// </summary>
    private readonly Stack<TextEditorState> history = new Stack<TextEditorState>();
    private readonly Stack<TextEditorState> future = new Stack<TextEditorState>();

    private readonly KeysPressedProvider keysPressedProvider = new KeysPressedProvider();
    /// <summary>
    /// Inclusive character ranges built by MarkAsErrors; UpdateFormatting walks them forward only,
    /// so they must be in ascending order.
    /// </summary>
    private readonly List<Range<int>> errorRanges = new List<Range<int>>();

    private Window parentWindow;

    private AutoCompletionControl autoCompletionControl;

    private ITextEditorLanguage language;
    /// <summary>
    /// Text seen at the last formatting pass, used to tell real edits, which also save history,
    /// from re-formatting of unchanged text.
    /// </summary>
    private string lastUpdatedText = string.Empty;

    /// <summary>
    /// True while UpdateRtf formats; it blocks Language changes and auto-completion refreshes.
    /// </summary>
    private bool updating;
    private bool multiline;
    /// <summary>
    /// Set on focus so that the first mouse-up or settled selection change afterwards records the
    /// undo baseline.
    /// </summary>
    private bool isGotFocused;

    /// <summary>
    /// Baseline state pushed onto history when the next edit is saved.
    /// </summary>
    private TextEditorState stateBeforeEdit;

    private bool undoEnabled = true;

    // These will suppress certain events when we do not want them to happen.
    // There are cases where we want to temporarily stop them; e.g. when we set the Text property, we do not want to do anything, but still update the text 
    // property (that is why we cannot disable the event completely See also: https://stackoverflow.com/a/1674778/2200967)
    private int suppressInputDebounce;
    /// <summary>
    /// Above zero while a debounce cycle's first delay runs or a synchronous update is in progress;
    /// text changes then only raise the base event.
    /// </summary>
    private int suppressTextChanged;
    /// <summary>
    /// Above zero while a delayed selection callback is pending, so further selection changes are
    /// dropped rather than queued.
    /// </summary>
    private int suppressSelectionChanged;

    /// <summary>
    /// Selection to reapply once the popup is shown; a start of -1 means none.
    /// </summary>
    private Range<int> selectionToRestore;
    /// <summary>
    /// Set by a trigger character in OnKeyDown and cleared by the next OnTextChanged after that
    /// change has had the chance to open the list.
    /// </summary>
    private bool openAutoCompletion;
    /// <summary>
    /// Set when Left or Right is pressed with the popup visible, letting the next selection change
    /// refresh the list.
    /// </summary>
    private bool updateAutoCompletionDuringSelectionChanged;

    /// <summary>
    /// Cancels the second debounce stage when another edit arrives; null when no cycle is waiting.
    /// </summary>
    private CancellationTokenSource textChangedCancellationTokenSource;

    public RicherEtoTextArea()
    {
        Style = "TextEditorTextBoxStyle";
        LoadComplete += OnLoadComplete;
    }

    /// <summary>
    /// Converts line-and-column ranges into inclusive character ranges; for example a range
    /// starting at character 10 with length 3 gives 10..12, and with text of length 11 it is
    /// clamped to 10..10.
    /// </summary>
    public void MarkAsErrors(string text, IEnumerable<TextRange> ranges)
    {
        errorRanges.Clear();
        foreach (var range in ranges)
        {
            // The first range with a negative position or non-positive length ends the loop, so
            // ranges after it are not recorded.
            if (range.Line < 0 || range.Column < 0 || range.Length <= 0)
            {
                break;
            }

            var start = range.ToCursor(text);
            var end = Math.Min(start + range.Length - 1, text.Length - 1);

            // A start past the end of the text leaves end below start, and that range is skipped.
            if (end < start)
            {
                continue;
            }

            errorRanges.Add(new Range<int>(start, end));
        }
    }

    /// <summary>
    /// Selection uses an inclusive end, so a range at character 5 with length 3 selects 5..7, while
    /// a zero-length range only moves the caret.
    /// </summary>
    internal void SelectRange(TextRange range)
    {
        var characterStartIndex = range.ToCursor(Text);
        var characterEndIndex = Math.Min(characterStartIndex + range.Length, Text.Length);

        if (characterStartIndex == characterEndIndex)
        {
            CaretIndex = characterStartIndex;
            return;
        }

        if (characterEndIndex > characterStartIndex)
        {
            Selection = new Range<int>(characterStartIndex, characterEndIndex - 1);
        }
    }

    internal void ScrollToSelection()
    {
        Handler.ScrollToSelection();
    }

    /// <summary>
    /// Restyles first so that SaveHistory captures the new text as the next baseline.
    /// </summary>
    private void UpdateText(string text)
    {
        UpdateRtf(text);
        SaveHistory();
    }

    /// <summary>
    /// Pushes the pre-edit baseline when undo is on and clears redo, since a fresh edit invalidates
    /// it, then takes the current state as the new baseline.
    /// </summary>
    private void SaveHistory()
    {
        if (undoEnabled && stateBeforeEdit != null)
        {
            history.Push(stateBeforeEdit);
            future.Clear();
        }

        var state = GetState();
        if (!state.Equals(stateBeforeEdit))
        {
            stateBeforeEdit = state;
        }
    }

    private void UpdateRtf(string text)
    {
        // A false return means the handler cannot format now, and the whole pass, including the
        // error callback, is skipped.
        if (!Handler.StartFormatting())
        {
            return;
        }

        updating = true;
        UpdateErrors.Invoke(text);

        UpdateFormatting(text, language.GetSyntaxColoringString(text));
        updating = false;

        Handler.EndFormatting();
    }

    /// <summary>
    /// Walks the coloring items in order, assuming their texts concatenated match text, so start is
    /// each item's character offset and end its inclusive last index clamped to the text.
    /// </summary>
    private void UpdateFormatting(string text, SyntaxColoringString style)
    {
        var start = 0;
        var errorIndexEnd = 0;
        var errorIndex = 0;

        void FormatRangeAsError(Range<int> range)
        {
            Handler.FormatRange(
                range,
                ColorScheme.Controls.TextEditor.TextError,
                BackgroundColor,
                bold: true,
                underline: false
            );
        }

        foreach (var item in style.Items)
        {
            var end = Math.Min(start + item.Text.Length - 1, text.Length - 1);

            // Skipped items are those starting inside an error range already painted, those lying
            // past the text end, and those holding only whitespace apart from newlines.
            if (start < errorIndexEnd || end < start || string.IsNullOrWhiteSpace(item.Text.Replace("\n", "")))
            {
                start = end + 1;
                continue;
            }

            // Moves past error ranges ending before this item; the index only grows, so each range
            // is passed at most once per pass.
            while (errorIndex < errorRanges.Count && errorRanges[errorIndex].End < start)
            {
                errorIndex++;
            }

            // An item wholly inside an error range paints the entire range as an error; with range
            // 4..9 and an item at 5..7, 4..9 turns bold in the error color and errorIndexEnd
            // becomes 9, so an item starting at 8 is skipped. Items only partly overlapping keep
            // their normal style.
            if (errorIndex < errorRanges.Count && errorRanges[errorIndex].Contains(start) && errorRanges[errorIndex].Contains(end))
            {
                var errorRange = errorRanges[errorIndex++];
                FormatRangeAsError(errorRange);
                errorIndexEnd = errorRange.End;
                start = end + 1;
                continue;
            }

            FormatRangeAsStyle(new Range<int>(start, end), item);

            start = end + 1;
        }
    }

    /// <summary>
    /// Runs when the popup reports a chosen item; the replace range is read before hiding because
    /// closing disposes the popup and nulls the field.
    /// </summary>
    private void InsertAutoCompletionItem(AutoCompleteViewModel item)
    {
        if (autoCompletionControl is null)
        {
            return;
        }

        var replaceRange = autoCompletionControl.Info.ReplaceRange;
        HideAutoCompletionList();

        ReplaceText(replaceRange, item.Text);

        if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
        {
            Handler.ScrollToSelection();
        }

        // Resets the undo baseline to the text after insertion.
        stateBeforeEdit = GetState();
    }

    /// <summary>
    /// Clamps the start to the text length; the raised debounce counter makes the resulting text
    /// change format at once.
    /// </summary>
    private void ReplaceText(TextRange range, string replaceText)
    {
        var text = Text;
        var cursor = range.ToCursor(text);
        cursor = cursor > text.Length ? text.Length : cursor;

        suppressInputDebounce++;
        Handler.Replace(cursor, range.Length, replaceText);
        suppressInputDebounce--;
    }

    /// <summary>
    /// Final stage of the text debounce; it does nothing if the control was disposed while the
    /// delay ran.
    /// </summary>
    private void UpdateTextCallback()
    {
        if (IsDisposed)
        {
            return;
        }

        var text = Text;
        if (!lastUpdatedText.Equals(text))
        {
            UpdateText(text);
        }
        else
        {
            UpdateRtf(text);
        }

        lastUpdatedText = text;

        if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
        {
            Handler.ScrollToSelection();
        }
    }

    /// <summary>
    /// Runs when a selection delay ends: records a pending focus baseline, clears the arrow-key
    /// flag so later moves wait for another arrow key, refreshes the popup and only then raises the
    /// base SelectionChanged event, which the override withholds.
    /// </summary>
    private void SelectionChangeCallback()
    {
        SaveInitialOnFocusStateIfNeeded();

        updateAutoCompletionDuringSelectionChanged = false;
        UpdateAutoCompletionListIfNeeded();

        base.OnSelectionChanged(EventArgs.Empty);
    }

    private TextEditorState GetState() => new TextEditorState
    {
        Text = Text,
        Cursor = Handler.CaretIndex,
    };

    /// <summary>
    /// Restores text and caret for undo or redo and makes that state the baseline, so the next edit
    /// pushes it rather than the state left behind.
    /// </summary>
    private void SetState(TextEditorState newState)
    {
        Text = newState.Text;
        CaretIndex = newState.Cursor;
        stateBeforeEdit = newState;
    }

    private void SaveInitialOnFocusStateIfNeeded()
    {
        if (isGotFocused)
        {
            stateBeforeEdit = GetState();
            isGotFocused = false;
        }
    }

    /// <summary>
    /// An empty completion list closes the popup. A visible popup only receives new info; otherwise
    /// any leftover hidden one is disposed, and a new one is created, wired up and placed at the
    /// handler's position converted to screen coordinates.
    /// </summary>
    private void UpdateAutoCompletionList(bool preserveSelection = false)
    {
        var autoCompletionInfo = language.GetAutoCompletionInfo(Text, CaretIndex, Selection.Length());
        if (autoCompletionInfo.FilteredViewModels.Count == 0)
        {
            HideAutoCompletionList();
            return;
        }

        if (autoCompletionControl is not { Visible: true})
        {
            autoCompletionControl?.Dispose();

            autoCompletionControl = new AutoCompletionControl
            {
                Info = autoCompletionInfo,
                Topmost = true,
                ShowActivated = false,
            };

            autoCompletionControl.Shown += OnAutoCompletionControlShown;
            autoCompletionControl.Closed += OnAutoCompletionControlClosed;
            autoCompletionControl.ItemSelected += InsertAutoCompletionItem;

            var pointFAtScreen = PointToScreen(Handler.GetAutoCompletionPopupPosition());
            autoCompletionControl.Location = new Point((int)pointFAtScreen.X, (int)pointFAtScreen.Y);

            // When preserveSelection is false, the -1 sentinel leaves the selection alone on
            // Shown.
            selectionToRestore = preserveSelection ? Selection : new Range<int>(-1);

            autoCompletionControl.Show(this);
        }
        else
        {
            autoCompletionControl.Info = autoCompletionInfo;
        }
    }

    /// <summary>
    /// Refreshes only outside formatting passes, and only if a trigger character was typed or the
    /// popup is already visible; the current selection is kept.
    /// </summary>
    private void UpdateAutoCompletionListIfNeeded()
    {
        if (updating)
        {
            return;
        }

        if (!openAutoCompletion && autoCompletionControl is not { Visible: true })
        {
            return;
        }

        UpdateAutoCompletionList(true);
    }

    /// <summary>
    /// Closing leads to OnAutoCompletionControlClosed, which unsubscribes, disposes and clears the
    /// field.
    /// </summary>
    private void HideAutoCompletionList()
    {
        if (autoCompletionControl is null or { IsDisposed: true })
        {
            return;
        }

        autoCompletionControl.Close();
    }

    private void OnAutoCompletionControlShown(object sender, EventArgs e)
    {
        if (selectionToRestore.Start > -1)
        {
            Selection = selectionToRestore;
        }
    }

    private void OnAutoCompletionControlClosed(object sender, EventArgs e)
    {
        autoCompletionControl.Shown -= OnAutoCompletionControlShown;
        autoCompletionControl.Closed -= OnAutoCompletionControlClosed;
        autoCompletionControl.ItemSelected -= InsertAutoCompletionItem;

        autoCompletionControl.Dispose();
        autoCompletionControl = null;
    }

    /// <summary>
    /// Leaves the popup open when it holds the focus itself.
    /// </summary>
    private void HideAutoCompletionListOnLostFocus()
    {
        if (autoCompletionControl != null && !autoCompletionControl.HasFocus)
        {
            HideAutoCompletionList();
        }
    }

    private void OnWindowsLocationChanged(object sender, EventArgs e)
    {
        HideAutoCompletionList();
    }

    private void OnApplicationIsActiveChanged(object sender, EventArgs e)
    {
        if (!Application.Instance.IsActive)
        {
            HideAutoCompletionList();
        }
    }

    /// <summary>
    /// Undoes the subscriptions made in OnLoadComplete; GotFocus was only added on macOS, so it is
    /// only removed there.
    /// </summary>
    private void OnWindowClosed(object sender, EventArgs e)
    {
        if (sender is Window window)
        {
            HideAutoCompletionList();

            window.LocationChanged -= OnWindowsLocationChanged;
            window.Closed -= OnWindowClosed;

            if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                window.GotFocus -= OnWindowGotFocused;
            }

            Application.Instance.IsActiveChanged -= OnApplicationIsActiveChanged;
        }
    }

    private void OnWindowGotFocused(object sender, EventArgs e)
    {
        if (autoCompletionControl is { Visible: true })
        {
            HideAutoCompletionList();
        }
    }

    /// <summary>
    /// The completion refresh runs for every change, suppressed or not, before openAutoCompletion
    /// is cleared, so a trigger character opens the list once.
    /// </summary>
    protected override void OnTextChanged(EventArgs e)
    {
        UpdateAutoCompletionListIfNeeded();

        openAutoCompletion = false;

        if (suppressTextChanged > 0)
        {
            base.OnTextChanged(EventArgs.Empty);
            return;
        }

        textChangedCancellationTokenSource?.Cancel();
        textChangedCancellationTokenSource?.Dispose();
        textChangedCancellationTokenSource = null;

        // Stays raised until the first delay ends, so changes during it only raise the base event;
        // in the synchronous branch it also keeps changes made while formatting from starting
        // another cycle.
        suppressTextChanged++;

        if (suppressInputDebounce > 0)
        {
            UpdateTextCallback();
            suppressTextChanged--;
        }
        else
        {
            // Two-stage debounce: after a change, further changes during the first
            // DEBOUNCE_INTERVAL are absorbed; a second wait tied to the token then runs
            // UpdateTextCallback, so a burst is formatted about two intervals after it begins
            // unless an edit in the second wait cancels it and restarts.
            textChangedCancellationTokenSource = new CancellationTokenSource();
            
            TaskUtil.FireAndForget(
                GuiThreadUtils
                    .ExecuteWithDelay(
                        DEBOUNCE_INTERVAL,
                        () =>
                        {
                            suppressTextChanged--;

                            TaskUtil
                                .FireAndForget(
                                    GuiThreadUtils
                                        .ExecuteWithDelay(
                                            DEBOUNCE_INTERVAL,
                                            () =>
                                            {
                                                UpdateTextCallback();
                                                textChangedCancellationTokenSource?.Dispose();
                                                textChangedCancellationTokenSource = null;
                                            },
                                            textChangedCancellationTokenSource.Token
                                        )
                                );
                        }
                    )
            );
        }

        base.OnTextChanged(EventArgs.Empty);
    }

    /// <summary>
    /// Runs once, since it unsubscribes itself; it puts the caret at the start and subscribes to
    /// the parent window and application so the popup closes when the window moves or closes or the
    /// app goes inactive.
    /// </summary>
    private void OnLoadComplete(object sender, EventArgs e)
    {
        LoadComplete -= OnLoadComplete;

        CaretIndex = 0;

        parentWindow = ParentWindow;
        if (parentWindow != null)
        {
            parentWindow.LocationChanged += OnWindowsLocationChanged;
            parentWindow.Closed += OnWindowClosed;

            if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                parentWindow.GotFocus += OnWindowGotFocused;
            }

            Application.Instance.IsActiveChanged += OnApplicationIsActiveChanged;
        }
    }

    protected override void OnGotFocus(EventArgs e)
    {
        isGotFocused = true;
        base.OnGotFocus(e);
    }

    protected override void OnLostFocus(EventArgs e)
    {
        isGotFocused = false;

        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            HideAutoCompletionListOnLostFocus();
        }
        else
        {
            // we trigger first a callback with a small delay while it might happen that
            // the focus moves on to the auto completion control. If the callback still
            // runs, it hides the control again, making it invisible for the user.
            TaskUtil.FireAndForget(GuiThreadUtils.ExecuteWithDelay(FOCUS_INTERVAL, HideAutoCompletionListOnLostFocus));
        }

        base.OnLostFocus(e);
    }

    /// <summary>
    /// A click after focusing records the undo baseline.
    /// </summary>
    protected override void OnMouseUp(MouseEventArgs e)
    {
        SaveInitialOnFocusStateIfNeeded();

        base.OnMouseUp(e);
    }

    /// <summary>
    /// The popup's position is set only at creation, so clicks and resizes close it instead of
    /// leaving it misplaced.
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs e)
    {
        HideAutoCompletionList();

        base.OnMouseDown(e);
    }

    protected override void OnSizeChanged(EventArgs e)
    {
        HideAutoCompletionList();

        base.OnSizeChanged(e);
    }

    /// <summary>
    /// Selection changes are acted on only after Left or Right with the popup visible; a pending
    /// callback blocks new ones, and the base event is raised later by SelectionChangeCallback.
    /// </summary>
    protected override void OnSelectionChanged(EventArgs e)
    {
        if (suppressSelectionChanged > 0 || !updateAutoCompletionDuringSelectionChanged)
        {
            return;
        }

        suppressSelectionChanged++;

        TaskUtil.FireAndForget(
            GuiThreadUtils
                .ExecuteWithDelay(
                    DEBOUNCE_INTERVAL,
                    () =>
                    {
                        SelectionChangeCallback();
                        suppressSelectionChanged--;
                    }
                )
        );
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        selectionToRestore = new Range<int>(-1);
        var cursor = CaretIndex;

        var pressedChar = keysPressedProvider.GetPressedChar(e);
        // With the popup visible, a confirm character inserts the active item and is swallowed.
        if (autoCompletionControl is { Visible: true } && language.IsConfirmChar(pressedChar, Text, cursor))
        {
            e.Handled = true;
            autoCompletionControl.ActivateItem();
            return;
        }

        // A trigger character only sets a flag; the list opens on the text change this key causes.
        if (language.IsTriggerChar(pressedChar, Text, cursor))
        {
            openAutoCompletion = true;
        }

        // Ctrl+Space opens the list on demand without preserving the selection and is swallowed
        // even when the popup is already open.
        if (e.KeyData == (Keys.Control | Keys.Space))
        {
            if (autoCompletionControl is not { Visible: true })
            {
                UpdateAutoCompletionList();
            }

            e.Handled = true;
            return;
        }

        // On Windows, Z and Y with the common modifier use this class's stacks: undo moves the
        // current state to future and restores the top of history, and redo does the reverse; with
        // an empty stack the key is still swallowed.
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            if (keysPressedProvider.CommonModifierPressed && e.Key == Keys.Z)
            {
                if (history.Count > 0)
                {
                    future.Push(GetState());

                    undoEnabled = false;
                    SetState(history.Pop());
                    undoEnabled = true;
                }

                e.Handled = true;
                return;
            }

            if (keysPressedProvider.CommonModifierPressed && e.Key == Keys.Y)
            {
                if (future.Count > 0)
                {
                    history.Push(GetState());

                    undoEnabled = false;
                    SetState(future.Pop());
                    undoEnabled = true;
                }

                e.Handled = true;
                return;
            }
        }

        if (autoCompletionControl is { Visible: true })
        {
            // Left and Right skip the base handler but are not marked handled; the flag lets the
            // selection change that follows refresh the list.
            if (e.Key is Keys.Left or Keys.Right)
            {
                updateAutoCompletionDuringSelectionChanged = true;
                return;
            }

            // Other keys go to the popup instead of the base handler.
            autoCompletionControl.HandleKeyDown(e);
        }
        else
        {
            base.OnKeyDown(e);
        }
    }

    /// <summary>
    /// Detaches the handlers added in OnLoadComplete and the popup's ItemSelected handler, and
    /// disposes the pending debounce token source.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (autoCompletionControl != null)
            {
                autoCompletionControl.ItemSelected -= InsertAutoCompletionItem;
            }

            if (parentWindow != null)
            {
                parentWindow.LocationChanged -= OnWindowsLocationChanged;
                parentWindow.Closed -= OnWindowClosed;

                if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                {
                    parentWindow.GotFocus -= OnWindowGotFocused;
                }

                Application.Instance.IsActiveChanged -= OnApplicationIsActiveChanged;
            }

            textChangedCancellationTokenSource?.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Maps the item's font flags onto FormatRange's options and paints the range over the control
    /// background.
    /// </summary>
    private void FormatRangeAsStyle(Range<int> range, SyntaxColoringItem item)
    {
        var syntaxFontStyle = item.Style.SyntaxFontStyle;

        Handler.FormatRange(
            range,
            item.Style.Color,
            BackgroundColor,
            bold: syntaxFontStyle.HasFlag(SyntaxFontStyle.Bold),
            italic: syntaxFontStyle.HasFlag(SyntaxFontStyle.Italic),
            strikethrough: syntaxFontStyle.HasFlag(SyntaxFontStyle.Strikeout),
            underline: syntaxFontStyle.HasFlag(SyntaxFontStyle.Underline)
        );
    }
}
