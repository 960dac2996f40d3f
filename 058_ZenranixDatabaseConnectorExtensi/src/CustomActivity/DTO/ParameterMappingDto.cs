/*
 * Holds one parameter's name and its microflow expression value, as copied from a query activity
 * mapping.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model.MicroflowExpressions;

namespace Zenranix.DatabaseConnector.Extension.CustomActivity.DTO
{
    public class ParameterMappingDto
    {
        public string ParameterName { get; set; }
        public IMicroflowExpression ParameterValue { get; set; }
    }
}
