/*
 * Popup kinds. INFORMATION and Confirmation alias Information and Question, and UnKnown is the
 * zero default.
 */
namespace Zenranix.DatabaseConnector.Library.Enums
{
    public enum PopupMessageType
    {
        UnKnown,
        Information,
        Warning,
        Error,
        Question,

        INFORMATION = Information,
        Confirmation = Question
    }
}
