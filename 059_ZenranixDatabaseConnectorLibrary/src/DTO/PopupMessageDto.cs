/*
 * Adds a popup text and type to a database configuration; Type starts as UnKnown, the enum's zero
 * value.
 */
using Zenranix.DatabaseConnector.Library.Enums;

namespace Zenranix.DatabaseConnector.Library.DTO
{
    public class PopupMessageDto : DatabaseConfigurationDto
    {
        public PopupMessageType Type { get; set; }

        public string Message { get; set; } = string.Empty;
    }
}
