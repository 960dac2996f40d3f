/*
 * Builds a grid toolbar button through fluent setters and then adds it to the grid's toolbar. Each
 * setter stores its value and returns the same instance, so calls chain before AddToolBarItem
 * runs. When clicked, the button calls the action with the grid's selection as read at click time,
 * and the grid queries the explicit interface members for caption, enabled and visible states and
 * shortcut data.
 */
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Grids;

public class EtoGridToolButton<TObj> : IEtoGridToolBarItem<TObj> where TObj : class
{
    private LocalizableString label;
    private readonly Action<IList<TObj>> action;
    private Image? image;
    private Func<IList<TObj>, Result>? getEnabled;
    private Func<IList<TObj>, bool>? getVisible;
    private bool isDefaultButton;
    private Keys shortcutKey;
    private string shortcutKeyText = "";

    internal EtoGridToolButton(LocalizableString label, Action<IList<TObj>> action)
    {
        this.label = label;
        this.action = action;
    }

    [PublicAPI]
    public EtoGridToolButton<TObj> Caption(LocalizableString _label)
    {
        ValidateMore.LocalizableStringArgument(_label, nameof(_label));
        label = _label;

        return this;
    }

    [PublicAPI]
    public EtoGridToolButton<TObj> Image(Image? _image)
    {
        image = _image;

        return this;
    }

    [PublicAPI]
    public EtoGridToolButton<TObj> Enabled(Func<IList<TObj>, Result>? _getEnabled)
    {
        getEnabled = _getEnabled;

        return this;
    }

    /// <summary>
    /// Wraps a fixed flag as a conditional Result with an empty message, replacing any earlier
    /// enabled function.
    /// </summary>
    [PublicAPI]
    public EtoGridToolButton<TObj> Enabled(bool enabled) => Enabled(_ => Result.Conditional(enabled, LocalizableString.Empty));

    [PublicAPI]
    public EtoGridToolButton<TObj> Visible(Func<IList<TObj>, bool> _getVisible)
    {
        getVisible = _getVisible;

        return this;
    }

    [PublicAPI]
    public EtoGridToolButton<TObj> Visible(bool visible) => Visible(_ => visible);

    [PublicAPI]
    public EtoGridToolButton<TObj> DefaultButton(bool _isDefaultButton = true)
    {
        isDefaultButton = _isDefaultButton;
        // Turning the default flag on binds Enter and its text; turning it off clears both, so a
        // ShortcutKey call must come after this one for its key to remain.
        shortcutKey = _isDefaultButton ? Keys.Enter : Keys.None;
        shortcutKeyText = _isDefaultButton ? "Enter" : "";

        return this;
    }

    [PublicAPI]
    public EtoGridToolButton<TObj> ShortcutKey(Keys _shortcutKey, string _shortcutKeyText)
    {
        shortcutKey = _shortcutKey;
        shortcutKeyText = _shortcutKeyText;

        return this;
    }

    public virtual void AddToolBarItem(Grid<TObj> grid)
    {
        // Without a toolbar nothing is added and ToolBarItemViewModel stays null; image may be
        // null.
        ToolBarItemViewModel = grid.ToolBar?.AddButton(image, () => action(grid.GetSelectedItems()), label);
    }

    /// <summary>
    /// With no enabled function the button counts as enabled and Success is returned.
    /// </summary>
    Zenranix.Modeler.Utility.Result IEtoGridToolBarItem<TObj>.IsEnabled(IList<TObj> selectedObjects) => getEnabled?.Invoke(selectedObjects) ?? Zenranix.Modeler.Utility.Result.Success();

    /// <summary>
    /// Visible unless a visibility function is set and returns false.
    /// </summary>
    bool IEtoGridToolBarItem<TObj>.IsVisible(IList<TObj> selectedObjects) => getVisible == null || getVisible(selectedObjects);

    public ToolBarItemViewModel? ToolBarItemViewModel { get; private set; }

    LocalizableString IEtoGridToolBarItem<TObj>.Caption => label;

    bool IEtoGridToolBarItem<TObj>.IsDefaultButton => isDefaultButton;

    Keys IEtoGridToolBarItem<TObj>.ShortcutKey => shortcutKey;

    string IEtoGridToolBarItem<TObj>.ShortcutKeyText => shortcutKeyText;
}
