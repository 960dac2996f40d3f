/*
 * Decides whether a data type can be used as it stands. Object and list types count as
 * inconsistent only when their entity comes from an OData source reporting at least one
 * error-severity problem. All other kinds, unresolved entities and non-OData entities are
 * consistent.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using System.Linq;

namespace Zenranix.Modeler.Integration
{
    public static class DataTypeExtensions
    {
        public static bool IsConsistent(this DataType dataType, IHasContext context)
        {
            switch (dataType.Kind)
            {
                case DataTypeKind.Object:
                case DataTypeKind.List:
                    var entity = dataType.EntityId?.Resolve(context);
                    return !(entity?.Source is IODataEntitySource odataEntity) || odataEntity.GetProblems().All(p => p.Severity != ProblemSeverity.Error);

                default:
                    return true;
            }
        }
    }
}
