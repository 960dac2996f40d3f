using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Forms;
using Zenranix.Modeler.Controls.ViewModels;
using System;

namespace Zenranix.Modeler.Controls.Popups;

/// <summary>
/// A form that pops up when triggered, used to implement popup windows.
/// One instance of the popup is shared between different popup triggering elements.
/// The triggering element need to provide the content of the poppup window.
/// </summary>
public abstract class PopupForm : TransparentForm
{
    protected PopupForm()
    {
        Style = PopupStyling.POPUP_WINDOW_STYLE;

        this.BindDataContext(t => t.Visible, (PopupViewModel vm) => vm.Visible);
    }

    /// <summary>
    /// Gets the Menu controls with which the user can interact.
    /// </summary>
    protected abstract Control GetContent();

    private PopupViewModel ViewModel
    {
        get => (PopupViewModel)DataContext;
    }

    public Color BackgroundColor { get; set; }
    public Color BorderColor { get; set; }

    public int BorderRadius { get; set; }

    public override void Close()
    {
        BeginInvokeOnIdle(base.Close);
    }

    /// <summary>
    /// Shared form: the handler is removed from the old content before it is replaced, so resizing
    /// a discarded panel no longer moves the form.
    /// </summary>
    public override void Show(Control owner)
    {
        if (Content != null)
        {
            Content.SizeChanged -= OnPopupSizeChanged;
        }

        BuildContent();

        if (Content != null)
        {
            Content.SizeChanged += OnPopupSizeChanged;
        }

        base.Show(owner);
        ViewModel.Show();
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);

        // Unlike Popup, Escape always hides here; HideOnEsc is not consulted.
        if (e.Key == Keys.Escape)
        {
            Hide();
        }
    }

    protected virtual void Hide()
    {
        Visible = false;
        ViewModel.Hide();
    }

    /// <summary>
    /// The handler is removed before base disposal, while Content is still reachable.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && Content != null)
        {
            Content.SizeChanged -= OnPopupSizeChanged;
        }

        base.Dispose(disposing);
    }

    private void BuildContent()
    {
        Content = new Panel
        {
            // By setting the width of the parent panel in the window, all the controls in the window/dialog
            // will be anchored positional & horizontally to the parent panel. This is done, because in Group/Table
            // layout the Window/Dialog expands to the smallest width possible.
            Size = new Size(ViewModel.Width, -1),
            Content = new Panel
            {
                Style = PopupStyling.POPUP_FORM_CONTENT_STYLE,
                Content = GetContent()
            }
        };
    }

    private void OnPopupSizeChanged(object sender, EventArgs e)
    {
        Location = GetLocation();
    }

    private Point GetLocation()
    {
        return ViewModel.GetLocation(Content.Bounds);
    }
}
