/*
 * Columns and callable parameters for an entity preview. Both lists start empty, not null, so
 * callers can add to them directly.
 */
using System.Collections.Generic;

namespace Zenranix.DatabaseConnector.Library.DTO
{
    public class EntityPreviewColumnResultDto
    {
        public List<ColumnMetadataDto> ColumnMetaDataList { get; set; } = new List<ColumnMetadataDto>();

        public List<CallableParameterDto> CallableParameterList { get; set; } = new List<CallableParameterDto>();
    }
}
