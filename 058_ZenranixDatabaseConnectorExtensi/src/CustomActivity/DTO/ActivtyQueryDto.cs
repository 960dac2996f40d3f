/*
 * Snapshot of a query activity's selected query and its parameter mappings, filled by
 * ReadExistingQueryData and later compared with the activity's current state.
 */
using System.Collections.Generic;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;

namespace Zenranix.DatabaseConnector.Extension.CustomActivity.DTO
{
    public class ActivtyQueryDto
    {
        public IQualifiedName<IDatabaseQuery> Query { get; set; }
        public List<ParameterMappingDto> ParameterMappings { get; set; } = new List<ParameterMappingDto>();
    }
}
