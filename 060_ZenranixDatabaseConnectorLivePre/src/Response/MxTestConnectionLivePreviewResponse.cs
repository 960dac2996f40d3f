/*
 * A successful connection test carries no data of its own; it only sets message code M001 on the
 * ResultDto.
 */
#nullable disable

using Zenranix.DatabaseConnector.Library.DTO;

namespace Zenranix.DatabaseConnector.LivePreview.Response;

public class MxTestConnectionLivePreviewResponse : MxBaseLivePreviewResponse
{
    protected override void SetProperties(ResultDto aResultDTO)
    {
        const string lsTestConnectionSuccessMessage = "M001";

        aResultDTO.TranslationMessageData = new()
        {
            MessageCode = lsTestConnectionSuccessMessage
        };
    }
}
