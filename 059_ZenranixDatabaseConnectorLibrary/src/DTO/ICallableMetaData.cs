/*
 * Read-write members shared by function and procedure metadata, so code can handle both callable
 * kinds through one type.
 */
using System.Collections.Generic;

namespace Zenranix.DatabaseConnector.Library.DTO
{
    public interface ICallableMetaData
    {
        string Name { get; set; }

        IList<CallableParameterDto> CallableParameterList { get; set; }

        string SchemaName { get; set; }

        string ReturnType { get; set; }
    }
}
