using System.Collections.Generic;

namespace Zenranix.DatabaseConnector.Library.DTO
{
    /// <summary>
    /// The output parameters returned by a callable; the list starts empty.
    /// </summary>
    public class CallableParameterResultDto
    {
        public List<CallableParameterDto> CallableParameterList { get; set; } = new List<CallableParameterDto>();
    }
}
