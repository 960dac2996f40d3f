/*
 * A document object that calls a callable document, exposing a title, the callee and parameter
 * mappings. Mappings can be cleared and added, and created from a name and an argument expression.
 */
using System.Collections.Generic;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;

namespace Zenranix.Modeler.Microflows
{
    public interface IDocumentCall : IDocumentObject
    {
        string Title { get; }
        ICallableDocument Callee { get; }
        IEnumerable<IParameterMapping> ParameterMappings { get; }
        void ClearParameterMappings();
        void AddParameterMapping(IParameterMapping mapping);
        IParameterMapping CreateParameterMapping(string name, MicroflowExpression argument);
    }

    /// <summary>
    /// The out modifier makes this covariant, so a call typed to a derived document can be used
    /// where a call typed to a base document is expected.
    /// </summary>
    public interface IDocumentCall<out TDocument> : IDocumentCall where TDocument: ICallableDocument
    {
        new TDocument Callee { get; }
    }
}
