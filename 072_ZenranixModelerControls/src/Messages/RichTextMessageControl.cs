/*
 * Panel that renders a RichTextMessageViewModel as a vertical stack. Each message definition
 * becomes a label, a link button, an image or an expanding empty panel. Visibility is bound to the
 * view model. The whole stack is rebuilt whenever the Messages property changes, so each added
 * message triggers a full rebuild.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Buttons;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Messages;

public class RichTextMessageControl : Panel
{
    private readonly RichTextMessageViewModel viewModel;

    public RichTextMessageControl(RichTextMessageViewModel viewModel)
    {
        this.viewModel = viewModel;
        // Subscribed before the first build, so any change to Messages after construction replaces
        // the content.
        this.viewModel.PropertyChanged += OnViewModelPropertyChanged;
        // The binding reads from DataContext, which is set to this view model on the next line.
        this.BindDataContext(panel => panel.Visible, (RichTextMessageViewModel vm) => vm.Visible);

        this.DataContext = viewModel;
        Content = CreateContent();
    }

    private void OnViewModelPropertyChanged(object a, PropertyChangedEventArgs args)
    {
        if (args.PropertyName == nameof(RichTextMessageViewModel.Messages))
        {
            // The content is replaced wholesale rather than patched, and the old controls are
            // dropped.
            Content = CreateContent();
        }
    }

    private Control CreateContent()
    {
        var content = new StackLayout
        {
            Style = RichTextMessageStyling.RICH_TEXT_MESSAGE_CONTROL_STYLE
        };
        content.Items.AddRange(viewModel.Messages.Select(CreateItem));
        return content;
    }

    /// <summary>
    /// Labels, buttons and image views become stack items through Eto's conversion from Control.
    /// Only the empty panel is wrapped explicitly, with expand set so that it takes up the
    /// remaining space.
    /// </summary>
    private static StackLayoutItem CreateItem(RichTextMessageDefinition message)
    {
        switch (message.Type)
        {
            case RichTextMessageType.Title:
                return new Label
                {
                    Style = RichTextMessageStyling.RICH_TEXT_MESSAGE_CONTROL_TITLE_STYLE,
                    Text = message.Text
                };
            case RichTextMessageType.Paragraph:
                return new Label
                {
                    Style = RichTextMessageStyling.RICH_TEXT_MESSAGE_CONTROL_PARAGRAPH_STYLE,
                    Text = message.Text
                };
            case RichTextMessageType.InternalLink:
                return new InternalLinkButton(message.Text, message.OnClick);
            case RichTextMessageType.ExternalLink:
                return new ExternalLinkButton(message.Text, message.Url, message.Subject, message.Feature);
            case RichTextMessageType.Image:
                // When the definition has no ImageSize, a size of -1 by -1 leaves the image view
                // to size itself.
                return new ImageView
                {
                    Image = message.Image,
                    Size = message.ImageSize ?? new Size(-1, -1)
                };
            case RichTextMessageType.EmptyExpandedPanel:
                return new StackLayoutItem(new Panel(), expand: true);
            default:
                // Any type without a case here throws.
                throw new ArgumentOutOfRangeException($"{message.Type} cannot be created.");
        }
    }
}
