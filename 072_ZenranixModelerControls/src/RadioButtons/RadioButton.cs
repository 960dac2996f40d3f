/*
 * Shows a radio button as a toggle button whose named Eto style follows its RadioButtonViewModel.
 * The constructor picks a text or icon style from the view model's kind. UpdateStyle picks a
 * position style and then a state style, and mouse enter and leave swap in hover styles while the
 * button is enabled. The view model is read back from DataContext, so the base constructor must
 * have set it. Changes to IsFirst, IsLast or Enabled re-run UpdateStyle, and Dispose detaches the
 * handlers the constructor attached.
 */
using System;
using System.ComponentModel;
using Eto.Forms;
using Zenranix.Modeler.Controls.RadioButtons.ViewModels;
using Zenranix.Modeler.Controls.ToolBar.Controls;

namespace Zenranix.Modeler.Controls.RadioButtons;

public class RadioButton : CheckButton
{
    /// <summary>
    /// The cast throws if DataContext holds some other type.
    /// </summary>
    private RadioButtonViewModel ViewModel => (RadioButtonViewModel)DataContext;

    public RadioButton(RadioButtonViewModel viewModel)
        : base(viewModel)
    {
        // Any kind other than Text or Icon throws, so the button is never built.
        Style = viewModel.ButtonKind switch
        {
            RadioButtonKind.Text => RadioButtonStyling.RADIO_BUTTON_TEXT_STYLE,
            RadioButtonKind.Icon => RadioButtonStyling.RADIO_BUTTON_ICON_STYLE,
            _ => throw new InvalidOperationException()
        };

        viewModel.PropertyChanged += OnViewModelPropertyChanged;
        MouseEnter += OnMouseEnter;
        MouseLeave += OnMouseLeave;
    }

    protected override void UpdateStyle()
    {
        // The position style is assigned first and the state style right after it, so Style ends
        // up holding the state style; for example, an enabled, checked middle button gets MIDDLE
        // and then CHECKED.
        if (ViewModel.IsFirst)
            Style = RadioButtonStyling.RADIO_BUTTON_LEFT_STYLE;
        else if (ViewModel.IsLast)
            Style = RadioButtonStyling.RADIO_BUTTON_RIGHT_STYLE;
        else
            Style = RadioButtonStyling.RADIO_BUTTON_MIDDLE_STYLE;

        if (ViewModel.Enabled)
            Style = ViewModel.Checked ? RadioButtonStyling.RADIO_BUTTON_CHECKED_STYLE : RadioButtonStyling.RADIO_BUTTON_UNCHECKED_STYLE;
        else
            Style = ViewModel.Checked ? RadioButtonStyling.RADIO_BUTTON_DISABLED_CHECKED_STYLE : RadioButtonStyling.RADIO_BUTTON_DISABLED_STYLE;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            MouseEnter -= OnMouseEnter;
            MouseLeave -= OnMouseLeave;
            ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
        }

        base.Dispose(disposing);
    }

    private void OnMouseEnter(object? sender, MouseEventArgs e)
    {
        ViewModel.OnMouseEnter(sender, e);

        // While the button is disabled, the style is left unchanged.
        if (ViewModel.Enabled)
            Style = ViewModel.Checked ? RadioButtonStyling.RADIO_BUTTON_HOVERED_CHECKED_STYLE : RadioButtonStyling.RADIO_BUTTON_HOVERED_UNCHECKED_STYLE;
    }

    private void OnMouseLeave(object? sender, MouseEventArgs e)
    {
        ViewModel.OnMouseLeave(sender, e);

        if (ViewModel.Enabled)
            Style = ViewModel.Checked ? RadioButtonStyling.RADIO_BUTTON_CHECKED_STYLE : RadioButtonStyling.RADIO_BUTTON_UNCHECKED_STYLE;
    }

    private void OnViewModelPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            // Other property names, including Checked, are ignored by this handler.
            case nameof(RadioButtonViewModel.IsFirst):
            case nameof(RadioButtonViewModel.IsLast):
            case nameof(RadioButtonViewModel.Enabled):
                UpdateStyle();
                return;
        }
    }
}
