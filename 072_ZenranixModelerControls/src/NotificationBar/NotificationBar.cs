/*
 * Shows a one-row bar with an icon, a message, an optional action button and an optional close
 * button, all bound to a NotificationBarViewModel held as the DataContext. The constructor sets
 * the DataContext first, because every binding and the style lookup read from it, and then
 * subscribes to the view model's property changes. The outer panel and its inner StackLayout both
 * get a style chosen from the view model's NotificationBarType. When that type changes,
 * UpdateStyle reapplies the style to both. Disposing the bar unsubscribes from the view model and
 * disposes it, so the bar owns its view model.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Buttons;
using System;
using System.ComponentModel;

namespace Zenranix.Modeler.Controls.NotificationBar;

public class NotificationBar : Panel
{
    /// <summary>
    /// Null when the DataContext is not a NotificationBarViewModel; the members below dereference
    /// it without a check.
    /// </summary>
    private NotificationBarViewModel ViewModel => DataContext as NotificationBarViewModel;

    public NotificationBar(NotificationBarViewModel viewModel)
    {
        DataContext = viewModel;

        // One-way, so setting vm.Visible to false (as the close button does) hides the whole bar.
        this.BindDataContext(notificationBar => notificationBar.Visible, (NotificationBarViewModel vm) => vm.Visible, DualBindingMode.OneWay);

        ViewModel.PropertyChanged += OnViewModelPropertyChanged;

        // The same type style is set on this Panel and on the inner StackLayout;
        // NotificationBarStyling gives the outer panel the border colour and the inner layout the
        // background colour.
        Style = GetStyleByType();
        Content = CreateContent();
    }

    private Control CreateContent()
    {
        var imageView = new ImageView
        {
            Style = NotificationBarStyling.NOTIFICATION_BAR_STYLE
        };

        imageView.BindDataContext(iv => iv.Image, (NotificationBarViewModel vm) => vm.Icon, DualBindingMode.OneWay);

        var label = new Label
        {
            Style = NotificationBarStyling.NOTIFICATION_BAR_STYLE,
            ID = "label"
        };

        // The message is cast to string for display; the back-converter returns null, since the
        // label never writes text back.
        label.BindDataContext(control => control.Text, (NotificationBarViewModel vm) => vm.Message, localizableString => (string)localizableString, _ => null);

        var button = new Button
        {
            ID = "button"
        };

        button.BindDataContext(b => b.Text, (NotificationBarViewModel vm) => vm.ButtonText, localizableString => (string)localizableString, _ => null);
        button.BindDataContext(b => b.Command, (NotificationBarViewModel vm) => vm.ButtonCommand, DualBindingMode.OneWay);
        // The button is shown only when a command exists; with a null ButtonCommand it is hidden,
        // even when ButtonText is set.
        button.BindDataContext(b => b.Visible, (NotificationBarViewModel vm) => vm.ButtonCommand != null, DualBindingMode.OneWay);

        // Closing only sets the view model's Visible to false; the Visible binding in the
        // constructor then hides the bar.
        var closeButton = new CustomStateButton((_, _) => ViewModel.Visible = false)
        {
            Style = NotificationBarStyling.NOTIFICATION_BAR_STYLE
        };

        closeButton.BindDataContext(cb => cb.Visible, (NotificationBarViewModel vm) => vm.HasCloseButton, DualBindingMode.OneWay);

        return new StackLayout
        {
            Style = GetStyleByType(),
            Items =
            {
                imageView,
                new StackLayoutItem(label, expand: true),
                new StackLayoutItem(button),
                closeButton
            }
        };
    }

    private void UpdateStyle()
    {
        if (Content is not StackLayout panel)
        {
            return;
        }

        // Both the panel and the layout must change together, or the border and background colours
        // would belong to different types.
        Style = panel.Style = GetStyleByType();
    }

    private string GetStyleByType()
    {
        // Any unlisted enum value throws, including during construction.
        return ViewModel.NotificationBarType switch
        {
            NotificationBarType.Danger => NotificationBarStyling.NOTIFICATION_BAR_DANGER_TYPE_STYLE,
            NotificationBarType.Info => NotificationBarStyling.NOTIFICATION_BAR_INFO_TYPE_STYLE,
            NotificationBarType.Success => NotificationBarStyling.NOTIFICATION_BAR_SUCCESS_TYPE_STYLE,
            NotificationBarType.Warning => NotificationBarStyling.NOTIFICATION_BAR_WARNING_TYPE_STYLE,
            NotificationBarType.Neutral => NotificationBarStyling.NOTIFICATION_BAR_NEUTRAL_TYPE_STYLE,
            _ => throw new InvalidOperationException("Invalid NotificationBarType specified.")
        };
    }

    private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(ViewModel.NotificationBarType))
        {
            UpdateStyle();
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Unsubscribe before disposing so the handler cannot run against a disposed view
            // model.
            ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
            ViewModel.Dispose();
        }

        base.Dispose(disposing);
    }
}
