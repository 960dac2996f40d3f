/*
 * Shows message boxes of the matching kind. The text and type can come directly, or from a message
 * string that is first parsed into a popup message DTO.
 */
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.DatabaseConnector.Library.Utilities;
using Zenranix.DatabaseConnector.Services.UI;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.DatabaseConnector.Extension.Utilities;

public static class PopupMessageDialogUtils
{
    public static void ShowMessageBox(string aMessage)
    {
        // JsonUtils parses the incoming string into the type and text that select and fill the
        // dialog.
        var popupMessage = JsonUtils.GetPopupMessageDTO(aMessage);
        ShowMessageBox(popupMessage.Type, popupMessage.Message);
    }

    public static void ShowMessageBox(PopupMessageType aType, string aMessage)
    {
        var messageBoxService = StudioProUiServices.MessageBoxService;
        // Each type maps to one dialog style, with confirmation using a question box whose answer
        // is not read. Any other type value shows nothing.
        switch (aType)
        {
            case PopupMessageType.Error:
                messageBoxService.ShowError(aMessage);
                break;
            case PopupMessageType.Warning:
                messageBoxService.ShowWarning(aMessage);
                break;
            case PopupMessageType.Information:
                messageBoxService.ShowInformation(aMessage);
                break;
            case PopupMessageType.Confirmation:
                messageBoxService.ShowQuestion(aMessage);
                break;
        }
    }
}
