/*
 * Pairs a query parameter name with the microflow expression that supplies its value.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model.MicroflowExpressions;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector
{
    public interface IQueryParameterMapping: IElement, IStructure
    {
        string ParameterName { get; set; }
        IMicroflowExpression Value { get; set; }
    }
}
