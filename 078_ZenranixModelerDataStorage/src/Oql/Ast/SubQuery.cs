/*
 * Abstract FROM element for a nested query. Subclasses supply its output column types and the
 * columns it refers to, and the internal constructor limits subclasses to this assembly.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
    public abstract class SubQuery : FromElement
    {
        internal abstract List<DataType> GetColumnTypes(IHasContext context);

        internal abstract void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate);

        internal SubQuery()
        {
        }
    }
}
