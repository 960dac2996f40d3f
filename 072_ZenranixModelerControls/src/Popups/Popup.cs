using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Dialogs;
using Zenranix.Modeler.Controls.ViewModels;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

namespace Zenranix.Modeler.Controls.Popups;

/// <summary>
/// Floating dialog placed by its PopupViewModel; the DataContext must be a PopupViewModel before
/// Show is called, since every member casts it without a check.
/// </summary>
public abstract class Popup : TransparentDialog
{
    protected Popup()
    {
        Style = PopupStyling.POPUP_WINDOW_STYLE;

        this.BindDataContext(t => t.Visible, (PopupViewModel vm) => vm.Visible);
    }

    /// <summary>
    /// Gets the Menu controls with which the user can interact.
    /// </summary>
    protected abstract Control GetContent();

    protected PopupViewModel ViewModel
    {
        get
        {
            Contract.Ensures(Contract.Result<PopupViewModel>() != null);

            return (PopupViewModel)DataContext;
        }
    }

    public Color BackgroundColor { get; set; }
    public Color BorderColor { get; set; }

    public int BorderRadius { get; set; }

    /// <summary>
    /// Closing is deferred to idle, and the view model is disposed only after the window has
    /// closed.
    /// </summary>
    public override void Close()
    {
        BeginInvokeOnIdle(() =>
        {
            base.Close();
            ViewModel.Dispose();
        });
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);

        if (e.Key == Keys.Escape && ViewModel.HideOnEsc)
        {
            Hide();
        }
    }

    protected override void OnLostFocus(EventArgs e)
    {
        base.OnLostFocus(e);

        if (ViewModel.HideOnFocusLost)
        {
            // A click on the toggle control itself also takes focus away; skipping the hide here
            // leaves the toggle to the manager, so the popup is not hidden and then shown again.
            if (!ViewModel.ToggleControlBoundingBox.Contains(new Point(Mouse.Position)))
            {
                Hide();
            }
        }
    }

    internal void Show()
    {
        // By setting the width of the parent panel in the window, all the controls in the window/dialog
        // will be anchored positional & horizontally to the parent panel. This is done, because in Group/Table
        // layout the Window/Dialog expands to the smallest width possible.
        Content = new Panel
        {
            Size = new Size(ViewModel.Width, -1),
            Content = new Panel
            {
                Style = PopupStyling.POPUP_CONTENT_STYLE,
                Content = GetContent()
            }
        };

        // The final size is known only after layout, so the popup is moved each time its content
        // is resized.
        Content.SizeChanged += (_, _) => Location = ViewModel.GetLocation(Content.Bounds);

        // A dialog that is never shown modally does not raise its load events on its own, and
        // styles hooked to Load would never run.
        if (!Loaded)
        {
            OnPreLoad(EventArgs.Empty);
            OnLoad(EventArgs.Empty);
            OnLoadComplete(EventArgs.Empty);
        }

        Visible = true;
        // Visible is set before the view model is told, so Shown handlers see the window already
        // visible.
        ViewModel.Show();
    }

    protected virtual void Hide()
    {
        Visible = false;
        ViewModel.Hide();
    }
}
