/*
 * Collects identifiers referenced while an expression is exported, and returns them afterwards.
 */
using Zenranix.Modeler.Common;
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows.Expressions
{
    public interface IExpressionExportContext
    {
        void RecordReference(Identifier id);

        string GetRawReferenceAndRecord(IIdentifiable obj);

        IEnumerable<Identifier> GetReferencedIds();
    }
}
