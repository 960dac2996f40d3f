/*
 * Holds the fields common to every preview reply and copies them into a ResultDto. On success, a
 * subclass adds its own data through SetProperties. On failure, the message is decoded as a
 * translatable error where possible, and otherwise passed on as raw text.
 */
#nullable disable

using System;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Utilities;

namespace Zenranix.DatabaseConnector.LivePreview.Response;

public abstract class MxBaseLivePreviewResponse
{
    public bool ActionStatus { get; set; }
    public bool IsConnectionSuccess { get; set; }
    public string Message { get; set; } = string.Empty;
    public string Stacktrace { get; set; } = string.Empty;
    public string MessageCode { get; set; } = string.Empty;
    public string DatabaseProductName { get; set; } = string.Empty;

    protected abstract void SetProperties(ResultDto aResultDTO);

    public void SetResultProperties(ResultDto aResultDTO)
    {
        // This is copied in both branches, so a failed action can still report whether the
        // connection itself worked.
        aResultDTO.IsConnectionSuccess = IsConnectionSuccess;
        if (ActionStatus)
        {
            aResultDTO.IsSuccess = ActionStatus;
            SetProperties(aResultDTO);
            // The product name is copied only on success, after the subclass data.
            aResultDTO.DatabaseProductName = DatabaseProductName;
        }
        else
        {
            aResultDTO.IsSuccess = false;
            setResponseMessage(Message, aResultDTO);
        }
    }

    private void setResponseMessage(string aMessage, ResultDto aResultDTO)
    {
        try
        {
            // Message is first read as JSON with Code and Data. Any exception during parsing or
            // mapping falls back to passing the raw text as ExceptionMessage.
            ErrorMessageResponse loErrorMessageResponse = JsonUtils.DeserializeObject<ErrorMessageResponse>(aMessage);
            TranslationMessageDto loTranslationMessageDto = new()
            {
                MessageCode = loErrorMessageResponse.Code,
                MessageData = loErrorMessageResponse.Data
            };

            aResultDTO.TranslationMessageData = loTranslationMessageDto;
        }
        catch (Exception)
        {
            aResultDTO.ExceptionMessage = aMessage;
        }
    }
}
