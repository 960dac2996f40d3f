/*
 * Kinds of rich-text message parts: title, paragraph, internal or external link, image and empty
 * expanded panel.
 */
namespace Zenranix.Modeler.Controls.Messages
{
    public enum RichTextMessageType
    {
        Title,
        Paragraph,
        InternalLink,
        ExternalLink,
        Image,
        EmptyExpandedPanel
    }
}
