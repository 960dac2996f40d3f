/*
 * Immutable description of one rich text message element: text, title, internal or external link,
 * image, or empty expanding panel. Private constructors check the fields each kind needs and throw
 * when one is missing. Internal factory methods pick the constructor and type, so only valid
 * combinations can be created.
 */
using System;
using Eto.Drawing;
using Zenranix.Common;

namespace Zenranix.Modeler.Controls.Messages;

public class RichTextMessageDefinition
{
    public Image Image { get; }
    public Size? ImageSize { get; }
    public string Text { get; }
    public Action OnClick { get; }
    public RichTextMessageType Type { get; }
    public Uri Url { get; }
    public string Subject { get; }
    public string Feature { get; }


    /// <summary>
    /// Both null and empty text throw ArgumentNullException. The link constructors chain here, so
    /// their labels are checked the same way.
    /// </summary>
    private RichTextMessageDefinition(RichTextMessageType type, [NotNull] string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            throw new ArgumentNullException(nameof(text));
        }

        Type = type;
        Text = text;
    }

    private RichTextMessageDefinition(
        RichTextMessageType type,
        [NotNull] string text, [NotNull] Uri uri,
        string subject, string feature)
        : this(type, text) 
    {
        // Subject and Feature may be null; only the URI is required.
        Url = uri ?? throw new ArgumentNullException(nameof(uri));
        Subject = subject;
        Feature = feature;
    }

    private RichTextMessageDefinition(RichTextMessageType type, [NotNull] string text, [NotNull] Action onClick)
        : this(type, text)
    {
        OnClick = onClick ?? throw new ArgumentNullException(nameof(onClick));
    }

    /// <summary>
    /// Image elements carry no text, and a null ImageSize lets the control size the image itself.
    /// </summary>
    private RichTextMessageDefinition([NotNull]Image image, Size? imageSize = null)
    {
        Image = image ?? throw new ArgumentNullException(nameof(image));
        ImageSize = imageSize;
        Type = RichTextMessageType.Image;
    }

    /// <summary>
    /// The empty panel has no content; this constructor only sets its type.
    /// </summary>
    private RichTextMessageDefinition()
    {
        Type = RichTextMessageType.EmptyExpandedPanel;
    }

    internal static RichTextMessageDefinition CreateParagraph(string text)
    {
        return new RichTextMessageDefinition(RichTextMessageType.Paragraph, text);
    }

    internal static RichTextMessageDefinition CreateTitle(string title)
    {
        return new RichTextMessageDefinition(RichTextMessageType.Title, title);
    }

    internal static RichTextMessageDefinition CreateInternalLink(string label, Action action)
    {
        return new RichTextMessageDefinition(RichTextMessageType.InternalLink, label, action);
    }

    internal static RichTextMessageDefinition CreateExternalLink(string label, Uri uri, string subject, string feature)
    {
        return new RichTextMessageDefinition(RichTextMessageType.ExternalLink, label, uri, subject, feature);
    }

    internal static RichTextMessageDefinition CreateImage([NotNull]Image image, Size? imageSize = null)
    {
        return new RichTextMessageDefinition(image, imageSize);
    }

    internal static RichTextMessageDefinition CreateEmptyExpandedPanel()
    {
        return new RichTextMessageDefinition();
    }
}
