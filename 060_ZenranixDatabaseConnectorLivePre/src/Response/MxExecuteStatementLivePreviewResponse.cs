/*
 * Reports the affected-row count of a DML statement with either a singular or a plural message
 * code.
 */
#nullable disable

using Zenranix.DatabaseConnector.Library.DTO;

namespace Zenranix.DatabaseConnector.LivePreview.Response;

public class MxExecuteStatementLivePreviewResponse : MxBaseLivePreviewResponse
{
    public int RowsAffected { get; set; }

    protected override void SetProperties(ResultDto aResultDTO)
    {
        aResultDTO.RowsAffected = RowsAffected;
        // For example, 1 row gives M015, while 0 or 5 rows give M020; the count entry is added in
        // either case.
        string lsMessageCode = RowsAffected == 1 ? "M015" : "M020";

        TranslationMessageDto loTranslationMessageDto = new()
        {
            MessageCode = lsMessageCode
        };

        loTranslationMessageDto.MessageData.Add("count", RowsAffected.ToString());
        aResultDTO.TranslationMessageData = loTranslationMessageDto;
    }
}
