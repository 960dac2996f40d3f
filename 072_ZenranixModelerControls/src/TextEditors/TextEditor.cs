/*
 * Hosts a code-editing field above a grid of errors, choosing at construction between a rich text
 * area and a handler-backed text box based on an experimental setting. Exactly one of the two
 * fields is set, and every member branches on which one it is. The chosen field is handed
 * callbacks: it calls UpdateErrors with its text, which asks the language for errors, refreshes
 * the grid and marks ranges. Activating a grid row selects that range in the field. Text changes
 * from either field are relayed through TextChangedEvent as the current text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;
using Zenranix.Modeler.Utility.Settings;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Controls.TextEditors;

public class TextEditor : Panel
{
    private readonly Grid<Error> errorsGrid;
    private readonly TextEditorTextBox textBox;
    private readonly RicherEtoTextArea textArea;
    private ErrorCollection errors = new ErrorCollection();

    public event Action<string>? TextChangedEvent;

    public TextEditor()
        : this(new Padding(0))
    { }

    public TextEditor(Padding panelPadding)
    {
        IExperimentalSettingsProvider settingsProvider = DIContainer.ServiceLocator.ObsoleteResolve<IExperimentalSettingsProvider>();

        // The choice is made once here, and later changes to the setting do not swap an existing
        // editor.
        if (settingsProvider.GetSettingValue(ExperimentalFeature.ModernTextEditor))
        {
            textArea = new RicherEtoTextArea() { UpdateErrors = UpdateErrors };
            textArea.TextChanged += OnTextChanged;
            textArea.ID = "RichTextEditor";
        }
        else
        {
            textBox = new TextEditorTextBox() { UpdateErrors = UpdateErrors, InvokeDefaultFormButton = InvokeDefaultFormButton };
            textBox.TextChangedEvent += OnTextChanged;
        }

        // The grid reads the errors field through a lambda, so reassigning it in UpdateErrors and
        // then calling Refresh shows the new list.
        errorsGrid = new Grid<Error>(() => errors, InitErrorsGrid) { Style = TextEditorStyling.TEXT_EDITOR_ERRORS_GRID_STYLE };

        StackLayout stackLayout = new StackLayout { HorizontalContentAlignment = HorizontalAlignment.Stretch };
        // The text component is added with expand set, so it takes the remaining height while the
        // errors grid keeps its styled height beneath it.
        stackLayout.Items.Add(new StackLayoutItem(GetTextComponent(panelPadding), true));
        stackLayout.Items.Add(errorsGrid);

        Content = stackLayout;
    }

    public string Text
    {
        get => textBox == null ? textArea.Text : textBox.Text;
        set
        {
            if (textBox != null)
            {
                textBox.Text = value;
            }
            else
            {
                textArea.Text = value;
            }
        }
    }

    public bool ShowErrors
    {
        get => errorsGrid.Visible;
        set => errorsGrid.Visible = value;
    }

    public bool ReadOnly
    {
        get => textBox != null ? textBox.ReadOnly : textArea.ReadOnly;
        set
        {
            if (textBox != null)
            {
                textBox.ReadOnly = value;
            }
            else
            {
                textArea.ReadOnly = value;
            }
        }
    }

    public bool Multiline
    {
        get => textBox != null ? textBox.Multiline : textArea.Multiline;
        set
        {
            // The single-line style, which sets the editor height to 24, is applied only when
            // switching to single line; setting true leaves the current Style unchanged.
            if (!value)
            {
                Style = TextEditorStyling.TEXT_EDITOR_SINGLE_LINE_STYLE;
            }

            if (textBox != null)
            {
                textBox.Multiline = value;
            }
            else
            {
                textArea.Multiline = value;
            }
        }
    }

    public void SetLanguage(ITextEditorLanguage language)
    {
        if (textBox != null)
        {
            textBox.Language = language;
        }
        else
        {
            textArea.Language = language;
        }
    }

    private void InitErrorsGrid(IEtoGridConfig<Error> config)
    {
        config.AutoSelectFirstRow = false;
        config.RowsActivated += OnErrorActivated;
        config.ShowToolbar = false;
        config.AddIconColumn(error => error.Kind == ErrorKind.Error ? EtoIcons.Error : EtoIcons.Deprecation);
        config.AddTextColumn((LocalizableString)"Line", 1, error => error.Range?.Line.ToString() ?? "");
        // Columns are shown one-based from the range's Column, so a column of 0 displays as 1.
        // Errors without a range show blank line and column cells.
        config.AddTextColumn((LocalizableString)"Column", 1, error => (error.Range?.Column + 1)?.ToString() ?? "");
        config.AddTextColumn((LocalizableString)"Error", 5, error => error.Text).WrapContents();
    }

    private void OnTextChanged(string text)
    {
        TextChangedEvent?.Invoke(text);
    }

    private void OnTextChanged(object? sender, EventArgs e)
    {
        TextChangedEvent?.Invoke(textArea.Text);
    }

    private void OnErrorActivated(List<Error> activatedErrors)
    {
        // Only the first activated row is used. The field receives focus even when that error has
        // no range, and only the rich text area is scrolled explicitly.
        Error error = activatedErrors[0];

        if (error.Range is not null)
        {
            if (textBox != null)
            {
                textBox.SelectRange(error.Range);
            }
            else
            {
                textArea.SelectRange(error.Range);
                textArea.ScrollToSelection();
            }
        }

        if (textBox is not null)
        {
            textBox.Focus();
        }
        else
        {
            textArea.Focus();
        }
    }

    private void UpdateErrors(string text)
    {
        // While the grid is hidden, neither the list nor the error marks are updated.
        if (!ShowErrors)
        {
            return;
        }

        errors = textBox != null
            ? textBox.Language.CheckForErrors(text)
            : textArea.Language.CheckForErrors(text);
        errorsGrid.Refresh();

        // Only entries of kind Error that have a range are marked in the text; other kinds are
        // only listed in the grid. The query is lazy and runs when the marks are applied below.
        IEnumerable<Error> syntaxErrors = errors.Where(e => e.Kind == ErrorKind.Error && e.Range is not null);

        if (textBox != null)
        {
            foreach (Error syntaxError in syntaxErrors)
            {
                textBox.MarkAsError(syntaxError.Range!);
            }
        }
        else
        {
            textArea.MarkAsErrors(text, syntaxErrors.Select(e => e.Range!));
        }
    }

    private bool InvokeDefaultFormButton()
    {
        // Returns false when the editor is not hosted in a Dialog with a default button so the
        // caller can handle the key itself.
        if (ParentWindow is Dialog dialog && dialog.DefaultButton != null)
        {
            dialog.DefaultButton.PerformClick();
            return true;
        }

        return false;
    }

    private Control GetTextComponent(Padding panelPadding)
    {
        // Note that a padding of zero is the default.
        if (panelPadding.IsZero)
        {
            // In the zero-padding case the panel style alone is used: a 1-pixel padding whose
            // background shows as the border.
            return new Panel
            {
                Content = textBox == null ? textArea : textBox,
                Style = TextEditorStyling.TEXT_EDITOR_TEXT_BOX_PANEL_STYLE
            };
        }

        // With a non-zero padding, the text area's own border is removed and the field is wrapped
        // in two panels. The inner one fills the padding with the text box background, and the
        // outer one adds a 1-pixel frame in the tab control border color.
        if (textArea != null)
        {
            textArea.Border = BorderType.None;
        }

        return new Panel
        {
            Content = new Panel
            {
                Content = textBox == null ? textArea : textBox,
                Style = TextEditorStyling.TEXT_EDITOR_TEXT_BOX_PANEL_STYLE,
                BackgroundColor = ColorScheme.Controls.TextBox.BackgroundDefault,
                Padding = panelPadding
            },
            Padding = 1,
            BackgroundColor = ColorScheme.Controls.TabControl.Border
        };
    }

    protected override void Dispose(bool disposing)
    {
        if (IsDisposed)
        {
            return;
        }

        base.Dispose(disposing);

        // Only on explicit disposal are the relay handler detached and the owned field and grid
        // disposed; base disposal runs first.
        if (disposing)
        {
            if (textBox != null)
            {
                textBox.TextChangedEvent -= OnTextChanged;
                textBox.Dispose();
            }
            else
            {
                textArea.TextChanged -= OnTextChanged;
                textArea.Dispose();
            }

            errorsGrid.Dispose();
        }
    }
}
