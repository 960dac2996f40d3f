/*
 * Function metadata: name, schema, return type and parameters. It implements ICallableMetaData
 * alongside procedures, and its strings and list start empty.
 */
using System.Collections.Generic;

namespace Zenranix.DatabaseConnector.Library.DTO
{
    public class FunctionMetaDataDto : ICallableMetaData
    {
        public string Name { get; set; } = string.Empty;

        public IList<CallableParameterDto> CallableParameterList { get; set; } = new List<CallableParameterDto>();

        public string SchemaName { get; set; } = string.Empty;

        public string ReturnType { get; set; } = string.Empty;
    }
}
