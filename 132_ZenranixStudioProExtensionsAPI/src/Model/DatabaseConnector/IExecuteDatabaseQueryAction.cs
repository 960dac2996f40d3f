/*
 * Microflow action that runs a database query referenced by qualified name. It supplies values
 * through an ordered list of parameter mappings and names the variable that receives the output.
 */
using System.Collections.Generic;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector
{
    public interface IExecuteDatabaseQueryAction: IMicroflowAction, IElement, IStructure
    {
        IQualifiedName<IDatabaseQuery> Query { get; set; }
        IReadOnlyList<IQueryParameterMapping> GetParameterMappings();
        void AddParameterMapping(IQueryParameterMapping parameterMapping);
        void RemoveParameterMapping(IQueryParameterMapping parameterMapping);
        void InsertParameterMapping(int index, IQueryParameterMapping parameterMapping);
        string OutputVariableName { get; set; }
    }
}
