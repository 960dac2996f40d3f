/*
 * Procedure metadata with the same members as FunctionMetaDataDto through ICallableMetaData; its
 * strings and parameter list start empty.
 */
using System.Collections.Generic;

namespace Zenranix.DatabaseConnector.Library.DTO
{
    public class ProcedureMetaDataDto : ICallableMetaData
    {
        public string Name { get; set; } = string.Empty;

        public IList<CallableParameterDto> CallableParameterList { get; set; } = new List<CallableParameterDto>();

        public string SchemaName { get; set; } = string.Empty;

        public string ReturnType { get; set; } = string.Empty;
    }
}
