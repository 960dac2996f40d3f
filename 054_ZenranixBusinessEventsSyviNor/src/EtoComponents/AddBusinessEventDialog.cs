/*
 * Shows a read-only summary of one business event and lets the user choose whether the app should
 * publish it, subscribe to it, or both. GetContents builds the controls and keeps the two option
 * checkboxes in fields. OnOkClick later reads those checkboxes, so it relies on GetContents having
 * run first. When at least one option is ticked, the choice is passed on through OnEventsConfirmed
 * as a (publish, subscribe) pair.
 */
using Eto.Forms;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.BusinessEvents.SyviNor.AsyncApiService.Service.Controllers;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.BusinessEvents.SyviNor.EtoComponents;

internal class AddBusinessEventDialog(EventDefinitionModel eventModel, IMessageBoxService messageBoxService, IThemeService themeService) : IDialog
{
    private readonly EventDefinitionModel eventModel = eventModel;
    private readonly IMessageBoxService messageBoxService = messageBoxService;
    private readonly IThemeService themeService = themeService;
    /// <summary>
    /// Assigned only inside GetContents and read by OnOkClick, so they stay null until the contents
    /// have been built.
    /// </summary>
    private CheckBox? serverPublishEvents;
    private CheckBox? serverSubscribeEvents;

    public string Title => "Add Business Event to the App";
    /// <summary>
    /// Raised once per successful OK, just before OnOkClick returns true.
    /// </summary>
    public event EventHandler<(bool publishEvents, bool subscribeEvents)> OnEventsConfirmed;

    public IEnumerable<Control> GetContents()
    {
        var nameText = new TextBox { Text = eventModel.EventName, ID = "Name", ReadOnly = true, BackgroundColor = themeService.InputBoxBackgroundColorReadOnly, TextColor = themeService.DefaultTextColor };
        var descriptionText = new TextArea { Text = eventModel.Description, ReadOnly = true, BackgroundColor = themeService.InputBoxBackgroundColorReadOnly, TextColor = themeService.DefaultTextColor };

        serverPublishEvents = new CheckBox
        {
            Text = "Publish events",
            Width = 180,
            Checked = false
        };

        serverSubscribeEvents = new CheckBox
        {
            Text = "Subscribe to events",
            Width = 180,
            Checked = false
        };

        var generalGroupBox = new GroupBox
        {
            Text = "General",
            Content = new StackLayout
            {
                Items =
                {
                    AddEditControls.CreateLabelAndControlRow("Business event name", nameText),
                    AddEditControls.CreateLabelAndControlRow("Description", descriptionText),
                },
                Spacing = 5,
                Padding = new Eto.Drawing.Padding(5),
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                VerticalContentAlignment = VerticalAlignment.Stretch
            },
            Padding = new Eto.Drawing.Padding(5)
        };

        // Each checkbox both starts checked and is enabled only when the model allows that
        // operation, which overrides the false set in the initializers. For example, CanPublish
        // true and CanSubscribe false gives a ticked, editable publish box and an unticked,
        // greyed-out subscribe box, so an unsupported operation can never be selected.
        serverPublishEvents.Checked = eventModel.CanPublish;
        serverSubscribeEvents.Checked = eventModel.CanSubscribe;
        serverPublishEvents.Enabled = eventModel.CanPublish;
        serverSubscribeEvents.Enabled = eventModel.CanSubscribe;

        var publishLayout = new StackLayout
        {
            Orientation = Orientation.Horizontal,
            Padding = new Eto.Drawing.Padding(6),
            Items = {
                new StackLayoutItem(serverPublishEvents, false)
                {
                    Expand = false
                },
                new StackLayoutItem(
                    new StackLayout
                    {
                        Orientation = Orientation.Vertical,
                        Items = { new Label { Text = "If selected, a PublishedBusinessEvent entity will be created.\nAt least one microflow should publish this business event."}, new LinkButton {Text = "Learn more.", Command = new OpenLink("https://docs.lowcode-vendor.example/appstore/modules/business-events/") } }
                    }, true)
                }
        };

        var subscribeLayout = new StackLayout
        {
            Orientation = Orientation.Horizontal,
            Padding = new Eto.Drawing.Padding(6),
            Items = {
                new StackLayoutItem(serverSubscribeEvents, false)
                {
                    Expand = false
                },
                new StackLayoutItem(
                    new StackLayout
                    {
                        Orientation = Orientation.Vertical,
                        Items = { new Label { Text = "If selected, a ConsumedBusinessEvent entity will be created.\nA handler microflow will be created. This microflow will be triggered when the event is received."}, new LinkButton {Text = "Learn more.", Command = new OpenLink("https://docs.lowcode-vendor.example/appstore/modules/business-events/") } }
                    }, true)
                }
        };

        var serviceGroupBox = new GroupBox
        {
            Content = new StackLayout
            {
                Items =
                {
                    publishLayout,
                    subscribeLayout
                },
                HorizontalContentAlignment = HorizontalAlignment.Stretch
            },
            Text = $"Enabled by the service",
            Padding = new Eto.Drawing.Padding(5)
        };

        // Two group boxes: the event details first, then the publish and subscribe choices.
        return [generalGroupBox, serviceGroupBox];
    }

    public bool OnOkClick()
    {
        // CheckBox.Checked is a nullable bool. If either box is in the indeterminate state, the
        // method returns false silently, without a message and without raising the event.
        if (!serverSubscribeEvents.Checked.HasValue || !serverPublishEvents.Checked.HasValue)
        {
            return false;
        }

        // Both options unticked is refused with an information message, so a confirmed choice
        // always has at least one operation set.
        if (!serverPublishEvents.Checked.Value &&
            !serverSubscribeEvents.Checked.Value)
        {
            messageBoxService.ShowInformation("Select at least one operation that should be added to the app");
            return false;
        }

        // Subscribers receive the final checkbox states in the order publish, then subscribe.
        OnEventsConfirmed?.Invoke(this, (serverPublishEvents.Checked.Value, serverSubscribeEvents.Checked.Value));
        return true;
    }
}
