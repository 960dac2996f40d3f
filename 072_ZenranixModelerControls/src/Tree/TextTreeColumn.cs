/*
 * Text box cell used as a tree column. The constructor binds the text, an optional read-only flag
 * and a tooltip property name. Init picks a wrapping or non-wrapping style, and CreatePanel builds
 * a panel that reports mouse events to the handler given to Init.
 */
using System;
using Eto;
using Eto.Forms;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.Tree;

/// <summary>
/// Column that displays the text of a bound property, optionally with a read-only binding and a tooltip property.
/// </summary>
[Handler(typeof(TextTreeColumn.ITextTreeColumnHandler))]
public class TextTreeColumn : TextBoxCell, ITextColumn, ITreeColumn
{
    #region Properties

    public TextTreeColumn(string textPropertyName, string? readOnlyPropertyName = null, string? toolTipPropertyName = null)
    {
        ToolTipPropertyName = toolTipPropertyName;
        Binding = Eto.Forms.Binding.Property<string>(textPropertyName);
        // With no read-only property name, ReadOnlyBinding stays null.
        if (!string.IsNullOrEmpty(readOnlyPropertyName))
        {
            ReadOnlyBinding = Eto.Forms.Binding.Property<bool>(readOnlyPropertyName);
        }
    }

    public LocalizableString HeaderText { get; set; } = LocalizableString.Empty;
    public bool Resizable { get; set; } = true;

    public bool Editable { get; set; }

    public TreeColumnWidth Width { get; set; }
    public bool Wrap { get; set; }

    public Func<bool> GetVisibility { get; set; } = () => true;

    public IIndirectBinding<bool>? ReadOnlyBinding { get; }
    #endregion

    public string? ToolTipPropertyName { get; }
    private ITreeControlMouseHandler? mouseHandler;

    public void Init(ITreeControlMouseHandler handler)
    {
        mouseHandler = handler;
        // The style is chosen once here, so Wrap must be set before Init.
        Style = Wrap ? "TreeColumnStyletTextBoxWrap" : "TreeColumnStyletTextBoxNoWrap";
    }

    public Control CreatePanel()
    {
        var cellPanel = new CustomTreeColumnPanel();
        // Before Init, mouseHandler is null and is passed on as such.
        cellPanel.Init(mouseHandler);
        return cellPanel;
    }

    public interface ITextTreeColumnHandler : ITextBoxCellHandler;
}
