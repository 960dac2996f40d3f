/*
 * Toolbar button that shows the Checked flag of a ToggleButtonViewModel through its style. It
 * listens to the view model's PropertyChanged. When Checked changes, it picks a checked or
 * unchecked style and raises CheckedChanged. The state-based style first replaces the
 * constructor's plain style once loading completes.
 */
using System;
using System.ComponentModel;
using Eto.Forms;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;

namespace Zenranix.Modeler.Controls.ToolBar.Controls;

public class CheckButton : Button
{
    public CheckButton(ToggleButtonViewModel viewModel) : base(viewModel)
    {
        this.Style = "ToolBarButtonStyle";
        viewModel.PropertyChanged += OnViewModelPropertyChanged;
    }

    /// <summary>
    /// Casts DataContext; this throws if the data context holds another type.
    /// </summary>
    private ToggleButtonViewModel ViewModel => (ToggleButtonViewModel)this.DataContext;



    public event EventHandler<EventArgs> CheckedChanged;

    protected override void OnLoadComplete(EventArgs e)
    {
        base.OnLoadComplete(e);
        UpdateStyle();
    }

    protected virtual void UpdateStyle()
    {
        if (ViewModel.Checked)
        {
            // The highlight type only matters while checked; unchecked always uses one style.
            this.Style = ViewModel.ToggleButtonHighlightType switch
            {
                ToggleButtonHighlightType.Error => "ToolBarButtonErrorHighlightCheckedStyle",
                ToggleButtonHighlightType.Warning => "ToolBarButtonWarningHighlightCheckedStyle",
                ToggleButtonHighlightType.Action => "ToolBarButtonActionHighlightCheckedStyle",
                _ => "ToolBarButtonCheckedStyle"
            };
        }
        else
        {
            this.Style = "ToolBarButtonUncheckedStyle";
        }
    }

    protected virtual void OnCheckedChanged(object sender, EventArgs eventArgs)
    {
        this.UpdateStyle();
        this.CheckedChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Unsubscribes from the view model so it no longer holds a reference to this button through
    /// the event.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Changes to any other property are ignored.
    /// </summary>
    private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(ToggleButtonViewModel.Checked))
        {
            this.OnCheckedChanged(sender, e);
        }
    }
}
